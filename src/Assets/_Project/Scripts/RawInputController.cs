/*
 * Polls Rewired every frame and republishes the results as C# events. Mouse and keyboard input are
 * read from the Rewired system player, and gamepad input from players 0 and 1, with that index
 * passed to each handler. Each frame runs the mouse, keyboard and gamepad checks in that order,
 * and every event is raised synchronously, so handlers in earlier groups run before later ones
 * within a frame. An event is raised only when it has at least one subscriber. The static Clear
 * drops every subscriber at once, so listeners must subscribe again afterwards.
 */
using System;
using Rewired;
using UnityEngine;
using ReusableScripts.MonoBehaviours;

namespace SolroRel.InputLayer.RawInput
{
    public class RawInputController : PersistentSingletonMonoBehaviour<RawInputController>
    {
        /// <summary>
        /// Window in seconds given to Rewired's double-press check: a second press within 0.22 s of
        /// the first counts as a double.
        /// </summary>
        private const float DOUBLE_CLICK_TIME = 0.22f;

        // Mouse
        public event MouseMoved OnMouseMoved;
        public event MouseScroll OnMouseScroll;

        /// <summary>
        /// For the primary button, Double, Pressed and Released are mutually exclusive within a
        /// frame. The frame that detects a double press raises Double instead of Pressed.
        /// </summary>
        public event MousePrimaryDouble OnMousePrimaryDouble;
        public event MousePrimaryPressed OnMousePrimaryPressed;
        public event MousePrimaryReleased OnMousePrimaryReleased;

        /// <summary>
        /// The secondary and tertiary buttons have no double event. A double press on them raises
        /// Pressed, so listeners still see one Pressed for every press.
        /// </summary>
        public event MouseSecondaryPressed OnMouseSecondaryPressed;
        public event MouseSecondaryReleased OnMouseSecondaryReleased;

        public event MouseTertiaryPressed OnMouseTertiaryPressed;
        public event MouseTertiaryReleased OnMouseTertiaryReleased;

        // Keyboard
        public event KeyboardCycleNext OnKeyboardCycleNext;
        public event KeyboardCyclePrev OnKeyboardCyclePrev;
        public event KeyboardEscape    OnKeyboardEscape;

        public event HighlightFloatingUIPressed  OnHighlightFloatingUIPressed;
        public event HighlightFloatingUIReleased OnHighlightFloatingUIReleased;

        public event OpenUnitActionWheelPressed  OnOpenUnitActionWheelPressed;
        public event OpenUnitActionWheelReleased OnOpenUnitActionWheelReleased;

        /// <summary>
        /// Camera move events carry the NavDir of the key, so one pair of events serves all four
        /// directions.
        /// </summary>
        public event OnCameraMoveKeyPressed OnCameraMoveKeyPressed;
        public event OnCameraMoveKeyReleased OnCameraMoveKeyReleased;

        // Gamepad
        public event GamepadConfirmPressed OnGamepadConfirmPressed;
        public event GamepadCancelPressed OnGamepadCancelPressed;
        public event GamepadComparePressed OnGamepadComparePressed;
        public event GamepadInfoPressed OnGamepadInfoPressed;
        public event GamepadStartPressed OnGamepadStartPressed;
        public event GamepadBackPressed OnGamepadBackPressed;

        public event GamepadCycleNext OnGamepadCycleNext;
        public event GamepadCyclePrev OnGamepadCyclePrev;

        /// <summary>
        /// Navigation events are raised every frame, even when the stick is centred.
        /// </summary>
        public event GamepadPrimaryNav OnGamepadPrimaryNav;
        public event GamepadSecondaryNav OnGamepadSecondaryNav;
        public event GamepadTertiaryNav OnGamepadTertiaryNav;

        public event PrimaryContextMenuPressed OnPrimaryContextMenuPressed;
        public event PrimaryContextMenuReleased OnPrimaryContextMenuReleased;

        public event SecondaryContextMenuPressed OnSecondaryContextMenuPressed;
        public event SecondaryContextMenuReleased OnSecondaryContextMenuReleased;

        // Rewired
        protected Player Player1
        {
            // Looked up by Rewired player id on each access rather than cached, and checked for
            // null before use.
            get { return ReInput.players.GetPlayer(0); }
        }

