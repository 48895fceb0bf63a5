/*
 * Public parameterless methods, each raising one show or hide event on AnimationCommunicationHub,
 * so callers can drive the interface without a reference to any receiver. Because they take no
 * parameters, they can be chosen as targets of Unity animation events or inspector UnityEvents.
 * Receivers that subscribed in their Awake then run their _onShow or _onHide.
 */
namespace GuildHall.Communications.Animation
{
	#region Library Imports

	using ReusableScripts.MonoBehaviours;
	using UnityEngine;

	#endregion

	/// <summary>
	/// Holds no state; each call looks up the hub through Instance at the moment it is made.
	/// </summary>
	public class CameraAnimationTriggers : MonoBehaviour
	{
		#region Methods

		/// <summary>
		/// Reaches EquipSlotsAnimationCommunication, which runs its _onHide.
		/// </summary>
		public void EquipSlotsHide()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnEquipSlotHide.Invoke();
		}

		public void EquipSlotsShow()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnEquipSlotShow.Invoke();
		}

		public void HeroInformationHide()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnHeroInformationHide.Invoke();
		}

		public void HeroInformationShow()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnHeroInformationShow.Invoke();
		}

		public void HeroSelectionHide()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnHeroSelectionHide.Invoke();
		}

		public void HeroSelectionShow()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnHeroSelectionShow.Invoke();
		}

		/// <summary>
		/// InventoryWindowAnimationCommunication runs _onHide for this event and for ItemBarHide
		/// alike.
		/// </summary>
		public void InventoryWindowHide()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnInventoryWindowHide.Invoke();
		}

		public void InventoryWindowShow()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnInventoryWindowShow.Invoke();
		}

		/// <summary>
		/// Both BackpackEquipAnimationCommunication and InventoryWindowAnimationCommunication
		/// subscribe to OnItemBarHide, so this runs _onHide on each of them.
		/// </summary>
		public void ItemBarHide()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnItemBarHide.Invoke();
		}

		/// <summary>
		/// Runs _onShow on both BackpackEquipAnimationCommunication and
		/// InventoryWindowAnimationCommunication, since each subscribes to OnItemBarShow.
		/// </summary>
		public void ItemBarShow()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnItemBarShow.Invoke();
		}

		public void ItemCardHide()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnItemCardHide.Invoke();
		}

		public void ItemCardShow()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnItemCardShow.Invoke();
		}

		public void LowBarHeroSelectionHide()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnLowBarHeroSelectionHide.Invoke();
		}

		public void LowBarHeroSelectionShow()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnLowBarHeroSelectionShow.Invoke();
		}

		public void NavigationBarHide()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnNavigationBarHide.Invoke();
		}

		public void NavigationBarShow()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnNavigationBarShow.Invoke();
		}
		public void QuestListHide()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnQuestListHide.Invoke();
		}

		public void QuestListShow()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnQuestListShow.Invoke();
		}

		public void QuestMapHide()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnQuestMapHide.Invoke();
		}

		public void QuestMapShow()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnQuestMapShow.Invoke();
		}

		public void QuestSlipHide()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnQuestSlipHide.Invoke();
		}

		public void QuestSlipShow()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnQuestSlipShow.Invoke();
		}

		#endregion
	}
}
