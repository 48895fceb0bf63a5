/*
 * Moves the camera by driving an Animator: SceneStateChanged fires one trigger per meta scene
 * state, and QuestSelected reads and writes a bool parameter. Parameter names are hashed to ids
 * once in Awake, so both depend on Awake having run first.
 */
using System;
using UnityEngine;

namespace GuildHall.Scene
{
	/// <summary>
	/// This class handles transitioning the camera between the snapshots on the ship.
	/// </summary>
	public class CameraAnimationController : MonoBehaviour
	{
		[SerializeField]
		private Animator _animator;

		/// <summary>
		/// These ids are only filled in by Awake and stay 0 until then.
		/// </summary>
		private int _goToHeroBuilderTriggerParameterId;
		private int _goToHeroSelectionTriggerParameterId;
		private int _goToItemBarTriggerParameterId;
		private int _goToNoneTriggerParameterId;
		private int _goToQuestMapTriggerParameterId;

		private int _hasQuestSelectedBoolParameterId;

		/// <summary>
		/// Reads and writes the Animator's own bool, so its value lives in the Animator rather than
		/// in this class.
		/// </summary>
		public bool QuestSelected
		{
			get
			{
				return _animator.GetBool(_hasQuestSelectedBoolParameterId);
			}
			set
			{
				_animator.SetBool(_hasQuestSelectedBoolParameterId, value);
			}
		}

		/// <summary>
		/// This method will call the correct animation to move to the next scene.
		/// </summary>
		public void SceneStateChanged(MetaSceneState newSceneState)
		{
			switch (newSceneState)
			{
				case MetaSceneState.None:
					_animator.SetTrigger(_goToNoneTriggerParameterId);
					break;
				case MetaSceneState.QuestMap:
					_animator.SetTrigger(_goToQuestMapTriggerParameterId);
					break;
				case MetaSceneState.HeroSelection:
					_animator.SetTrigger(_goToHeroSelectionTriggerParameterId);
					break;
				case MetaSceneState.HeroBuilder:
					_animator.SetTrigger(_goToHeroBuilderTriggerParameterId);
					break;
				case MetaSceneState.ItemShop:
					_animator.SetTrigger(_goToItemBarTriggerParameterId);
					break;
				default:
					// Any state outside the five handled ones throws instead of leaving the camera
					// where it is.
					throw new ArgumentOutOfRangeException("newSceneState", newSceneState, null);
			}
		}

		private void Awake()
		{
			// Each name must match an Animator parameter exactly, or setting it has no effect.
			_goToNoneTriggerParameterId = Animator.StringToHash("GoToNone");
			_goToQuestMapTriggerParameterId = Animator.StringToHash("GoToQuestMap");
			_goToHeroSelectionTriggerParameterId = Animator.StringToHash("GoToHeroSelection");
			_goToHeroBuilderTriggerParameterId = Animator.StringToHash("GoToHeroBuilder");
			_goToItemBarTriggerParameterId = Animator.StringToHash("GoToItemBar");

			_hasQuestSelectedBoolParameterId = Animator.StringToHash("HasQuestSelected");
		}
	}
}
