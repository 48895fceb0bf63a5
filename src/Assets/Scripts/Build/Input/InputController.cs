/*
 * A scene singleton that owns the active input mode, ticks it every frame and receives the refined
 * events it produces through the IReceiveRefinedInput callbacks. Most handlers pass an event
 * through a chain of gates (an active tutorial, an open game-scene menu, an AI-controlled active
 * player and, for gamepad buttons, the acting player index) before forwarding it to the game
 * controller's current game-state input. Some events also drive the camera directly. It tracks the
 * hovered grid square and the unit on it, places a mouse indicator, and steps a gamepad-style
 * cursor between squares with a repeat delay that depends on stick magnitude. Opening and closing
 * menus switches Rewired's system player between the "Default" and "Menu" map categories. Static
 * accessors read the instance set in Awake, and OnDestroy clears it along with the static events.
 */
using UnityEngine;

using Rewired;

namespace SolroRel
{

    /// <summary>
    /// Each input mode is built with this controller and the raw-input controller, so the refined
    /// events a mode produces come back into this class.
    /// </summary>
    public class InputController : MonoBehaviour, 
                                    InputLayer.IReceiveRefinedInput
    {
        /// <summary>
        /// Raised at the end of UpdateMouseOverSquare once the hovered point has changed and passed
        /// the tutorial, menu and UI gates. The square is null when the point has no square script.
        /// It fires during AI turns too, because only the game-state forward checks for AI.
        /// </summary>
        public static event MouseEnteredNewSquare OnMouseEnteredNewSquare;
        /// <summary>
        /// Raised from MouseMoved with the raw mouse position, but only when a game-state input
        /// exists, because that method returns before reaching it otherwise.
        /// </summary>
        public static event MouseMoved OnMouseMoved;

        #region Private Constants 

        /// <summary>
        /// Seconds without an accepted MouseMoved before MouseIsIdle turns true. Update adds
        /// Time.deltaTime to the counter every frame and MouseMoved zeroes it.
        /// </summary>
        private const float MOUSE_IDLE_THRESHOLD = 3f;

        /// <summary>
        /// Base delay in seconds between cursor steps in UpdateCursorPos, shortened by up to half
        /// at full stick deflection.
        /// </summary>
        private const float CURSOR_UPDATE_COOLDOWN = 0.26f;
        /// <summary>
        /// Dead zone on the clamped stick magnitude; input below it neither moves the cursor nor
        /// restarts the cooldown.
        /// </summary>
        private const float CURSOR_THRESHOLD = 0.16f;

        #endregion

        #region Singleton

        /// <summary>
        /// Set in Awake and cleared in OnDestroy. If several instances wake, the last one wins, and
        /// every static member below reads this field.
        /// </summary>
        private static InputController _instance = null; 
        public static InputController Instance
        {
            get { return _instance; }
        }

        #endregion

        /// <summary>
        /// Hands the current mode out as the raw-input receiver; it is null until Awake has picked
        /// a mode.
        /// </summary>
        public InputLayer.IReceiveRawInput InputModeInterface
        {
            get { return _inputState; }
        }

        /// <summary>
        /// Dereferences _instance directly, so it is only usable between Awake and OnDestroy.
        /// </summary>
        public static InputLayer.InputCategoryID CurrentInputCategory
        {
            get
            {
                return _instance._currentInputCategory;
            }
        }

        /// <summary>
        /// Queries EventSystem.current directly, so a scene using this needs an active EventSystem.
        /// </summary>
        public static bool IsPointerOverUI
        {
            get
            {
                return UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject();
            }
        }

        /// <summary>
        /// Found once in Awake and passed to each input mode built in TransitionToNewInputMode.
        /// </summary>
        private InputLayer.RawInput.RawInputController      _rawInput; 

        [Header("Main Controllers")]
        public GameController                               gameController; 
        public GridSystem.DungeonController                 dungeonController;

        /// <summary>
        /// Awake overwrites both camera fields with Camera.main and its transform, so values
        /// assigned in the inspector do not survive.
        /// </summary>
        [Header("Main Camera")]
        public Camera   mainCamera;
        public Transform mainCameraTransform;

        /// <summary>
        /// True only when a tutorial controller exists, it has an active tutorial, and that
        /// tutorial locks camera controls.
        /// </summary>
        private bool _tutorialBlockingCameraInput
        {
            get
            {
                return Tutorials.TutorialController.Instance && 
                       Tutorials.TutorialController.Instance.ActiveTutorial ? 
                       Tutorials.TutorialController.Instance.ActiveTutorial.LockCameraControls : false;
            }
        }

        /// <summary>
        /// True only while a game-scene menu is open and it locks camera controls.
        /// </summary>
        private bool _menuBlockingCameraInput
        {
            get
            {
                return UI.GameSceneMenuController.ActiveMenu != null ?
                       UI.GameSceneMenuController.ActiveMenu.LockCameraControls : false;
            }
        }

        /// <summary>
        /// Checked before camera rotate, drag, scroll and keyboard camera movement. The camera
        /// release calls and the gamepad camera calls do not consult it.
        /// </summary>
        private bool _ignoreCameraInput
        {
            get
            {
                return _tutorialBlockingCameraInput ||
                       _menuBlockingCameraInput;
            }
        }

        /// <summary>
        /// The current mode; a switch ends the old mode before the new one is started.
        /// </summary>
        private InputLayer.InputMode                        _inputState;
        /// <summary>
        /// Records which Rewired map category is enabled; EnableGameplayInput and EnableMenuInput
        /// update it together with the maps.
        /// </summary>
        private InputLayer.InputCategoryID                  _currentInputCategory;

        /// <summary>
        /// False with no instance; otherwise true once the idle counter reaches 3 seconds, for
        /// example after 180 frames at 60 fps with no accepted mouse movement.
        /// </summary>
        public static bool MouseIsIdle
        {
            get
            {
                return _instance != null ? _instance._mouseIdleCounter >= MOUSE_IDLE_THRESHOLD : false;
            }
        }

        /// <summary>
        /// True when the current mode is Gamepad or ArcadeCabinet. MoveCursorToPoint and
        /// MoveCursorToFocusPoint return early unless it holds.
        /// </summary>
        public static bool GamepadCursorMode
        {
            get
            {
                return _instance != null && 
                        _instance._inputState != null && 
                        (_instance._inputState.ID == InputLayer.InputModeID.Gamepad || 
                         _instance._inputState.ID == InputLayer.InputModeID.ArcadeCabinet);
            }
        }

        /// <summary>
        /// Seconds since the last MouseMoved call that got past its game-state check.
        /// </summary>
        private float _mouseIdleCounter;
        /// <summary>
        /// Remaining cursor cooldown. It counts down in Update and can end slightly below zero,
        /// which UpdateCursorPos treats as ready.
        /// </summary>
        private float _cursorUpdateCounter;

        [Header("Layer Masks")]
        public LayerMask tileLayermask; 
        public LayerMask unitLayermask; 
        public LayerMask boardLayermask;

        [Header("Mouse Over Indicators")]
        [SerializeField] protected InputLayer.MouseIndicatorScript  mouseIndicator; 

        /// <summary>
        /// Grid position of the gamepad-style cursor, which UpdateCursorPos steps from.
        /// </summary>
        private GridPoint                           _lastCursorPos = new GridPoint();
        public GridPoint LastCursorPos { get { return _lastCursorPos; } }

        /// <summary>
        /// The last point accepted by UpdateMouseOverSquare, used to drop repeat updates for the
        /// same point.
        /// </summary>
        private GridPoint                           _lastMousePoint = new GridPoint();
        
        private ISquareScript                       _mouseOverSquare;
        public ISquareScript MouseOverSquare { get { return _mouseOverSquare; } }
        
        /// <summary>
        /// The unit currently flagged as moused over; it is cleared before another unit is flagged,
        /// so this controller flags at most one unit.
        /// </summary>
        private Units.ICombatObject                 _mouseOverObject;
        /// <summary>
        /// While true, hover updates leave the indicator where OverrideMousePos put it, but the
        /// hovered square and unit flag still change.
        /// </summary>
        private bool                                _overrideMousePos;

        private void Awake()
        {
            // The instance is set first so static accessors work for everything that runs
            // afterwards.
            _instance = this;

            // Must be found before TransitionToNewInputMode runs, because the new mode receives it
            // at construction.
            _rawInput = FindObjectOfType<InputLayer.RawInput.RawInputController>();

            this.useGUILayout = false;

            mainCamera          = Camera.main;
            mainCameraTransform = mainCamera.transform;

            // Starts in the gameplay category, with Default maps on and Menu maps off.
            EnableGameplayInput();
            // The indicator starts hidden until the first hovered square shows it.
            mouseIndicator.Hide();
            
            // Requests gamepad mode when Unity reports any joystick name, and mouse and keyboard
            // otherwise; either request then passes through the override at the top of
            // TransitionToNewInputMode.
            if(Input.GetJoystickNames().Length > 0)
            {
                this.TransitionToNewInputMode(InputLayer.InputModeID.Gamepad);
            }
            else
            {
                this.TransitionToNewInputMode(InputLayer.InputModeID.MouseAndKeyboard);
            }
        }

        /// <summary>
        /// Switches only from mouse-and-keyboard mode or from no mode, so an arcade mode is left
        /// untouched.
        /// </summary>
        public void AttemptToSwitchToGamepadMode()
        {
            Debug.Log("InputController -> Attempting To Switch To GamepadMode...");

            if (_inputState == null || _inputState.ID == InputLayer.InputModeID.MouseAndKeyboard)
            {
                TransitionToNewInputMode(InputLayer.InputModeID.Gamepad);
            }
        }

        /// <summary>
        /// Switches only from gamepad mode or from no mode, so an arcade mode is left untouched.
        /// </summary>
        public void AttemptToSwitchToMouseMode()
        {
            Debug.Log("InputController -> Attempting To Switch To MouseAndKeyboardMode...");

            if (_inputState == null || _inputState.ID == InputLayer.InputModeID.Gamepad)
            {
                TransitionToNewInputMode(InputLayer.InputModeID.MouseAndKeyboard);
            }
        }

        /// <summary>
        /// Ends the previous mode before building the next and calls Start only on the new one.
        /// Asking for the mode that is already active returns without ending or restarting it.
        /// </summary>
        private void TransitionToNewInputMode(InputLayer.InputModeID inputStateID)
        {
            #region Hardcode Gamepad Override
            // Replaces whatever ID was requested with MouseAndKeyboard, so the comparison and
            // switch below see that value for every caller.
            inputStateID = InputLayer.InputModeID.MouseAndKeyboard;
            #endregion
            
            if (_inputState && _inputState.ID == inputStateID)
            {
                return;
            }

            if (_inputState != null)
            {
                _inputState.End();
            }

            switch (inputStateID)
            {
                case InputLayer.InputModeID.MouseAndKeyboard:
                    _inputState = new InputLayer.MouseAndKeyboardMode(this, _rawInput);
                    break;

                case InputLayer.InputModeID.Gamepad:
                    _inputState = new InputLayer.GamepadMode(this, _rawInput);
                    break;

                case InputLayer.InputModeID.ArcadeCabinet:
                    _inputState = new InputLayer.ArcadeMode(this, _rawInput);
                    break;

                default:
                    Debug.LogWarning("InputController.TransitionToNewInputMode ERROR! No input mode of ID " + 
                                    inputStateID + " was found!"); 
                    return;
            }
            
            _inputState.Start();
        }

        private void Update()
        {
            // The mode is ticked before the timers advance. The cursor cooldown only counts down
            // while positive, and the idle counter grows every frame until MouseMoved resets it.
            if(_inputState)
            {
                _inputState.Update();
            }
            
            if(_cursorUpdateCounter > 0f)
            {
                _cursorUpdateCounter -= Time.deltaTime;
            }

            _mouseIdleCounter += Time.deltaTime;
        }

        /// <summary>
        /// Records the cursor point even when no square exists there, then runs it through the same
        /// hover logic as the mouse. The camera follows only when asked and only when a square
        /// exists.
        /// </summary>
        private void SetCursorPos(GridPoint gridPoint, bool setCameraTarget)
        {
            _lastCursorPos = gridPoint;
            
            var squareScript = dungeonController.GetSquareScriptAt(gridPoint);

            UpdateMouseOverSquare(squareScript, gridPoint);

            if (setCameraTarget && squareScript != null)
            {
                CameraSystem.SimpleCameraControls.SetFollowPosition(squareScript.WorldPos);
            }
        }

        public static void MoveCursorToPoint(GridPoint gridPoint)
        {
            // GamepadCursorMode already returns false when there is no instance, so the instance
            // check after it only matters if that changes.
            if (!GamepadCursorMode || _instance == null) { return; }
            _instance.MoveCursorToFocusPoint(gridPoint);
        }

        public void MoveCursorToFocusPoint(GridPoint gridPoint)
        {
            if (!GamepadCursorMode) { return; }
            SetCursorPos(gridPoint, false);
        }

        /// <summary>
        /// Steps the cursor one valid square per cooldown, in the stick's direction after camera
        /// rotation. For example, full deflection gives magnitude 1 and a cooldown of 0.26 × 0.5 =
        /// 0.13 s. Magnitude 0.5 gives 0.26 × 0.75 = 0.195 s. Magnitude 0.1 is under the 0.16 dead
        /// zone and does nothing.
        /// </summary>
        public void UpdateCursorPos(Vector2 axisInput)
        {
            float magnitude = Mathf.Clamp(axisInput.magnitude, 0f, 1f);

            if(magnitude < CURSOR_THRESHOLD) 
            { 
                return;
            }

            // The cooldown restarts before a move is attempted, so a step that finds no square
            // still waits out the delay.
            if(_cursorUpdateCounter > 0f)
            {
                return;
            }
            else
            {
                _cursorUpdateCounter = CURSOR_UPDATE_COOLDOWN * (1f - (magnitude * 0.5f));
            }
            
            // The unclamped axis is passed through the camera controls before the angle is taken.
            // Atan2 times Rad2Deg yields degrees between -180 and 180.
            var rotatedVector = CameraSystem.SimpleCameraControls.GetRotatedVector(axisInput);
            
            float angle = (Mathf.Atan2(rotatedVector.y, rotatedVector.x) * Mathf.Rad2Deg);
            NavDir navDirection = NavDir.None.GetClosestNavDirToAngle(angle);
            
            // The search starts from the last cursor point. A null result means no square was
            // found, and the cursor stays where it is.
            var squareScript = GridSystem.DungeonController.JumpToNextValidSquare(_lastCursorPos, navDirection);

            if (squareScript != null)
            {
                SetCursorPos(squareScript.GridPoint, true);
            }
        }

        /// <summary>
        /// Gates run in this order: the active tutorial always hears the new square first, even a
        /// repeat, then the tutorial, an open menu or a pointer over UI can stop the update.
        /// _lastMousePoint is stored only after those gates, so a blocked point is processed again
        /// the next time it is reported. For example, hovering (3,4) over a UI panel is dropped,
        /// and moving off the panel while still at (3,4) then updates normally.
        /// </summary>
        public void UpdateMouseOverSquare(ISquareScript newSquare, GridPoint mousePoint)
        {
            if (Tutorials.TutorialController.Instance && 
                Tutorials.TutorialController.Instance.ActiveTutorial != null)
            {
                Tutorials.TutorialController.Instance.ActiveTutorial.UpdateMouseOverSquare(newSquare);

                if(!Tutorials.TutorialController.Instance.ActiveTutorial.AllowsMouseIndicatorUpdate)
                {
                    return;
                }
            }

            if (UI.GameSceneMenuController.AMenuIsActive && 
                    !UI.GameSceneMenuController.ActiveMenu.AllowsMouseIndicatorUpdate)
            {
                return;
            }

            if (IsPointerOverUI) { return; }

            // The same point as last accepted changes nothing and fires no event.
            if (_lastMousePoint == mousePoint) { return; }

            _lastMousePoint = mousePoint;

            _mouseOverSquare = newSquare;

            // With a square, the indicator moves to it and its occupant becomes the moused-over
            // unit. With none, the indicator hides and the unit flag clears. The override skips
            // only the indicator part.
            if (_mouseOverSquare != null)
            {
                if (!_overrideMousePos)
                {
                    mouseIndicator.SetPos(_mouseOverSquare.WorldPos);
                }

                SetMouseOverCombatObject(_mouseOverSquare.OccupyingObject);
            }
            else
            {
                if (!_overrideMousePos)
                {
                    mouseIndicator.Hide();
                }

                ClearMouseOverCombatObject();
            }

            // The game state and the event listeners hear about the square after the indicator and
            // unit flag are already set.
            SendMouseOverSquareToCurrentGameState(_mouseOverSquare, mousePoint);

            if (OnMouseEnteredNewSquare != null)
            {
                OnMouseEnteredNewSquare(_mouseOverSquare, mousePoint);
            }
        }

        /// <summary>
        /// An open menu that allows indicator updates receives the square, and the game state still
        /// receives it afterwards. A menu that does not allow it stops both calls. AI turns stop
        /// only the game-state call.
        /// </summary>
        private void SendMouseOverSquareToCurrentGameState(ISquareScript mouseOverSquare, GridPoint mousePoint)
        {
            if (gameController == null || gameController.CurrentGameStateInput == null) { return; }

            if (UI.GameSceneMenuController.AMenuIsActive)
            {
                if (UI.GameSceneMenuController.ActiveMenu.AllowsMouseIndicatorUpdate)
                {
                    UI.GameSceneMenuController.ActiveMenu.UpdateMouseOverSquare(mouseOverSquare);
                }
                else
                {
                    return;
                }
            }

            if (IgnoreHumanInput()) { return; }

            gameController.CurrentGameStateInput.MouseOverSquareChanged(mouseOverSquare, mousePoint);
        }
        
        /// <summary>
        /// Pins the indicator at a world position until ReleaseMouseOverride. Hover updates in
        /// between still change the hovered square and unit.
        /// </summary>
        public void OverrideMousePos(Vector3 pos)
        {
            _overrideMousePos = true;
            mouseIndicator.SetPos(pos);
        }

        /// <summary>
        /// Only clears the flag. The indicator stays where it was until the hovered point next
        /// changes.
        /// </summary>
        public void ReleaseMouseOverride()
        {
            _overrideMousePos = false;
        }
        
        #region Mouse Indicator

        /// <summary>
        /// These static indicator helpers do nothing when no controller exists.
        /// </summary>
        public static void ShowMouseIndicator()
        {
            if (!_instance) { return; }
            _instance.mouseIndicator.Show();
        }

        public static void HideMouseIndicator()
        {
            if (!_instance) { return; }
            _instance.mouseIndicator.Hide();
        }

        public static void SetWorldPosition(Vector3 position)
        {
            if (!_instance) { return; }
            _instance.mouseIndicator.SetPos(position);
        }

        public static void SetMouseIndicatorToCrosshair()
        {
            if (!_instance) { return; }
            _instance.mouseIndicator.SetToCrosshair(false);
        }

        public static void SetMouseIndicatorToNormal()
        {
            if (!_instance) { return; }
            _instance.mouseIndicator.SetToNormal();
        }

        /// <summary>
        /// Returns the indicator to its normal look and drops any position override in one call.
        /// </summary>
        public static void ResetMouseIndicator()
        {
            if (!_instance) { return; }
            _instance.mouseIndicator.SetToNormal();
            _instance.ReleaseMouseOverride();
        }

        #endregion
    
        #region Combat Object Mouse Over
        
        /// <summary>
        /// Clears the previous unit first, so two units never hold the flag at once. Passing the
        /// same unit turns its flag off and then on again, and passing null just clears.
        /// </summary>
        private void SetMouseOverCombatObject(Units.ICombatObject combatObject)
        {
            ClearMouseOverCombatObject();

            if (combatObject == null) { return; }
            
            _mouseOverObject = combatObject;
            _mouseOverObject.SetMouseOver(true);
        }

        private void ClearMouseOverCombatObject()
        {
            if (_mouseOverObject != null)
            {
                _mouseOverObject.SetMouseOver(false);
            }

            _mouseOverObject = null;
        }
        
        #endregion
    
        #region Input Category

        /// <summary>
        /// Menu open and close notifications switch the Rewired map category; a call for the
        /// category already active returns early in ChangeToNewInputCategory.
        /// </summary>
        public static void AMenuWasOpened()
        {
            if (!_instance) { return; }
            _instance.ChangeToNewInputCategory(InputLayer.InputCategoryID.Menu);
        }

        public static void AllMenusWereClosed()
        {
            if (!_instance) { return; }
            _instance.ChangeToNewInputCategory(InputLayer.InputCategoryID.Gameplay);
        }

        private void ChangeToNewInputCategory(InputLayer.InputCategoryID newInputCategory)
        {
            if (newInputCategory == _currentInputCategory) { return; }

            switch (newInputCategory)
            {
                case InputLayer.InputCategoryID.Gameplay:
                    EnableGameplayInput();
                    break;

                case InputLayer.InputCategoryID.Menu:
                    EnableMenuInput();
                    break;

                default:
                    Debug.LogError("InputController.ChangeInputCategory ERROR! InputCategoryID " + 
                                   newInputCategory + " is not valid!");
                    break;
            }
        }

        /// <summary>
        /// Enables the Default map category and disables Menu for Rewired's system player, so only
        /// one of the two categories is active.
        /// </summary>
        private void EnableGameplayInput()
        {
            _currentInputCategory = InputLayer.InputCategoryID.Gameplay;

            var systemPlayer = ReInput.players.SystemPlayer;

            systemPlayer.controllers.maps.SetMapsEnabled(true, "Default");
            systemPlayer.controllers.maps.SetMapsEnabled(false, "Menu");
        }

        /// <summary>
        /// The mirror of EnableGameplayInput: Menu maps on, Default maps off.
        /// </summary>
        private void EnableMenuInput()
        {
            _currentInputCategory = InputLayer.InputCategoryID.Menu;

            var systemPlayer = ReInput.players.SystemPlayer;

            systemPlayer.controllers.maps.SetMapsEnabled(false, "Default");
            systemPlayer.controllers.maps.SetMapsEnabled(true, "Menu");
        }

        /// <summary>
        /// Accepts input tagged -1, input from the current turn player, and any input when the turn
        /// order reports no current player (-1). For example, with player 2 on turn, indices 2 and
        /// -1 pass and index 0 is dropped.
        /// </summary>
        private static bool InputIsFromActivePlayer(int playerIndex)
        {
            return playerIndex == -1 || 
                   playerIndex == TurnOrderSystem.TurnOrder.CurrentPlayerIndex ||
                   TurnOrderSystem.TurnOrder.CurrentPlayerIndex == -1;
        }

        #endregion

        #region Human Input

        /// <summary>
        /// True only while the active player is AI; with no active player, human input is allowed.
        /// Expects gameController to be assigned.
        /// </summary>
        private bool IgnoreHumanInput()
        {
            if (gameController.ActivePlayer != null && gameController.ActivePlayer.Type == PlayerType.AI)
            {
                return true;
            }

            return false;
        }

        #endregion

        #region Input Listeners
        //---
        //Mouse
        //---

        public void MouseMoved(Vector3 mousePos)
        {
            // Nothing here runs until a game-state input exists, including the idle reset and
            // OnMouseMoved. A menu gets movement in addition to the game state, not instead of it,
            // and AI turns are not filtered.
            if (gameController == null || gameController.CurrentGameStateInput == null) { return; }

            _mouseIdleCounter = 0f;

            if (UI.GameSceneMenuController.AMenuIsActive)
            {
                UI.GameSceneMenuController.Instance.MouseMoved(mousePos);
            }

            gameController.CurrentGameStateInput.MouseMoved();

            if(OnMouseMoved != null)
            {
                OnMouseMoved(mousePos);
            }
        }

        public void MousePrimaryPressed()
        {
            // The cascade runs from the active tutorial to an open menu to the game state. The
            // tutorial always sees the press, and it stops the cascade unless AllowInputCascade is
            // true.
            if (Tutorials.TutorialController.Instance &&
                Tutorials.TutorialController.Instance.ActiveTutorial != null)
            {
                Tutorials.TutorialController.Instance.ActiveTutorial.MousePrimaryPressed();

                if(!Tutorials.TutorialController.Instance.ActiveTutorial.AllowInputCascade)
                {
                    return;
                }
            }

            if (UI.GameSceneMenuController.AMenuIsActive)
            {
                // Read before the menu handles the press, so the decision to stop uses the menu's
                // state at press time even if handling the press changes it.
                bool menuIsModalWindow = UI.GameSceneMenuController.ActiveMenuAbsorbsInput;

                UI.GameSceneMenuController.Instance.MousePrimaryPressed();
                
                if (menuIsModalWindow) { return; }
            }

            if (gameController == null || gameController.CurrentGameStateInput == null) { return; }
            if (IgnoreHumanInput()) { return; }

            gameController.CurrentGameStateInput.MousePrimaryPressed();
        }

        public void MousePrimaryReleased(float holdTime)
        {
            if (Tutorials.TutorialController.Instance &&
                Tutorials.TutorialController.Instance.ActiveTutorial != null)
            {
                Tutorials.TutorialController.Instance.ActiveTutorial.MousePrimaryReleased();

                // The tutorial is read again after the call, so the cascade check still works if
                // that call left no active tutorial.
                if (Tutorials.TutorialController.Instance != null &&
                    Tutorials.TutorialController.Instance.ActiveTutorial != null &&
                    !Tutorials.TutorialController.Instance.ActiveTutorial.AllowInputCascade)
                {
                    return;
                }
            }

            if (UI.GameSceneMenuController.AMenuIsActive)
            {
                // Here the absorbs-input flag is read after the menu has handled the release.
                UI.GameSceneMenuController.Instance.MousePrimaryReleased();

                if (UI.GameSceneMenuController.ActiveMenuAbsorbsInput) { return; }
            }

            if (gameController == null || gameController.CurrentGameStateInput == null) { return; }

            if (IgnoreHumanInput())
            {
                return;
            }

            gameController.CurrentGameStateInput.MousePrimaryReleased(holdTime);
        }

        public void MousePrimaryDouble()
        {
            // Any active tutorial swallows double-clicks, and an open menu treats one as confirm.
            // Otherwise the double-click reaches the game state only when the pointer is not over
            // UI.
            if (Tutorials.TutorialController.Instance &&
                Tutorials.TutorialController.Instance.ActiveTutorial != null)
            {
                return;
            }

            if (UI.GameSceneMenuController.AMenuIsActive)
            {
                UI.GameSceneMenuController.Instance.GamepadConfirm();
                return;
            }

            if (gameController == null || gameController.CurrentGameStateInput == null) { return; }
            if (IgnoreHumanInput()) { return; }

            if (IsPointerOverUI) { return; }

            gameController.CurrentGameStateInput.MousePrimaryDouble();
        }
        
        public void MouseSecondaryPressed()
        {
            // Camera rotation starts before the tutorial and menu see the press, so it runs even
            // when they stop the cascade; only the camera locks prevent it.
            if (!_ignoreCameraInput)
            {
                CameraSystem.SimpleCameraControls.CameraInput.MouseRotatePressed();
            }

            if (Tutorials.TutorialController.Instance &&
                Tutorials.TutorialController.Instance.ActiveTutorial != null)
            {
                Tutorials.TutorialController.Instance.ActiveTutorial.MouseSecondaryPressed();

                if (!Tutorials.TutorialController.Instance.ActiveTutorial.AllowInputCascade)
                {
                    return;
                }
            }

            if (UI.GameSceneMenuController.AMenuIsActive)
            {
                bool menuIsModalWindow = UI.GameSceneMenuController.ActiveMenuAbsorbsInput;

                UI.GameSceneMenuController.Instance.MouseSecondaryPressed();

                if (menuIsModalWindow) { return; }
            }

            if (gameController == null || gameController.CurrentGameStateInput == null) { return; }
            if (IgnoreHumanInput()) { return; }

            gameController.CurrentGameStateInput.MouseSecondaryPressed();
        }

        public void MouseSecondaryReleased(float holdTime)
        {
            // Rotation is released without a lock check, so a rotate that began before a lock
            // appeared still ends.
            CameraSystem.SimpleCameraControls.CameraInput.MouseRotateReleased();

            if (Tutorials.TutorialController.Instance &&
                Tutorials.TutorialController.Instance.ActiveTutorial != null)
            {
                Tutorials.TutorialController.Instance.ActiveTutorial.MouseSecondaryReleased(holdTime);

                if (!Tutorials.TutorialController.Instance.ActiveTutorial.AllowInputCascade)
                {
                    return;
                }
            }

            if (UI.GameSceneMenuController.AMenuIsActive)
            {
                UI.GameSceneMenuController.Instance.MouseSecondaryReleased(holdTime);

                if (UI.GameSceneMenuController.ActiveMenuAbsorbsInput) { return; }
            }

            if (gameController == null || gameController.CurrentGameStateInput == null) { return; }
            if (IgnoreHumanInput()) { return; }

            gameController.CurrentGameStateInput.MouseSecondaryReleased(holdTime);
        }

        public void MouseSecondaryDouble()
        {
            // A double right-click is dropped during any tutorial, while any menu is open, or on
            // an AI turn.
            if (gameController == null || gameController.CurrentGameStateInput == null) { return; }

            if (Tutorials.TutorialController.Instance &&
                Tutorials.TutorialController.Instance.ActiveTutorial != null)
            {
                return;
            }

            if (UI.GameSceneMenuController.AMenuIsActive) { return; }

            if (IgnoreHumanInput()) { return; }

            gameController.CurrentGameStateInput.MouseSecondaryDouble();
        }

        public void MouseTertiaryPressed()
        {
            if (gameController == null || gameController.CurrentGameStateInput == null) { return; }

            // Camera drag starts even with a menu open. The menu and AI checks below stop only the
            // game-state call.
            if(!_ignoreCameraInput)
            {
                CameraSystem.SimpleCameraControls.CameraInput.MouseDragPressed();
            }

            if (UI.GameSceneMenuController.AMenuIsActive) { return; }
            if (IgnoreHumanInput()) { return; }

            gameController.CurrentGameStateInput.MouseTertiaryPressed();
        }

        public void MouseTertiaryReleased(float holdTime)
        {
            if (gameController == null || gameController.CurrentGameStateInput == null) { return; }

            // The drag ends without a camera-lock check, like the rotate release.
            CameraSystem.SimpleCameraControls.CameraInput.MouseDragReleased();

            if (UI.GameSceneMenuController.AMenuIsActive) { return; }
            if (IgnoreHumanInput()) { return; }

            gameController.CurrentGameStateInput.MouseTertiaryReleased(holdTime);
        }

        public void MouseTertiaryDouble()
        {
            if (gameController == null || gameController.CurrentGameStateInput == null) { return; }

            if (UI.GameSceneMenuController.AMenuIsActive) { return; }
            if (IgnoreHumanInput()) { return; }

            gameController.CurrentGameStateInput.MouseTertiaryDouble();
        }

        public void MouseScroll(float mouseWheelAxis)
        {
            // Scroll goes only to the camera input, never to menus or the game state.
            if(!_ignoreCameraInput)
            {
                CameraSystem.SimpleCameraControls.CameraInput.MouseScroll(mouseWheelAxis);
            }
        }

        //---
        //Keyboard
        //---

        public void KeyboardPrimaryCycleNext()
        {
            // The cycle keys are blocked by a tutorial that does not cascade, by any open menu,
            // and by AI turns.
            if (gameController == null || gameController.CurrentGameStateInput == null) { return; }

            if (Tutorials.TutorialController.Instance &&
                Tutorials.TutorialController.Instance.ActiveTutorial != null &&
                !Tutorials.TutorialController.Instance.ActiveTutorial.AllowInputCascade)
            {
                return;
            }

            if (UI.GameSceneMenuController.AMenuIsActive) { return; }
            if (IgnoreHumanInput()) { return; }

            gameController.CurrentGameStateInput.KeyboardPrimaryCycleNext();
        }

        public void KeyboardPrimaryCyclePrev()
        {
            if (gameController == null || gameController.CurrentGameStateInput == null) { return; }

            if (Tutorials.TutorialController.Instance &&
                Tutorials.TutorialController.Instance.ActiveTutorial != null &&
                !Tutorials.TutorialController.Instance.ActiveTutorial.AllowInputCascade)
            {
                return;
            }

            if (UI.GameSceneMenuController.AMenuIsActive) { return; }
            if (IgnoreHumanInput()) { return; }

            gameController.CurrentGameStateInput.KeyboardPrimaryCyclePrev();
        }
        
        public void KeyboardEscape()
        {
            if (gameController == null || gameController.CurrentGameStateInput == null) { return; }

            if (Tutorials.TutorialController.Instance &&
                Tutorials.TutorialController.Instance.ActiveTutorial != null &&
                !Tutorials.TutorialController.Instance.ActiveTutorial.AllowInputCascade)
            {
                return;
            }

            // Escape is the keyboard action that an open menu takes over: the menu handles it and
            // the game state does not see it.
            if (UI.GameSceneMenuController.AMenuIsActive)
            {
                UI.GameSceneMenuController.Instance.KeyboardEscape();
                return;
            }

            if (IgnoreHumanInput()) { return; }
            
            gameController.CurrentGameStateInput.KeyboardEscape();
        }
        
        public void KeyboardHighlightFloatingUIPressed()
        {
            if (gameController == null || gameController.CurrentGameStateInput == null) { return; }

            if (Tutorials.TutorialController.Instance &&
                Tutorials.TutorialController.Instance.ActiveTutorial != null &&
                !Tutorials.TutorialController.Instance.ActiveTutorial.AllowInputCascade)
            {
                return;
            }
            
            // There is no AI-turn check, so floating-UI highlighting reaches the game state during
            // AI turns as well.
            if (UI.GameSceneMenuController.AMenuIsActive) { return; }

            gameController.CurrentGameStateInput.KeyboardHighlightFloatingUIPressed();
        }
        
        public void KeyboardHighlightFloatingUIReleased()
        {
            if (gameController == null || gameController.CurrentGameStateInput == null) { return; }

            if (Tutorials.TutorialController.Instance &&
                Tutorials.TutorialController.Instance.ActiveTutorial != null &&
                !Tutorials.TutorialController.Instance.ActiveTutorial.AllowInputCascade)
            {
                return;
            }

            if (UI.GameSceneMenuController.AMenuIsActive) { return; }

            gameController.CurrentGameStateInput.KeyboardHighlightFloatingUIReleased();
        }
        
        public void KeyboardOpenUnitActionWheelPressed()
        {
            if (gameController == null || gameController.CurrentGameStateInput == null) { return; }

            // Gated by the tutorial's AllowUnitActionWheel rather than AllowInputCascade, and not
            // by an open menu.
            if (Tutorials.TutorialController.Instance &&
                Tutorials.TutorialController.Instance.ActiveTutorial != null &&
                !Tutorials.TutorialController.Instance.ActiveTutorial.AllowUnitActionWheel)
            {
                return;
            }

            if (IgnoreHumanInput()) { return; }
            
            gameController.CurrentGameStateInput.KeyboardOpenUnitActionWheelPressed();
        }
        
        public void KeyboardOpenUnitActionWheelReleased()
        {
            if (gameController == null || gameController.CurrentGameStateInput == null) { return; }

            // The release is checked against AI turns and open menus, but not against the
            // tutorial.
            if (IgnoreHumanInput()) { return; }

            if (UI.GameSceneMenuController.AMenuIsActive) { return; }

            gameController.CurrentGameStateInput.KeyboardOpenUnitActionWheelReleased();
        }

        public void SetKeyboardCameraMoveVector(Vector2 movementVector)
        {
            // Forwards the keyboard camera vector unless the camera is locked or no camera
            // controls instance exists.
            if (_ignoreCameraInput || CameraSystem.SimpleCameraControls.Instance == null) { return; }
            CameraSystem.SimpleCameraControls.Instance.SetKeyboardMovementVector(movementVector);
        }
        
        //---
        //Gamepad
        //---

        public void GamepadConfirmButtonPressed(int playerIndex)
        {
            // Gamepad buttons first drop input from other players and input during AI turns. After
            // that, an open menu takes Confirm and the game state does not see it.
            if (!InputIsFromActivePlayer(playerIndex)) { return; }
            if (IgnoreHumanInput()) { return; }

            if (UI.GameSceneMenuController.AMenuIsActive)
            {
                UI.GameSceneMenuController.Instance.GamepadConfirm();
                return;
            }
            
            gameController.CurrentGameStateInput.GamepadConfirmButtonPressed();
        }

        public void GamepadCancelButtonPressed(int playerIndex)
        {
            if (!InputIsFromActivePlayer(playerIndex)) { return; }
            if (IgnoreHumanInput()) { return; }

            if (UI.GameSceneMenuController.AMenuIsActive)
            {
                UI.GameSceneMenuController.Instance.GamepadCancel();
                return;
            }

            gameController.CurrentGameStateInput.GamepadCancelButtonPressed();
        }

        /// <summary>
        /// The info, compare, cycle and context-menu buttons skip the menu check and go straight to
        /// the game state after the player and AI filters.
        /// </summary>
        public void GamepadInfoButtonPressed(int playerIndex)
        {
            if (!InputIsFromActivePlayer(playerIndex)) { return; }
            if (IgnoreHumanInput()) { return; }

            gameController.CurrentGameStateInput.GamepadInfoButtonPressed();
        }

        public void GamepadCompareButtonPressed(int playerIndex)
        {
            if (!InputIsFromActivePlayer(playerIndex)) { return; }
            if (IgnoreHumanInput()) { return; }

            gameController.CurrentGameStateInput.GamepadCompareButtonPressed();
        }

        public void GamepadStartButtonPressed(int playerIndex)
        {
            // In a menu, Start confirms and Back cancels, just like the confirm and cancel
            // buttons.
            if (!InputIsFromActivePlayer(playerIndex)) { return; }
            if (IgnoreHumanInput()) { return; }

            if (UI.GameSceneMenuController.AMenuIsActive)
            {
                UI.GameSceneMenuController.Instance.GamepadConfirm();
                return;
            }

            gameController.CurrentGameStateInput.GamepadStartButtonPressed();
        }

        public void GamepadBackButtonPressed(int playerIndex)
        {
            if (!InputIsFromActivePlayer(playerIndex)) { return; }
            if (IgnoreHumanInput()) { return; }

            if (UI.GameSceneMenuController.AMenuIsActive)
            {
                UI.GameSceneMenuController.Instance.GamepadCancel();
                return;
            }

            gameController.CurrentGameStateInput.GamepadBackButtonPressed();
        }

        public void GamepadCycleNext(int playerIndex)
        {
            if (!InputIsFromActivePlayer(playerIndex)) { return; }
            if (IgnoreHumanInput()) { return; }

            gameController.CurrentGameStateInput.GamepadPrimaryCycleNext();
        }

        public void GamepadCyclePrev(int playerIndex)
        {
            if (!InputIsFromActivePlayer(playerIndex)) { return; }
            if (IgnoreHumanInput()) { return; }

            gameController.CurrentGameStateInput.GamepadPrimaryCyclePrev();
        }

        /// <summary>
        /// A menu receives both the direction and the raw axis; the game state receives them only
        /// when no menu is open.
        /// </summary>
        public void GamepadPrimaryNav(int playerIndex, Vector2 axisInput, NavDir navDir)
        {
            if (!InputIsFromActivePlayer(playerIndex)) { return; }
            if (IgnoreHumanInput()) { return; }


            if (UI.GameSceneMenuController.AMenuIsActive)
            {
                UI.GameSceneMenuController.Instance.Navigation(navDir, axisInput);
                return;
            }

            if (gameController == null || gameController.CurrentGameStateInput == null) { return; }

            gameController.CurrentGameStateInput.GamepadPrimaryNav(axisInput, navDir);
        }

        public void GamepadSecondaryNav(int playerIndex, Vector2 axisInput, NavDir navDir)
        {
            // No player filter, AI filter or camera-lock check applies here: any pad's secondary
            // navigation rotates the camera, and the game state also receives it.
            if (CameraSystem.SimpleCameraControls.CameraInput == null) { return; }

            CameraSystem.SimpleCameraControls.CameraInput.GamepadCameraRotate(axisInput);

            if (gameController == null || gameController.CurrentGameStateInput == null) { return; }
            gameController.CurrentGameStateInput.GamepadSecondaryNav(axisInput, navDir);
        }

        public void GamepadTertiaryNav(int playerIndex, Vector2 axisInput, NavDir navDir)
        {
            // Shaped like secondary navigation, but it moves the camera instead of rotating it.
            if (CameraSystem.SimpleCameraControls.CameraInput == null) { return; }

            CameraSystem.SimpleCameraControls.CameraInput.GamepadCameraMove(axisInput);

            if (gameController == null || gameController.CurrentGameStateInput == null) { return; }
            gameController.CurrentGameStateInput.GamepadTertiaryNav(axisInput, navDir);
        }
        
        public void GamepadPrimaryContextMenuPressed(int playerIndex)
        {
            if (!InputIsFromActivePlayer(playerIndex)) { return; }
            if (IgnoreHumanInput()) { return; }

            gameController.CurrentGameStateInput.GamepadPrimaryContextMenuPressed();
        }

        public void GamepadPrimaryContextMenuReleased(int playerIndex)
        {
            if (!InputIsFromActivePlayer(playerIndex)) { return; }
            if (IgnoreHumanInput()) { return; }

            gameController.CurrentGameStateInput.GamepadPrimaryContextMenuReleased();
        }
        
        public void GamepadSecondaryContextMenuPressed(int playerIndex)
        {
            if (!InputIsFromActivePlayer(playerIndex)) { return; }
            if (IgnoreHumanInput()) { return; }

            gameController.CurrentGameStateInput.GamepadSecondaryContextMenuPressed();
        }

        public void GamepadSecondaryContextMenuReleased(int playerIndex)
        {
            if (!InputIsFromActivePlayer(playerIndex)) { return; }
            if (IgnoreHumanInput()) { return; }

            gameController.CurrentGameStateInput.GamepadSecondaryContextMenuReleased();
        }

        public void GamepadZoomToggle(int playerIndex)
        {
            // The zoom toggle touches only the camera and does not filter by player index.
            if (CameraSystem.SimpleCameraControls.CameraInput == null) { return; }
            CameraSystem.SimpleCameraControls.CameraInput.GamepadZoomToggle();
        }
        #endregion

        #region Listener Cleanup
        /// <summary>
        /// Clearing the static events drops handlers added through them along with this object.
        /// Clearing the instance makes the guarded static members return early afterwards.
        /// </summary>
        void OnDestroy()
        {
            OnMouseEnteredNewSquare = null;
            OnMouseMoved = null;
            _instance = null;
        }
        #endregion
    }
}