        protected Player Player2
        {
            get { return ReInput.players.GetPlayer(1); }
        }

        /// <summary>
        /// Source for all mouse and keyboard input, so those events carry no player index.
        /// </summary>
        protected Player SystemPlayer
        {
            get { return ReInput.players.SystemPlayer; }
        }

        /// <summary>
        /// Raised from the same per-player gamepad check and cleared by Clear like the other
        /// gamepad events.
        /// </summary>
        public event GamepadZoomToggle OnGamepadZoomToggle;

        /// <summary>
        /// Overrides the base hook with no extra setup.
        /// </summary>
        protected override void AdvancedAwake()
        {
        }

        private void Update()
        {
            // Get inputs in one of 3 groups
            GetMouseInput();
            GetKeyboardInput();
            GetGamepadInput();
        }

        private void GetMouseInput()
        {
            // Returns with no events raised when Rewired has no system player.
            if (SystemPlayer == null)
                return;

            // Mouse position can move simultaneously to other button presses
            if (SystemPlayer.GetAxis("Mouse Moved") != 0 && OnMouseMoved != null)
            {
                OnMouseMoved(Input.mousePosition);
            }

            // Here instead of singular input because it is a one axis input
            float scroll = SystemPlayer.GetAxis("Mouse Scroll");
            if (scroll != 0 && OnMouseScroll != null)
            {
                OnMouseScroll(scroll);
            }

            // Mouse One input
            if (SystemPlayer.GetButtonDoublePressDown("Mouse Primary", DOUBLE_CLICK_TIME))
            {
                if (OnMousePrimaryDouble != null)
                {
                    OnMousePrimaryDouble();
                }
            }
            else if (SystemPlayer.GetButtonDown("Mouse Primary"))
            {
                if (OnMousePrimaryPressed != null)
                {
                    OnMousePrimaryPressed();
                }
            }
            else if (SystemPlayer.GetButtonUp("Mouse Primary"))
            {
                if (OnMousePrimaryReleased != null)
                {
                    OnMousePrimaryReleased();
                }
            }

            // Mouse Two input
            if (SystemPlayer.GetButtonDoublePressDown("Mouse Secondary", DOUBLE_CLICK_TIME))
            {
                if (OnMouseSecondaryPressed != null)
                {
                    OnMouseSecondaryPressed();
                }
            }
            else if (SystemPlayer.GetButtonDown("Mouse Secondary"))
            {
                if (OnMouseSecondaryPressed != null)
                {
                    OnMouseSecondaryPressed();
                }
            }
            else if (SystemPlayer.GetButtonUp("Mouse Secondary"))
            {
                if (OnMouseSecondaryReleased != null)
                {
                    OnMouseSecondaryReleased();
                }
            }

            // Mouse Three input
            if (SystemPlayer.GetButtonDoublePressDown("Mouse Tertiary", DOUBLE_CLICK_TIME))
            {
                if (OnMouseTertiaryPressed != null)
                {
                    OnMouseTertiaryPressed();
                }
            }
            else if (SystemPlayer.GetButtonDown("Mouse Tertiary"))
            {
                if (OnMouseTertiaryPressed != null)
                {
                    OnMouseTertiaryPressed();
                }
            }
            else if (SystemPlayer.GetButtonUp("Mouse Tertiary"))
            {
                if (OnMouseTertiaryReleased != null)
                {
                    OnMouseTertiaryReleased();
                }
            }
        }

