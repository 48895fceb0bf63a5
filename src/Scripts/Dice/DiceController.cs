/*
 * Runs the dice-assignment step of a setup phase. It spawns a physical dice system, which rolls
 * one die for each data entry gathered from units and spawn points. Once rolling ends, the active
 * player assigns dice one at a time to eligible combat objects: a human by mouse drag or gamepad,
 * an AI through AIController. After each assignment, any queued combat runs, then the turn
 * advances; when dice or eligible takers run out, the phase ends and the setup state is told.
 * Setup must run first, and three flags gate every input handler: rolling finished, assignment
 * finished and input ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using SolroRel.TurnOrderSystem;
using SolroRel.GameStates;
using SolroRel.Combat;
using SolroRel.SFX;
using SolroRel.AI;
using SolroRel.UI;
using SolroRel.UI.UnitUI;
using SolroRel.Units;
using SolroRel.Tutorials;

namespace SolroRel.DiceSystem
{

  /// <summary>
  /// Dice Controller
  /// This class is in charge of the dice view and how to add / remove dice from the pool based on player actions
  /// </summary>
  public class DiceController : MonoBehaviour
  {

    /// <summary>
    /// Stored by Setup and told once when assignment ends; Setup must run before
    /// AllDiceHaveBeenAssigned or this is null.
    /// </summary>
    private SetupPhase _setupPhaseGameState;

    /// <summary>
    /// Set when assignment has ended; blocks clicks, input and a repeated end sequence until
    /// ClearComponents resets it.
    /// </summary>
    private bool _finishedAssigingDice;
    /// <summary>
    /// True from BeginDiceAssignmentPhase until ClearComponents; clicks and input handlers do
    /// nothing while it is false.
    /// </summary>
    private bool _diceHaveFinishedRolling;
    /// <summary>
    /// True only inside AutoAssignDice's loop; it makes DiceHasBeenAssigned and BeginDiceSelection
    /// skip their follow-up steps so the loop drives the sequence itself.
    /// </summary>
    private bool _autoAssign;
    /// <summary>
    /// Raised after every assignment and for AI turns, lowered only when a human turn starts in
    /// HumanCanChooseDice.
    /// </summary>
    private bool _ignoreInput;

    private static DiceController _instance = null;
    /// <summary>
    /// False when no instance exists or the dice are still rolling; Unity's bool conversion also
    /// treats a destroyed instance as false.
    /// </summary>
    public static bool Active {
      get {
        return _instance && _instance._diceHaveFinishedRolling; // check if the dice are rolled, too... see active tutorial
      }
    }

    [Header ("Dice System Prefab")]
    [SerializeField]
    private GameObject _diceSystemPrefab;
    /// <summary>
    /// Created in GenerateComponents and set to null in ClearComponents.
    /// </summary>
    private PhysicalDiceController _physicalDiceController;
    private DiceCameraRaycaster _diceCamera;

    private IUnitScript _selectedUnit;
    /// <summary>
    /// The die currently being dragged; while set, hovering does not change the selection.
    /// </summary>
    private ActionDiceScript _clickedActionDice;
    /// <summary>
    /// The hovered or gamepad-highlighted die, which AssignSelectedDiceToSelectedUnit assigns.
    /// </summary>
    private ActionDiceScript _selectedActionDice;

    [SerializeField]
    [Header ("Dice Assignment UI Panel")]
    private GameObject _dicePanelPrefab;
    [SerializeField]
    private RectTransform _dicePanelRoot;
    private DiceAssignmentPanel _dicePanelInstance;

    [SerializeField]
    [Header ("UI Stuff")]
    private GameObject _diceIconPrefab;
    /// <summary>
    /// Drag icon that follows the pointer while a die is held.
    /// </summary>
    private Image _currentDiceIcon;

    // Player's dice
    private List<ActionDiceScript> _currentDicePool = new List<ActionDiceScript> ();
    /// <summary>
    /// _currentDicePool shrinks as dice are assigned, while _allDice keeps every rolled die so grid
    /// navigation and cleanup still find assigned ones.
    /// </summary>
    private List<ActionDiceScript> _allDice = new List<ActionDiceScript> ();
    public int RemainingDiceCount { get { return _currentDicePool.Count; } }

    [Header ("Gamepad Stuff")]
    public RectTransform selectedDiceCursor;

    void Awake ()
    {
      // The most recent Awake becomes the instance behind Active; OnDestroy clears it.
      _instance = this;
      useGUILayout = false; // cool optimizations.
    }

    public void Setup (SetupPhase setupPhaseGameState)
    {
      _setupPhaseGameState = setupPhaseGameState;
      // Builds and rolls the dice before the panel is shown and its root enabled.
      GenerateComponents ();
      ShowDiceAssignmentPanel ();
      _dicePanelRoot.gameObject.SetActive (true);
    }

    private void GenerateComponents ()
    {
      // create dice system root
      var diceSystemGO = Instantiate (_diceSystemPrefab, new Vector3 (40, 0, 0), Quaternion.identity) as GameObject;
      diceSystemGO.name = "Dice System";
      diceSystemGO.transform.parent = transform;
      _physicalDiceController = diceSystemGO.GetComponent<PhysicalDiceController> ();
      _physicalDiceController.Setup (this);
      _diceCamera = diceSystemGO.GetComponentInChildren<DiceCameraRaycaster> ();

      // The dice system animates in over one second while the dice are being created and rolled.
      AnimateIn (1f);

      // Unit dice data comes first, then spawn point data; together they make up the full set to
      // roll.
      var allDice = new List<IActionDiceData> ();
      allDice.AddRange (UnitController.Instance.GetActionDiceDataFromUnits ());
      allDice.AddRange (SpawnPointController.Instance.GetActionDiceDataFromSpawnPoints ());
      _physicalDiceController.CreateAndRollDice (allDice, 1.2f);
    }

    private void ClearComponents ()
    {
      // Stops any pending coroutine on this component before objects are destroyed.
      StopAllCoroutines ();

      for (int i = 0, l = _currentDicePool.Count; i < l; i++) {
        Destroy (_currentDicePool [i].gameObject);
      }
      // Both lists are replaced with empty ones so no later lookup touches destroyed dice.
      _currentDicePool = new List<ActionDiceScript> ();

      for (int i = 0, l = _allDice.Count; i < l; i++) {
        Destroy (_allDice [i].gameObject);
      }
      _allDice = new List<ActionDiceScript> ();

      if (_currentDiceIcon) {
        Destroy (_currentDiceIcon.gameObject);
      }

      // Destroy objects
      _physicalDiceController.ClearAndDestroySelf ();
      _physicalDiceController = null;
      _diceCamera = null;

      // Reset everything to a default state
      _finishedAssigingDice = false;
      _diceHaveFinishedRolling = false;
      _autoAssign = false;
      _clickedActionDice = null;

      TurnOrderUI.Instance.HideAllDiceIcons ();
    }

    private void ShowDiceAssignmentPanel ()
    {
      // Parenting with worldPositionStays false makes the panel take its layout from the root
      // rather than its spawn position.
      var diceAssignmenPanelGO = Instantiate (_dicePanelPrefab, Vector3.zero, Quaternion.identity) as GameObject;
      RectTransform r = diceAssignmenPanelGO.transform as RectTransform;
      r.SetParent (_dicePanelRoot, false);
      _dicePanelInstance = diceAssignmenPanelGO.GetComponent<DiceAssignmentPanel> ();
      _dicePanelInstance.ShowPanel ();
    }

    private void HideDiceAssignmentPanel ()
    {
      // Reached only once per phase, because AllDiceHaveBeenAssigned guards it with
      // _finishedAssigingDice.
      _dicePanelInstance.HidePanel ();
      _dicePanelInstance = null;
    }

    // Animation stuff

    private void AnimateIn (float duration)
    {
      _physicalDiceController.AnimateIn (duration);
    }

    private void AnimateOut (float duration)
    {
      _physicalDiceController.AnimateOut (duration);
    }

    public void BeginDiceAssignmentPhase (List<ActionDiceScript> actionDice)
    {
      _diceHaveFinishedRolling = true;
      // Two separate copies, so removing a die from the pool leaves it in _allDice.
      _currentDicePool = new List<ActionDiceScript> (actionDice);
      _allDice = new List<ActionDiceScript> (actionDice);

      // Animate the turn and setuip the dice for placement
      TurnOrder.Instance.UpdateTokensForDiceAssignment (_currentDicePool.Count);

      // In gamepad mode the first unassigned die is highlighted straight away.
      if (InputController.GamepadCursorMode && _currentDicePool.Count > 0) {
        SetSelectedDice (_currentDicePool [0]);
      }

      // The first prompt goes to whichever player GameController reports as active, without
      // advancing the turn.
      PromptHumanOrAIChoice ();
    }

    private void BeginDiceSelection ()
    {
      // Start here...
      TurnOrder.Instance.ForceNextTurn ();
      // The turn is always advanced, even during auto-assign, so each auto-assigned die lands on
      // the next turn slot; only the prompt is skipped.
      TurnOrder.Instance.ShowIndicator ();

      if (_autoAssign) {
        return;
      }
      PromptHumanOrAIChoice ();
    }

    private void PromptHumanOrAIChoice ()
    {
      // A player type other than Human or AI gets no prompt, and the phase waits.
      if (GameController.Instance.ActivePlayer.Type == PlayerType.Human) {
        HumanCanChooseDice ();
      } else if (GameController.Instance.ActivePlayer.Type == PlayerType.AI) {
        AICanChooseDice ();
      }
    }

    private void HumanCanChooseDice ()
    {
      // Selects a new unit / dice after the action has finished
      if (InputController.GamepadCursorMode) {
        // Moves the selection to the next object of the current turn's player that can take a die,
        // then highlights the first die.
        SelectionController.CycleNextCanReceiveDice (TurnOrder.CurrentPlayerIndex);
        SelectFirstValidDice ();
      }
      _ignoreInput = false;
    }

    private void AICanChooseDice ()
    {
      // Always ignore input when it is an AI's turn
      _ignoreInput = true;
      // Hands control to the AI; the phase moves on only when it calls back through an assignment
      // method or AICouldNotAssignDice.
      AIController.ChooseDice (this);
    }

    // Dice getting assigned!
    private void DiceHasBeenAssigned ()
    {
      // Clears object selection, die highlight and drag state before the next turn.
      SelectionController.ClearSelection (false);
      ClearSelectedDice ();
      _clickedActionDice = null;

      // Input stays locked through any combat until the next human prompt.
      _ignoreInput = true;

      if (_autoAssign) {
        return;
      }

      // Dice has been assigned, update it's status based on it
      if (CombatController.PendingActionsCount > 0) { // if we have pending combat, wait for it to end
        // Pending combat runs first, and the phase continues from its completion callback.
        CombatController.RunCombatQueue (ContinueDiceAssignmentPhase);
      } else {
        ContinueDiceAssignmentPhase ();
      }
    }

    private void ContinueDiceAssignmentPhase ()
    {
      // The phase continues while dice remain and at least one object can take one; for example,
      // with 3 dice left but no eligible takers it ends with those dice unused.
      if (_currentDicePool.Count > 0 && GetDiceTakerList ().Count > 0) {
        BeginDiceSelection ();
      } else {
        AllDiceHaveBeenAssigned ();
      }
    }

    private void AllDiceHaveBeenAssigned ()
    {
      // Guards against running the end sequence twice.
      if (_finishedAssigingDice) {
        return;
      }

      // Lock input
      _finishedAssigingDice = true;

      if (_physicalDiceController) {
        AnimateOut (1f);
      }

      HideDiceAssignmentPanel ();

      // Start game proper...
      _setupPhaseGameState.AllDiceHaveBeenAssigned ();

      // The 1.2 second delay outlasts the 1 second AnimateOut before the dice system is destroyed.
      StartCoroutine (ClearDiceSystemComponents (1.2f)); // Prevent weirdness with the animation
    }

    private IEnumerator ClearDiceSystemComponents (float delay)
    {
      yield return new WaitForSeconds (delay);
      ClearComponents ();
    }

    // special logic for the current dice system

    public void SelectFirstValidDice ()
    {
      if (_currentDicePool.Count > 0) {
        SetSelectedDice (_currentDicePool [0]);
      }
    }

    private void SetSelectedDice (ActionDiceScript selectedDice)
    {
      // Reselecting the same die is a no-op, so hover state and cursor are not reset.
      if (_selectedActionDice == selectedDice) {
        return;
      }

      if (_selectedActionDice != null) {
        ClearSelectedDice ();
      }

      if (selectedDice != null) {
        _selectedActionDice = selectedDice;
        // Inactive dice, assigned or being dragged, can still be selected but get no hover
        // highlight.
        if (selectedDice.IsActive) {
          _selectedActionDice.SetMouseOverState (true);
        }
        UpdateUnitAbilityPreview ();
        UpdateCursorPos ();
      }
    }

    private void SelectNextDiceInDir (NavDir navDir)
    {
      if (_selectedActionDice == null) {
        SelectFirstValidDice ();
        return;
      }

      // Navigate to the next valid square
      GridPoint oldTile = new GridPoint (_selectedActionDice.X, _selectedActionDice.Y);
      // Moves one cell in the pushed direction from the selected die's grid position.
      GridPoint newTile = oldTile + navDir.GetGridPoint ();

      // Clamp to edges of dice grid
      if (newTile.x < 0) {
        // Bounds are inclusive of DiceGridX and DiceGridY; for example, from (0,2) pushing left
        // gives (-1,2), which clamps back to (0,2), equals the old cell and stops.
        newTile.x = 0;
      } else if (newTile.x > _physicalDiceController.DiceGridX) {
        newTile.x = _physicalDiceController.DiceGridX;
      }

      if (newTile.y < 0) {
        newTile.y = 0;
      } else if (newTile.y > _physicalDiceController.DiceGridY) {
        newTile.y = _physicalDiceController.DiceGridY;
      }

      if (newTile == oldTile) { // No movement in that direction
        return;
      }

      // An empty cell leaves the selection unchanged; assigned dice stay in _allDice, so they
      // remain reachable.
      ActionDiceScript newDice = GetDiceAtGrid (newTile);
      if (newDice != null) {
        SetSelectedDice (newDice);
        AudioController.PlaySoundEffect (SoundEffectID.ClickUI, _selectedActionDice.transform.position, 0f);
      }
    }

    private ActionDiceScript GetDiceAtGrid (GridPoint gridPoint)
    {
      // Linear scan that returns the first die at that cell, or null.
      for (int i = 0; i < _allDice.Count; i++) {
        if (_allDice [i].X == gridPoint.x && _allDice [i].Y == gridPoint.y) {
          return _allDice [i];
        }
      }
      return null;
    }

    private void ClearSelectedDice ()
    {
      if (_selectedActionDice) {
        _selectedActionDice.SetMouseOverState (false);
        _selectedActionDice = null;
      }
      // The gamepad cursor is hidden even when nothing was selected.
      HideCursor ();
    }

    public void SetSelectedUnit (IUnitScript selectedUnit)
    {
      _selectedUnit = selectedUnit;
      // With no unit or no die selected, the preview update clears tooltips.
      UpdateUnitAbilityPreview();
    }

    private void UpdateCursorPos ()
    {
      // The cursor is shown only in gamepad mode, placed at the die's screen position as seen by
      // the dice camera.
      if (InputController.GamepadCursorMode) {
        selectedDiceCursor.gameObject.SetActive (true);
        selectedDiceCursor.transform.position = _diceCamera.Camera.WorldToScreenPoint (_selectedActionDice.transform.position);
      }
    }

    private void HideCursor ()
    {
      selectedDiceCursor.gameObject.SetActive (false);
    }

    public void MouseOverDice (ActionDiceScript actionDice)
    {
      // Hover is ignored while a die is held, so dragging does not change the selection.
      if (_clickedActionDice != null) {
        return;
      }
      SetSelectedDice (actionDice);
      if (actionDice && actionDice.IsActive) {
        // The tooltip sits 72 pixels above the die's screen position and only appears for active
        // dice.
        Tooltips.ShowTooltip (actionDice.DiceFace, _diceCamera.Camera.WorldToScreenPoint (actionDice.transform.position) + new Vector3 (0f, 72, 0));
      } else {
        Tooltips.Clear ();
      }
    }

    public void ClickedOnActionDice (ActionDiceScript actionDice)
    {
      // Clicks count only after rolling and before assignment ends; inactive dice cannot be picked
      // up.
      if (_finishedAssigingDice || !_diceHaveFinishedRolling) {
        return;
      }
      if (!actionDice || !actionDice.IsActive) {
        return;
      }

      _clickedActionDice = actionDice;
      // The held die is deactivated so it cannot be picked again until it is dropped or assigned.
      _clickedActionDice.SetActiveState (false);
      if (_currentDiceIcon) {
        Destroy (_currentDiceIcon.gameObject);
      }
      // Any earlier drag icon is destroyed first, so only one icon follows the mouse.
      _currentDiceIcon = CreateActionDiceIcon (_clickedActionDice.DiceFace, Input.mousePosition);
      Tooltips.Clear ();
    }

    public void ReleasedClickOverSquare (ISquareScript squareScript)
    {
      // The drag icon is removed whatever the drop target is.
      ClearDragIcon ();

      if (!_clickedActionDice) {
        return;
      }

      // If we drop the dice over a unit, reset the unit's actions and set it as the dice
      ICombatObject currentCombatObj = UICardController.GetMouseOverCombatObject ();
     
      // A drop is valid only on an object under the mouse that belongs to the current turn's
      // player and can take a die.
      if (currentCombatObj != null && (currentCombatObj.Player.PlayerIndex == TurnOrder.CurrentPlayerIndex) && currentCombatObj.CanBeAssignedDice) {
        AssignDiceToCombatObject (_clickedActionDice, currentCombatObj);
      }
      // Put the dice back into the original pool
      else {
        // An invalid drop reactivates the held die and returns it to the pool.
        ResetClickedActionDice ();

        // Beep at the player if the target wasn't valid
        if (currentCombatObj != null) {
          // The cancel sound plays only when the pointer was over a rejected object; dropping over
          // nothing is silent.
          if (currentCombatObj.Player.PlayerIndex != TurnOrder.CurrentPlayerIndex || !currentCombatObj.CanBeAssignedDice) {
            AudioController.PlaySoundEffect (SoundEffectID.CancelAction, Vector3.zero, 0f);
          }
        }
      }
    }

    private void ResetClickedActionDice ()
    {
      if (_clickedActionDice) {
        _clickedActionDice.SetActiveState (true);
        _clickedActionDice = null;
      }
    }

    private void ClearDragIcon ()
    {
      if (_currentDiceIcon) {
        Destroy (_currentDiceIcon.gameObject);
        _currentDiceIcon = null;
      }
    }

    private Image CreateActionDiceIcon (ActionDiceFace diceFace, Vector3 pos)
    {
      GameObject diceIconGO = Instantiate (_diceIconPrefab, Vector3.zero, Quaternion.identity) as GameObject;
      RectTransform r = diceIconGO.GetComponent<RectTransform> ();
      r.SetParent (_dicePanelRoot, false);
      // The drag icon is a fixed 96 by 96 size, placed at the given screen position.
      r.sizeDelta = new Vector2 (96,96);
      r.position = pos;

      var myImage = diceIconGO.GetComponent<Image> ();
      myImage.sprite = IconManager.GetSprite (diceFace);
      return myImage;
    }

    // Main Dice Selection Method(s)
    // (When choosing a spot on the allotment panel)

    public bool IsDiceInPool (ActionDiceFace diceFace)
    {
      return _currentDicePool.Any (dice => dice.DiceFace == diceFace);
    }

    private ActionDiceScript GetFirstMatchingDice (ActionDiceFace diceFace)
    {
      // Picks the first unassigned die showing that face, or null.
      return _currentDicePool.FirstOrDefault (dice => dice.DiceFace == diceFace);
    }

    private void RemoveDiceFromPool (ActionDiceScript diceScript)
    {
      if (!diceScript)
        return;

      // Remove the dice from the current dice pool and deactivate it
      _currentDicePool.Remove (diceScript);
      // The die stays in _allDice, so it is still destroyed at cleanup and reachable by gamepad
      // navigation.
      diceScript.SetActiveState (false);
    }

    // Used by the Unit Manage UI Panels
    public void AssignDiceToCombatObject (ActionDiceFace diceFace, ICombatObject combatObject)
    {
      // Face-based entry point that resolves the face to a concrete pooled die.
      AssignDiceToCombatObject (GetFirstMatchingDice (diceFace), combatObject);
    }

    private void AssignDiceToCombatObject (ActionDiceScript diceScript, ICombatObject combatObject)
    {
      // Send data to unit AND the turn order UI
      RemoveDiceFromPool (diceScript);
      combatObject.AssignActionDice (diceScript.DiceFace);
      // The turn order UI shows the face icon at the current turn index.
      TurnOrderUI.Instance.SetDiceIcon (TurnOrder.Instance.CurrentTurnIndex, IconManager.GetSprite (diceScript.DiceFace));

      DiceHasBeenAssigned ();
    }

    public void AICouldNotAssignDice ()
    {
      // An AI that assigns nothing still advances the phase as if a die had been placed.
      DiceHasBeenAssigned ();
    }

    public void AssignSelectedDiceToSelectedUnit ()
    {
      // Put the selected action dice onto the selected unit
      if (_selectedActionDice == null) {
        return;
      }

      // Needs both a selected die and a selected object; the cancel sound plays only when the
      // object check or die state fails.
      if (!SelectionController.AnObjectIsSelected)
        return;

      ICombatObject combatObject = SelectionController.SelectedObject;
      if (combatObject != null && combatObject.Player.PlayerIndex == TurnOrder.CurrentPlayerIndex && combatObject.CanBeAssignedDice && _selectedActionDice.IsActive) {
        AssignDiceToCombatObject (_selectedActionDice, combatObject);
      } else {
        AudioController.PlaySoundEffect (SoundEffectID.CancelAction, Vector3.zero, 0f);
      }
    }
      

    /// <summary>
    /// Does nothing during a tutorial, before rolling ends, after assignment ends, when already
    /// running, or with no dice or takers. Each pass takes the first pooled die and a random
    /// eligible object, with no check on which player owns it. The object is removed from the local
    /// list, so no object gets two dice in one run. For example, 4 dice and 2 takers gives 2
    /// assignments, then the normal DiceHasBeenAssigned rebuilds the taker list and may continue
    /// the phase.
    /// </summary>
    public void AutoAssignDice ()
    {
      // Randomly assign each dice to a unit / spawn point
      if (_autoAssign || !_diceHaveFinishedRolling || _finishedAssigingDice) { // Prevent double execution
        return;
      }
      if (TutorialController.Instance != null && TutorialController.Instance.ActiveTutorial) { // no auto execution if in a tutorial
        return;
      }

      List<ICombatObject> diceTakerList = GetDiceTakerList ();
      if (_currentDicePool.Count == 0 || diceTakerList.Count == 0) { // no dice remains or no valid targets for dice
        return;
      }
      _autoAssign = true;
      while (_currentDicePool.Count > 0 && diceTakerList.Count > 0) {
        var dice = _currentDicePool [0];
        ICombatObject combatObj = diceTakerList [Random.Range (0, diceTakerList.Count)];
        diceTakerList.Remove (combatObj);
        AssignDiceToCombatObject (dice, combatObj);
        if (_currentDicePool.Count > 0 && diceTakerList.Count > 0) {
          // The turn advances between dice but not after the last one, which the final
          // DiceHasBeenAssigned handles.
          BeginDiceSelection ();
        }
      }

      _autoAssign = false;
      DiceHasBeenAssigned ();
    }

    private List<ICombatObject> GetDiceTakerList ()
    {
      List<ICombatObject> diceTakerList = new List<ICombatObject> ();
      // Collects units, then spawn points, of every player that can currently take a die.
      diceTakerList.AddRange (UnitController.Instance.GetAllUnits ().Cast<ICombatObject>().Where (item => item.CanBeAssignedDice).ToList ());
      diceTakerList.AddRange (SpawnPointController.Instance.GetAllSpawnPoints ().Cast<ICombatObject>().Where (item => item.CanBeAssignedDice).ToList ());
      return diceTakerList;
    }

    private void UpdateUnitAbilityPreview ()
    {
      if (_selectedUnit != null && _selectedActionDice != null) {
      }
      else {
        // Tooltips are cleared whenever either the unit or the die selection is missing.
        Tooltips.Clear();
      }
    }

    // Input handling
    public void MouseMoved ()
    {
      // Mouse input is ignored before rolling ends, after assignment ends, and during AI turns or
      // pending combat.
      if (!_diceHaveFinishedRolling || _finishedAssigingDice || _ignoreInput) {
        return;
      }

      if (_physicalDiceController && _physicalDiceController.DiceCamera) {
        _physicalDiceController.DiceCamera.MouseMoved ();
      }

      if (_currentDiceIcon) { // Move the dice icon around with the mouse pointer
        _currentDiceIcon.rectTransform.position = Input.mousePosition;
      }
    }

    public void MousePrimaryPressed ()
    {
      if (!_diceHaveFinishedRolling || _finishedAssigingDice || _ignoreInput) {
        return;
      }

      if (_physicalDiceController && _physicalDiceController.DiceCamera) {
        _physicalDiceController.DiceCamera.MousePrimaryPressed ();
      }
    }

    /// <summary>
    /// Edge trigger for gamepad navigation: a push moves one step, and the stick must return to
    /// Center before the next step.
    /// </summary>
    private bool _canNavigate = true;

    public void GamepadPrimaryNav (NavDir navDir)
    {
      if (!_diceHaveFinishedRolling || _finishedAssigingDice || _ignoreInput) {
        return;
      }

      if (_canNavigate && navDir != NavDir.Center) {
        SelectNextDiceInDir (navDir);
        _canNavigate = false;
      } else if (!_canNavigate && navDir == NavDir.Center) {
        _canNavigate = true;
      }
    }

    void OnDestroy ()
    {
      // Clears the static instance so Active reports false once this controller is gone.
      _instance = null;
    }

  }

}
