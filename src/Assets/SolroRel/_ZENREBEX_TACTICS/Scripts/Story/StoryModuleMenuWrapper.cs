/*
 * Menu entry registered under GameSceneMenuID.StoryModuleWrapper that finds a StoryModule in Start
 * and relays primary press, primary release and secondary press to it. Its show, hide,
 * non-interactable and close overrides do nothing, so those calls from the menu controller leave
 * the story's visuals alone.
 */
using UnityEngine;

using SolroRel.UI.Menus;

namespace SolroRel.Story
{
	public class StoryModuleMenuWrapper : MenuScript
	{
		#region Private / Protected Fields

		StoryModule _storyModule;

		#endregion


		#region Public Properties

		public override GameSceneMenuID MenuID
		{
			get { return GameSceneMenuID.StoryModuleWrapper; }
		}

		#endregion


		#region MonoBehaviour Methods

		protected override void Awake()
		{
			base.Awake();
		}

		private void Start()
		{
			// FindObjectOfType returns an active StoryModule in the scene, or null if there is
			// none, which the log reports.
			_storyModule = GameObject.FindObjectOfType<StoryModule>();
			Debug.Log(string.Format("<color=cyan>Story Wrapper was created, found module ({0})</color>", (_storyModule != null)));
		}

		#endregion


		#region Menu State Methods

	    public override void Show()
	    {
	        //blank
	    }

	    public override void Hide()
	    {
	        //blank
	    }

	    public override void SetToNonInteractable()
	    {
	        //blank
	    }

	    public override void CloseAndDestroy()
	    {
	        //blank
	    }

		#endregion


		#region Input Events

		public override void MousePrimaryPressed()
		{
			_storyModule.MousePrimaryPressed();
		}

		public override void MousePrimaryReleased()
		{
			_storyModule.MousePrimaryReleased();
		}

		public override void MouseSecondaryPressed()
		{
			_storyModule.MouseSecondaryPressed();
		}

		#endregion
	}
}