        private void GetKeyboardInput()
        {
            if (SystemPlayer == null)
                return;

            // Cycle and Escape fire on key down only; there are no matching release events.
            if (SystemPlayer.GetButtonDown("Cycle Next") && OnKeyboardCycleNext != null)
            {
                OnKeyboardCycleNext();
            }

            if (SystemPlayer.GetButtonDown("Cycle Prev") && OnKeyboardCyclePrev != null)
            {
                OnKeyboardCyclePrev();
            }

            if (SystemPlayer.GetButtonDown("Escape") && OnKeyboardEscape != null)
            {
                OnKeyboardEscape();
            }
            
            // Buttons
            if (SystemPlayer.GetButtonDown("Highlight Floating UI"))
            {
                if (OnHighlightFloatingUIPressed != null)
                {
                    OnHighlightFloatingUIPressed();
                }
            }
            else if (SystemPlayer.GetButtonUp("Highlight Floating UI"))
            {
                if (OnHighlightFloatingUIReleased != null)
                {
                    OnHighlightFloatingUIReleased();
                }
            }

            // Buttons
            if (SystemPlayer.GetButtonDown("Open Unit Action Wheel"))
            {
                if (OnOpenUnitActionWheelPressed != null)
                {
                    OnOpenUnitActionWheelPressed();
                }
            }
            else if (SystemPlayer.GetButtonUp("Open Unit Action Wheel"))
            {
                if (OnOpenUnitActionWheelReleased != null)
                {
                    OnOpenUnitActionWheelReleased();
                }
            }

            // Camera Move
            if (SystemPlayer.GetButtonDown("Move Camera Forward"))
            {
                if (OnCameraMoveKeyPressed != null)
                {
                    OnCameraMoveKeyPressed(NavDir.North);
                }
            }
            else if (SystemPlayer.GetButtonUp("Move Camera Forward"))
            {
                if (OnCameraMoveKeyReleased != null)
                {
                    OnCameraMoveKeyReleased(NavDir.North);
                }
            }

            if (SystemPlayer.GetButtonDown("Move Camera Backward"))
            {
                if (OnCameraMoveKeyPressed != null)
                {
                    OnCameraMoveKeyPressed(NavDir.South);
                }
            }
            else if (SystemPlayer.GetButtonUp("Move Camera Backward"))
            {
                if (OnCameraMoveKeyReleased != null)
                {
                    OnCameraMoveKeyReleased(NavDir.South);
                }
            }

            if (SystemPlayer.GetButtonDown("Move Camera Left"))
            {
                if (OnCameraMoveKeyPressed != null)
                {
                    OnCameraMoveKeyPressed(NavDir.West);
                }
            }
            else if (SystemPlayer.GetButtonUp("Move Camera Left"))
            {
                if (OnCameraMoveKeyReleased != null)
                {
                    OnCameraMoveKeyReleased(NavDir.West);
                }
            }

            if (SystemPlayer.GetButtonDown("Move Camera Right"))
            {
                if (OnCameraMoveKeyPressed != null)
                {
                    OnCameraMoveKeyPressed(NavDir.East);
                }
            }
            else if (SystemPlayer.GetButtonUp("Move Camera Right"))
            {
                if (OnCameraMoveKeyReleased != null)
                {
                    OnCameraMoveKeyReleased(NavDir.East);
                }
            }
        }

        private void GetGamepadInput()
        {
            // Both players are polled every frame, so events from player 0 and player 1 can arrive
            // in the same frame, in that order.
            if (Player1 != null)
            {
                CheckGamepadInputFromPlayer(Player1, 0);
            }

            if (Player2 != null)
            {
                CheckGamepadInputFromPlayer(Player2, 1);
            }
        }

