/*
 * Base for tutorial triggers. Each subclass subscribes to some game event in Activate and
 * unsubscribes in Deactivate, and calls Trigger when its condition holds. Trigger then optionally
 * deactivates the trigger and raises the inspector-wired OnTrigger event.
 */
using UnityEngine;
using UnityEngine.Events;

namespace SolroRel.Tutorials
{
	public abstract class GenericTrigger : MonoBehaviour
	{
		[Header("Trigger Behaviour")]
		[SerializeField]
		protected bool activeAtStart;

		[SerializeField]
		protected bool deactivateWhenTriggered = true;

		[SerializeField]
		protected UnityEngine.Events.UnityEvent OnTrigger;

		protected bool _active;
		public bool Active { get { return _active; } }

		protected virtual void Awake()
		{
			useGUILayout = false;
		}

		protected virtual void Start()
		{
			// Start only activates when the inspector flag asks for it and the active flag is not
			// already set.
			if (activeAtStart && !_active)
			{
				Activate();
			}
		}

		protected void Trigger()
		{
			Debug.Log($"<color=magenta>Tutorial Trigger! {name}</color>");
			// Deactivation happens before OnTrigger runs, so handlers called by the event find
			// this trigger already unsubscribed. The C# delegate that is currently being invoked
			// still finishes normally.
			if (deactivateWhenTriggered)
			{
				Deactivate();
			}

			if (OnTrigger != null)
			{
				OnTrigger.Invoke();
			}
		}

		public abstract void Activate();

		public abstract void Deactivate();
	}
}
