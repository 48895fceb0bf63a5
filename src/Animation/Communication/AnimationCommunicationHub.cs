/*
 * A singleton holding paired show and hide UnityEvents, one pair per interface element, so
 * animation timing is kept apart from the elements it moves. CameraAnimationTriggers invokes these
 * events, and the ShowHideAnimationReceiver subclasses add their own _onHide and _onShow in Awake.
 * A receiver therefore reacts only to events raised after its Awake has run.
 */
using ReusableScripts.MonoBehaviours;

namespace GuildHall.Communications.Animation
{
	#region Library Imports

	using UnityEngine;
	using UnityEngine.Events;

	#endregion

	public class AnimationCommunicationHub : AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>
	{
		#region Fields

		/// <summary>
		/// Each event is created inline, so listeners can be added as soon as Instance returns the
		/// hub. These fields are not readonly, so assigning a new event to one drops every listener
		/// already added to it.
		/// </summary>
		public UnityEvent OnConsumableItemCardHide = new UnityEvent();
		public UnityEvent OnConsumableItemCardShow = new UnityEvent();
		public UnityEvent OnEquipSlotHide = new UnityEvent();
		public UnityEvent OnEquipSlotShow = new UnityEvent();
		public UnityEvent OnHeroInformationHide = new UnityEvent();
		public UnityEvent OnHeroInformationShow = new UnityEvent();
		public UnityEvent OnHeroSelectionHide = new UnityEvent();
		public UnityEvent OnHeroSelectionShow = new UnityEvent();
		public UnityEvent OnInventoryWindowHide = new UnityEvent();
		public UnityEvent OnInventoryWindowShow = new UnityEvent();
		public UnityEvent OnItemBarHide = new UnityEvent();
		public UnityEvent OnItemBarShow = new UnityEvent();
		public UnityEvent OnItemCardHide = new UnityEvent();
		public UnityEvent OnItemCardShow = new UnityEvent();
		public UnityEvent OnLowBarHeroSelectionHide = new UnityEvent();
		public UnityEvent OnLowBarHeroSelectionShow = new UnityEvent();
		public UnityEvent OnNavigationBarHide = new UnityEvent();
		public UnityEvent OnNavigationBarShow = new UnityEvent();
		public UnityEvent OnQuestListHide = new UnityEvent();
		public UnityEvent OnQuestListShow = new UnityEvent();
		public UnityEvent OnQuestMapHide = new UnityEvent();
		public UnityEvent OnQuestMapShow = new UnityEvent();
		public UnityEvent OnQuestSlipHide = new UnityEvent();
		public UnityEvent OnQuestSlipShow = new UnityEvent();

		#endregion

		#region Properties

		protected override string _gameObjectName
		{
			get { return "Animation Communication Hub"; }
		}

		#endregion
	}
}