        /// <summary>
        /// playerIndex is given by the caller to match the Rewired player id, and it is forwarded
        /// unchanged to every event raised here.
        /// </summary>
        private void CheckGamepadInputFromPlayer(Player player, int playerIndex)
        {
            // Buttons
            if (player.GetButtonDown("Confirm"))
            {
                if (OnGamepadConfirmPressed != null)
                {
                    OnGamepadConfirmPressed(playerIndex);
                }
            }

            if (player.GetButtonDown("Cancel"))
            {
                if (OnGamepadCancelPressed != null)
                {
                    OnGamepadCancelPressed(playerIndex);
                }
            }

            if (player.GetButtonDown("Compare"))
            {
                if (OnGamepadComparePressed != null)
                {
                    OnGamepadComparePressed(playerIndex);
                }
            }

            if (player.GetButtonDown("Info"))
            {
                if (OnGamepadInfoPressed != null)
                {
                    OnGamepadInfoPressed(playerIndex);
                }
            }

            if (player.GetButtonDown("Start"))
            {
                if (OnGamepadStartPressed != null)
                {
                    OnGamepadStartPressed(playerIndex);
                }
            }

            if (player.GetButtonDown("Back"))
            {
                if (OnGamepadBackPressed != null)
                {
                    OnGamepadBackPressed(playerIndex);
                }
            }

            if (player.GetButtonDown("Cycle Next"))
            {
                if (OnGamepadCycleNext != null)
                {
                    OnGamepadCycleNext(playerIndex);
                }
            }

            if (player.GetButtonDown("Cycle Prev"))
            {
                if (OnGamepadCyclePrev != null)
                {
                    OnGamepadCyclePrev(playerIndex);
                }
            }

            // Analog
            Vector2 primaryNav = new Vector2(player.GetAxis("Primary Nav X"), player.GetAxis("Primary Nav Y"));
            if (OnGamepadPrimaryNav != null)
                OnGamepadPrimaryNav.Invoke(playerIndex, primaryNav);

            Vector2 secondaryNav = new Vector2(player.GetAxis("Secondary Nav X"), player.GetAxis("Secondary Nav Y"));
            if (OnGamepadSecondaryNav != null)
                OnGamepadSecondaryNav.Invoke(playerIndex, secondaryNav);

            Vector2 tertiaryNav = new Vector2(player.GetAxis("Tertiary Nav X"), player.GetAxis("Tertiary Nav Y"));
            if (OnGamepadTertiaryNav != null)
                OnGamepadTertiaryNav.Invoke(playerIndex, tertiaryNav);

            // Buttons
            if (player.GetButtonDown("Primary Context Menu"))
            {
                if (OnPrimaryContextMenuPressed != null)
                {
                    OnPrimaryContextMenuPressed(playerIndex);
                }
            }
            else if (player.GetButtonUp("Primary Context Menu"))
            {
                if (OnPrimaryContextMenuReleased != null)
                {
                    OnPrimaryContextMenuReleased(playerIndex);
                }
            }

            if (player.GetButtonDown("Secondary Context Menu"))
            {
                if (OnSecondaryContextMenuPressed != null)
                {
                    OnSecondaryContextMenuPressed(playerIndex);
                }
            }
            else if (player.GetButtonUp("Secondary Context Menu"))
            {
                if (OnSecondaryContextMenuReleased != null)
                {
                    OnSecondaryContextMenuReleased(playerIndex);
                }
            }

            if (player.GetButtonDown("Zoom Toggle"))
            {
                if (OnGamepadZoomToggle != null)
                {
                    OnGamepadZoomToggle(playerIndex);
                }
            }
        }

        /// <summary>
        /// Does nothing when no instance exists. Otherwise it sets every event to null, removing
        /// all subscribers from every object, not only the caller's. Assigning null works only
        /// because this code is inside the declaring class.
        /// </summary>
        public static void Clear()
        {
            if (PersistentSingletonMonoBehaviour<RawInputController>.InstanceIsNull)
                return;

            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnMouseMoved                  = null;
            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnMouseScroll                 = null;

            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnMousePrimaryDouble          = null;
            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnMousePrimaryPressed         = null;
            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnMousePrimaryReleased        = null;

            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnMouseSecondaryPressed       = null;
            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnMouseSecondaryReleased      = null;

            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnMouseTertiaryPressed        = null;
            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnMouseTertiaryReleased       = null;

            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnKeyboardCycleNext           = null;
            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnKeyboardCyclePrev           = null;
            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnKeyboardEscape              = null;
            
            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnHighlightFloatingUIPressed  = null;
            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnHighlightFloatingUIReleased = null;

            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnOpenUnitActionWheelPressed  = null;
            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnOpenUnitActionWheelReleased = null;

            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnCameraMoveKeyPressed        = null;
            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnCameraMoveKeyReleased       = null;

            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnGamepadConfirmPressed                   = null;
            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnGamepadCancelPressed                    = null;
            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnGamepadComparePressed                   = null;
            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnGamepadInfoPressed                      = null;
            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnGamepadStartPressed                     = null;
            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnGamepadBackPressed                      = null;
            
            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnGamepadCycleNext                        = null;
            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnGamepadCyclePrev                        = null;

            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnGamepadPrimaryNav                       = null;
            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnGamepadSecondaryNav                     = null;
            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnGamepadTertiaryNav                      = null;

            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnPrimaryContextMenuPressed               = null;
            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnPrimaryContextMenuReleased              = null;
            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnSecondaryContextMenuPressed             = null;
            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnSecondaryContextMenuReleased            = null;

            // The zoom toggle is cleared last, so after Clear no event on the instance keeps a
            // handler.
            PersistentSingletonMonoBehaviour<RawInputController>.Instance.OnGamepadZoomToggle                       = null;
        }
    }
}
