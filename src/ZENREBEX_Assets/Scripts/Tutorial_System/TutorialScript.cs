/*
 * Base for tutorial steps that register with the tutorial controller while active and expose flags
 * on which player inputs stay allowed. Activation, optionally at Start, fires OnStart once;
 * completion happens once, deactivating before firing OnComplete.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Selvefen.Animation;
using SolroRel.UI.Menus;
using SolroRel.UI;

namespace SolroRel.Tutorials
{
	public abstract class TutorialScript : BaseMenuScript
	{
		[SerializeField][Header("Tutorial Properties")]
		protected bool			activeAtStart;
		[SerializeField]
		protected bool			_ignorePlayerUnitSelection;
		[SerializeField]
		protected bool			_allowUnitActionWheel;
		[SerializeField]
		private	bool			_allowBackpackMenu;

		private bool			_completed = false;

		[SerializeField][Header("On Start Event")]
		public UnityEngine.Events.UnityEvent		OnStart;
		[Header("On Complete Event")][SerializeField]
		public UnityEngine.Events.UnityEvent		OnComplete;

		public		bool			IgnorePlayerUnitSelection { get { return _ignorePlayerUnitSelection; } }
		public		bool			AllowUnitActionWheel { get { return _allowUnitActionWheel; } }
		public		bool			AllowBackpackMenu { get { return _allowBackpackMenu; } }
		public		bool			AllowInputCascade { get { return allowInputCascade; } }

		protected bool			allowInputCascade = true;
		
		
		//	***	UNITY_EVENTS	***
		//
		private void Start()
		{
			if (activeAtStart && !active)
			{
				Activate();
			}
		}

		public virtual void Activate()
		{
			// Guard keeps registration and OnStart from repeating while already active.
			if (active)
				return;
			active = true;
			TutorialController.Instance.AddActiveTutorial(this);
			// The mouse indicator is hidden unless the step allows it to keep updating; Deactivate
			// does not restore it.
			if (!allowsMouseIndicatorUpdate)
				InputController.HideMouseIndicator();
			if(OnStart != null)
			{
				OnStart.Invoke();
			}
		}

		public virtual void Deactivate()
		{
			if (!active)
				return;
			active = false;
			// Removal is skipped when no controller instance exists.
			if(TutorialController.Instance != null)
				TutorialController.Instance.RemoveActiveTutorial(this);
			
		}

		//	***	SUBSCRIBED METHODS	***
		//
		public void ConfirmButtonPressed()
		{
			Completed();
		}

		public virtual void Completed()
		{
			// _completed is never reset, so OnComplete fires at most once per instance, even after
			// reactivation.
			if (_completed)
				return;
			_completed = true;
			Debug.Log(string.Format("<color=magenta>Tutorial Completed! {0}</color>", name));
			// Deactivating first means OnComplete listeners see the step already unregistered.
			Deactivate();
			if(OnComplete != null)
			{
				OnComplete.Invoke();
			}
		}
	}
}
