/*
 * Builds a level's objectives for three allegiances, shows them in a sliding UI panel, and decides
 * victory or defeat from their states. The static SetupQuests starts a coroutine that polls for a
 * LevelObjectivesScript. Setup then turns its data into TileObjective instances in three lists,
 * activates those marked active at start, and adds default kill-all victory and defeat objectives.
 * GameController's round-end event ticks every objective, and each call to ObjectiveWasCompleted
 * re-checks the lists for victory or defeat. The live controller sits in a static field that Awake
 * sets and OnDestroy clears, together with both static event hookups.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using Selvefen.Animation;
using SolroRel.Adventures;
using SolroRel.DungeonSystem;
using SolroRel.Units;
using SolroRel.InteractableObjects;

namespace SolroRel.TileObjectives
{
	public class LevelObjectivesController : MonoBehaviour
	{
		/// <summary>
		/// Seconds the panel stays on screen after it pops up on its own, which only happens while
		/// toggleQuestPanel is false.
		/// </summary>
		const float PANEL_DISPLAY_DURATION = 3.2f;

		/// <summary>
		/// Holds the script's data only for the length of Setup; the three lists keep the
		/// objectives afterwards.
		/// </summary>
		static LevelObjectivesData _levelObjectivesData;

		static LevelObjectivesController _instance = null;

		GameController _gameController;

		/// <summary>
		/// GetObjectiveByID searches these lists in hero, consul, neutral order, so when names
		/// repeat the first match wins.
		/// </summary>
		protected List<TileObjective> heroObjectives = new List<TileObjective>();
		protected List<TileObjective> consulObjectives = new List<TileObjective>();
		protected List<TileObjective> neutralObjectives = new List<TileObjective>();

		[Header("UI Elements")]
		[SerializeField] TextMeshProUGUI _levelName;
		[SerializeField] TextMeshProUGUI _levelDescription;

		/// <summary>
		/// True means the panel is pinned open by the player; when false, activations and
		/// completions pop it open for PANEL_DISPLAY_DURATION and then hide it.
		/// </summary>
		bool toggleQuestPanel = true;
		[SerializeField] RectTransform _objectivesPanel;
		float _panelDisplayCounter;
		protected List<TileObjectiveUI> tileObjectiveUIElements = new List<TileObjectiveUI>();
		[Space(8)] [SerializeField] protected GameObject objectiveUIPrefab;
		[SerializeField] protected RectTransform objectiveUIRoot;

		public static event UnitInteractedWithObject OnUnitInteractedWithObject;

		/// <summary>
		/// Starts true, so an early ShowObjectivesPanel call returns without animating until the
		/// panel has been hidden once.
		/// </summary>
		bool _panelIsActive = true;

		void Awake()
		{
			_instance = this;
			useGUILayout = false;
			_gameController = FindObjectOfType<GameController>();
			// Paired with the removal in OnDestroy; a static event would otherwise keep calling
			// TickRoundCount on a destroyed controller.
			GameController.OnRoundEnd += TickRoundCount;
		}

		/// <summary>
		/// Does nothing if no controller has run Awake yet.
		/// </summary>
		public static void SetupQuests()
		{
			if ( _instance == null )
			{
				return;
			}

			_instance.StartCoroutine( _instance.AttemptSetup() );
		}

		IEnumerator AttemptSetup()
		{
			// Ten polls 0.1 s apart give the scene about one second to provide a
			// LevelObjectivesScript before falling back to Setup(null).
			for ( int attempt = 0; attempt < 10; attempt++ )
			{
				yield return new WaitForSeconds( 0.1f );

				LevelObjectivesScript levelObjectivesScript = FindObjectOfType<LevelObjectivesScript>();

				if ( levelObjectivesScript != null )
				{
					Setup( levelObjectivesScript );
					yield break;
				}
			}

			Setup( null );
		}

		void Setup( LevelObjectivesScript levelObjectivesScript )
		{
			if ( levelObjectivesScript )
			{
				_levelObjectivesData = levelObjectivesScript.GetTileObjectiveLists();

				// Without an AdventureManager the objectives still load, but the level name and
				// description are blanked.
				if ( AdventureManager.Instance )
				{
					ITileData currentTileData = AdventureManager.Instance.CurrentTileData;
					Debug.Log( $"<color=green>Setting up Level: {currentTileData.TileName} - {currentTileData.TileDescription}</color>" );

					_levelName.text = currentTileData.TileName;
					_levelDescription.text = currentTileData.TileDescription;
				}
				else
				{
					Debug.LogWarning( $"Warning! LevelObjectivesController.Setup could not find tile data!" );

					_levelName.text = string.Empty;
					_levelDescription.text = string.Empty;
				}

				foreach ( TileObjectiveData objectiveData in _levelObjectivesData.HeroObjectives )
				{
					TileObjective tileObjective = new TileObjective( this, objectiveData, Allegiance.Heroes );
					heroObjectives.Add( tileObjective );
					if ( objectiveData.ActiveAtStart )
					{
						ActivateObjective( tileObjective );
					}
				}

				foreach ( TileObjectiveData objectiveData in _levelObjectivesData.ConsulObjectives )
				{
					TileObjective tileObjective = new TileObjective( this, objectiveData, Allegiance.Consul );
					consulObjectives.Add( tileObjective );
					if ( objectiveData.ActiveAtStart )
					{
						ActivateObjective( tileObjective );
					}
				}

				foreach ( TileObjectiveData objectiveData in _levelObjectivesData.NeutralObjectives )
				{
					TileObjective tileObjective = new TileObjective( this, objectiveData, Allegiance.None );
					neutralObjectives.Add( tileObjective );
					if ( objectiveData.ActiveAtStart )
					{
						ActivateObjective( tileObjective );
					}
				}

				// The data decides here whether the default victory and defeat objectives are
				// added; they come after the scripted ones, so the hero objective count seen by
				// CreateDefaultObjectives includes them.
				CreateDefaultObjectives( _levelObjectivesData.DefaultVictoryCondition, _levelObjectivesData.DefaultDefeatCondition );
			}
			else
			{
				Debug.LogWarning( $"Couldn't find Level Objectives Script for scene {GameController.Instance.LoadedSceneName}!" );
				// With no script at all, both default conditions are added so the level can still
				// be won or lost by elimination.
				CreateDefaultObjectives( true, true );
			}

			_levelObjectivesData = null;
		}

		/// <summary>
		/// Activates the objective, gives it a UI row only if it is visible and has none yet, and
		/// pops the panel open when it isn't pinned.
		/// </summary>
		void ActivateObjective( TileObjective tileObjective )
		{
			tileObjective.Activate();

			if ( !tileObjective.Hidden && !tileObjective.HasUIElement )
			{
				CreateUIElementForTileObjective( tileObjective );
			}

			if ( !toggleQuestPanel )
			{
				ShowObjectivesPanel();
			}
		}

		/// <summary>
		/// Unknown IDs are logged as errors and skipped; the rest of the list is still processed.
		/// </summary>
		public void ActivateObjectivesByName( List<string> objectivesToActivate )
		{
			for ( int i = 0; i < objectivesToActivate.Count; i++ )
			{
				TileObjective tileObjective = GetObjectiveByID( objectivesToActivate[i] );

				if ( tileObjective != null )
				{
					ActivateObjective( tileObjective );
				}
				else
				{
					Debug.LogError( $"ERROR! Could not find matching objective for ID: {objectivesToActivate[i]}" );
				}
			}
		}

		/// <summary>
		/// Compares ObjectiveName with string.Equals, which is case-sensitive; a null or unknown ID
		/// yields null.
		/// </summary>
		public TileObjective GetObjectiveByID( string objectiveID )
		{
			for ( int i = 0; i < heroObjectives.Count; i++ )
			{
				if ( heroObjectives[i].ObjectiveName.Equals( objectiveID ) )
				{
					return heroObjectives[i];
				}
			}

			for ( int i = 0; i < consulObjectives.Count; i++ )
			{
				if ( consulObjectives[i].ObjectiveName.Equals( objectiveID ) )
				{
					return consulObjectives[i];
				}
			}

			for ( int i = 0; i < neutralObjectives.Count; i++ )
			{
				if ( neutralObjectives[i].ObjectiveName.Equals( objectiveID ) )
				{
					return neutralObjectives[i];
				}
			}

			return null;
		}

		void CreateDefaultObjectives( bool includeDefaultVictoryCondition, bool includeDefaultDefeatCondition )
		{
			if ( includeDefaultVictoryCondition )
			{
				// The "Fight!" objective is hidden whenever scripted hero objectives exist; for
				// example with two scripted ones, Count is 2, so it is passed as hidden and gets
				// no UI row but still counts toward victory.
				bool hideInitially = heroObjectives.Count != 0;
				TileObjectiveData defaultEliminationVictoryData = new TileObjectiveData( "Fight!", ObjectiveRequirementData.KillAll( Allegiance.Consul ), hideInitially, true, false, false, new List<string>(), null, null, VictoryState.Victory, null );
				TileObjective defaultEliminationVictoryCondition = new TileObjective( this, defaultEliminationVictoryData, Allegiance.Heroes );
				heroObjectives.Add( defaultEliminationVictoryCondition );

				ActivateObjective( defaultEliminationVictoryCondition );
			}

			if ( includeDefaultDefeatCondition )
			{
				// The default defeat condition is always passed as hidden, so it never gets a UI
				// row.
				TileObjectiveData defaultEliminationDefeatData = new TileObjectiveData( "Default Eliminate Heroes", ObjectiveRequirementData.KillAll( Allegiance.Heroes ), true, true, false, false, new List<string>(), null, null, VictoryState.Defeat, null );

				TileObjective defaultEliminationDefeatCondition = new TileObjective( this, defaultEliminationDefeatData, Allegiance.Consul );
				consulObjectives.Add( defaultEliminationDefeatCondition );

				ActivateObjective( defaultEliminationDefeatCondition );
			}
		}

		/// <summary>
		/// Unknown IDs are ignored silently here, unlike ActivateObjectivesByName.
		/// </summary>
		public void SetObjectiveAsActive( string objectiveID )
		{
			TileObjective tileObjective = GetObjectiveByID( objectiveID );

			if ( tileObjective != null )
			{
				ActivateObjective( tileObjective );
			}
		}

		public void SetObjectiveAsInactive( string objectiveID )
		{
			TileObjective tileObjective = GetObjectiveByID( objectiveID );

			if ( tileObjective != null )
			{
				tileObjective.SetObjectiveState( ObjectiveState.Inactive );
			}
		}

		public void SetObjectiveAsCompleted( string objectiveID )
		{
			TileObjective tileObjective = GetObjectiveByID( objectiveID );

			if ( tileObjective != null )
			{
				tileObjective.SetObjectiveState( ObjectiveState.Completed );
			}
		}

		public void SetObjectiveAsFailed( string objectiveID )
		{
			TileObjective tileObjective = GetObjectiveByID( objectiveID );

			if ( tileObjective != null )
			{
				tileObjective.SetObjectiveState( ObjectiveState.Failed );
			}
		}

		/// <summary>
		/// Skips objectives that are still Inactive, so this method can change a state but never
		/// brings an objective into play; the Set...As methods above apply no such check.
		/// </summary>
		public void SetObjectiveState( string objectiveID, ObjectiveState state )
		{
			TileObjective tileObjective = GetObjectiveByID( objectiveID );

			if ( tileObjective != null && tileObjective.CurrentState != ObjectiveState.Inactive )
			{
				tileObjective.SetObjectiveState( state );
			}
		}

		/// <summary>
		/// Shows the panel before checking, so the player sees the change even when the level is
		/// about to end.
		/// </summary>
		public void ObjectiveWasCompleted()
		{
			if ( !toggleQuestPanel )
			{
				ShowObjectivesPanel();
			}

			CheckForVictoryState();
		}

		public void TickRoundCount()
		{
			Debug.Log( $"Tick Round Count!" );

			// Objectives are ticked in hero, consul, neutral order.
			List<TileObjective> tileObjectives = new List<TileObjective>();

			tileObjectives.AddRange( heroObjectives );
			tileObjectives.AddRange( consulObjectives );
			tileObjectives.AddRange( neutralObjectives );

			foreach ( TileObjective tileObjective in tileObjectives )
			{
				tileObjective.TickRoundCount();
			}
		}

		/// <summary>
		/// Static relay so callers need no controller reference; the null check avoids a
		/// NullReferenceException when nothing is subscribed.
		/// </summary>
		public static void UnitInteractedWithObject( IUnitScript unitScript, InteractableObjectScript interactableObject )
		{
			if ( OnUnitInteractedWithObject != null )
			{
				OnUnitInteractedWithObject( unitScript, interactableObject );
			}
		}

		void CreateUIElementForTileObjective( TileObjective tileObjective )
		{
			GameObject objectiveUIElement = Instantiate( objectiveUIPrefab, Vector3.zero, Quaternion.identity ) as GameObject;
			RectTransform rectTransform = objectiveUIElement.GetComponent<RectTransform>();
			rectTransform.SetParent( objectiveUIRoot, false );
			// Stacks rows 64 units apart downward by current count; the third row sits at y =
			// -128. Rows are never removed here, so offsets only grow.
			rectTransform.anchoredPosition = new Vector2( 0f, tileObjectiveUIElements.Count * -64 );
			TileObjectiveUI tileObjectiveUI = objectiveUIElement.GetComponent<TileObjectiveUI>();
			tileObjectiveUI.Setup( tileObjective );
			tileObjectiveUIElements.Add( tileObjectiveUI );
		}

		void CheckForVictoryState()
		{
			List<TileObjective> tileObjectives = new List<TileObjective>();

			tileObjectives.AddRange( heroObjectives );
			tileObjectives.AddRange( consulObjectives );
			tileObjectives.AddRange( neutralObjectives );

			//Check for victory
			List<TileObjective> filteredTileObjectives = tileObjectives.Where( objective => !objective.OptionalTag ).Where( objective => objective.VictoryState == VictoryState.Victory ).ToList();

			// The count check matters because All returns true on an empty list, which would
			// declare victory in a level whose only victory objectives are optional.
			if ( filteredTileObjectives.Count > 0 )
			{
				bool didCompleteRequirements = filteredTileObjectives.All( objective => objective.CurrentState == ObjectiveState.Completed );

				if ( didCompleteRequirements )
				{
					PromptVictoryState( VictoryState.Victory );
					return;
				}
			}

			//Check for defeat
			List<TileObjective> defeatConditions = tileObjectives.Where( objective => objective.VictoryState == VictoryState.Defeat ).ToList();

			// A defeat objective triggers defeat when it is Completed or Failed. Victory is
			// checked first and returns, so it wins when both hold in the same check.
			bool hasFailedQuest = defeatConditions.Any( objective => objective.CurrentState == ObjectiveState.Completed || objective.CurrentState == ObjectiveState.Failed );

			if ( hasFailedQuest )
			{
				PromptVictoryState( VictoryState.Defeat );
				return;
			}
		}

		void PromptVictoryState( VictoryState victoryState )
		{
			// None carries no outcome, so GameController is not told anything.
			if ( victoryState == VictoryState.None )
			{
				return;
			}

			_gameController.SetVictoryState( victoryState );
		}

		/// <summary>
		/// Pinning shows the panel and keeps it up; unpinning hides it at once.
		/// </summary>
		public void ToggleObjectivesPanel()
		{
			toggleQuestPanel = !toggleQuestPanel;

			if ( toggleQuestPanel )
			{
				ShowObjectivesPanel();
			}
			else
			{
				HideObjectivesPanel();
			}
		}

		void ShowObjectivesPanel()
		{
			if ( _panelIsActive )
			{
				return;
			}
			_panelIsActive = true;

			// Slides to x 0 over 0.30 s; HideObjectivesPanel slides it to x 354, off to the side.
			Animate.AnchoredPosition( _objectivesPanel, new Vector3( 0f, -48f, 0f ), 0.30f, 0f );

			// Only an unpinned panel gets the auto-hide timer; each show resets the countdown to
			// 3.2 s.
			if ( !toggleQuestPanel )
			{
				_panelDisplayCounter = PANEL_DISPLAY_DURATION;
				StartCoroutine( HidePanelWhenCounterStops() );
			}
		}

		void HideObjectivesPanel()
		{
			if ( !_panelIsActive )
			{
				return;
			}
			_panelIsActive = false;

			Animate.AnchoredPosition( _objectivesPanel, new Vector3( 354f, -48f, 0f ), 0.24f, 0f );
		}

		IEnumerator HidePanelWhenCounterStops()
		{
			// Counts down by frame time, so the 3.2 s is wall-clock game time rather than a frame
			// count.
			while ( _panelDisplayCounter > 0f )
			{
				_panelDisplayCounter -= Time.deltaTime;
				yield return null;
			}
			// Rechecks the pin because the player may have pinned the panel while the countdown
			// ran.
			if ( !toggleQuestPanel )
			{
				HideObjectivesPanel();
			}
		}

		/// <summary>
		/// Clears the static state so a later scene's controller starts fresh; setting the event to
		/// null drops every subscriber, not just this object's.
		/// </summary>
		void OnDestroy()
		{
			_instance = null;
			_levelObjectivesData = null;
			_gameController = null;
			GameController.OnRoundEnd -= TickRoundCount;
			OnUnitInteractedWithObject = null;
		}
	}
}
