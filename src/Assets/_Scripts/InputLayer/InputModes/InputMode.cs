/*
 * Base of the input modes, a plain class rather than a component, so Unity never calls its Start,
 * Update or End and its owner must. Start subscribes each handler to the matching event of the raw
 * input controller, and End removes the same set, so a mode hears input only between the two
 * calls. Each default handler just reports which device family was used: mouse and keyboard
 * handlers call OnAnyMouseInput, gamepad handlers call OnAnyGamepadInput, the navigation ones only
 * for a non-zero axis. A subclass overriding a handler skips that report unless it calls the base
 * method. Start and End must be paired: calling Start twice adds every handler twice, and C# then
 * invokes it twice per event.
 */
using UnityEngine;

using SolroRel.InputLayer.RawInput;

namespace SolroRel.InputLayer
{
    /// <summary>
    /// The base of the input modes. While it runs, it hears the raw input controller's events. Mouse and keyboard
    /// input that a mode does not handle calls <see cref="OnAnyMouseInput"/>, gamepad input (a stick off centre)
    /// calls <see cref="OnAnyGamepadInput"/>, so that a mode can hand over to the other.
    /// </summary>
    public abstract class InputMode : IReceiveRawInput
    {
        /// <summary>
        /// Fixed at construction and exposed read-only through ID.
        /// </summary>
        private InputModeID _id;
        /// <summary>
        /// May be null; Start and End then subscribe to nothing.
        /// </summary>
        protected RawInputController rawInput;

        protected InputMode(InputModeID id, RawInputController rawInput)
        {
            _id = id;
            this.rawInput = rawInput;
        }

        public InputModeID ID { get { return _id; } }

        /// <summary>
        /// Lets callers write if (mode) as a null check; the != inside compares references, so it
        /// does not call this operator again.
        /// </summary>
        public static implicit operator bool(InputMode inputMode)
        {
            return inputMode != null;
        }

        public virtual void Start()
        {
            // Without a controller the mode stays deaf to input rather than throwing.
            if (!rawInput)
                return;

            // This list and the one in End must name the same event and handler pairs; a pair
            // added here but missing from End keeps the mode hearing input after it ends.
            rawInput.OnMouseMoved += MouseMoved;
            rawInput.OnMouseScroll += MouseScroll;
            rawInput.OnMousePrimaryDouble += MousePrimaryDouble;
            rawInput.OnMousePrimaryPressed += MousePrimaryPressed;
            rawInput.OnMousePrimaryReleased += MousePrimaryReleased;
            rawInput.OnMouseSecondaryPressed += MouseSecondaryPressed;
            rawInput.OnMouseSecondaryReleased += MouseSecondaryReleased;
            rawInput.OnMouseTertiaryPressed += MouseTertiaryPressed;
            rawInput.OnMouseTertiaryReleased += MouseTertiaryReleased;
            // The keyboard cycle events are routed to the handlers named KeyboardPrimaryCycle.
            rawInput.OnKeyboardCycleNext += KeyboardPrimaryCycleNext;
            rawInput.OnKeyboardCyclePrev += KeyboardPrimaryCyclePrev;
            rawInput.OnKeyboardEscape += KeyboardEscape;
            rawInput.OnHighlightFloatingUIPressed += KeyboardHighlightFloatingUIPressed;
            rawInput.OnHighlightFloatingUIReleased += KeyboardHighlightFloatingUIReleased;
            rawInput.OnOpenUnitActionWheelPressed += KeyboardOpenUnitActionWheelPressed;
            rawInput.OnOpenUnitActionWheelReleased += KeyboardOpenUnitActionWheelReleased;
            rawInput.OnCameraMoveKeyPressed += KeyboardCameraMovePressed;
            rawInput.OnCameraMoveKeyReleased += KeyboardCameraMoveReleased;
            // Gamepad events pass the index of the player whose pad sent them.
            rawInput.OnGamepadConfirmPressed += GamepadConfirmButtonPressed;
            rawInput.OnGamepadCancelPressed += GamepadCancelButtonPressed;
            rawInput.OnGamepadComparePressed += GamepadCompareButtonPressed;
            rawInput.OnGamepadInfoPressed += GamepadInfoButtonPressed;
            rawInput.OnGamepadStartPressed += GamepadStartButtonPressed;
            rawInput.OnGamepadBackPressed += GamepadBackButtonPressed;
            rawInput.OnGamepadCycleNext += GamepadCycleNext;
            rawInput.OnGamepadCyclePrev += GamepadCyclePrev;
            rawInput.OnGamepadPrimaryNav += GamepadPrimaryNav;
            rawInput.OnGamepadSecondaryNav += GamepadSecondaryNav;
            rawInput.OnGamepadTertiaryNav += GamepadTertiaryNav;
            // The context menu events carry a player index and are handled as gamepad input.
            rawInput.OnPrimaryContextMenuPressed += GamepadPrimaryContextMenuPressed;
            rawInput.OnPrimaryContextMenuReleased += GamepadPrimaryContextMenuReleased;
            rawInput.OnSecondaryContextMenuPressed += GamepadSecondaryContextMenuPressed;
            rawInput.OnSecondaryContextMenuReleased += GamepadSecondaryContextMenuReleased;
            rawInput.OnGamepadZoomToggle += GamepadZoomToggle;
        }

        public virtual void End()
        {
            // Unsubscribes from whatever controller the field holds now, so assigning a different
            // one between Start and End would leave the first controller still calling this mode.
            if (!rawInput)
                return;

            // Removing a handler that was never added does nothing in C#, so End without a prior
            // Start is harmless.
            rawInput.OnMouseMoved -= MouseMoved;
            rawInput.OnMouseScroll -= MouseScroll;
            rawInput.OnMousePrimaryDouble -= MousePrimaryDouble;
            rawInput.OnMousePrimaryPressed -= MousePrimaryPressed;
            rawInput.OnMousePrimaryReleased -= MousePrimaryReleased;
            rawInput.OnMouseSecondaryPressed -= MouseSecondaryPressed;
            rawInput.OnMouseSecondaryReleased -= MouseSecondaryReleased;
            rawInput.OnMouseTertiaryPressed -= MouseTertiaryPressed;
            rawInput.OnMouseTertiaryReleased -= MouseTertiaryReleased;
            rawInput.OnKeyboardCycleNext -= KeyboardPrimaryCycleNext;
            rawInput.OnKeyboardCyclePrev -= KeyboardPrimaryCyclePrev;
            rawInput.OnKeyboardEscape -= KeyboardEscape;
            rawInput.OnHighlightFloatingUIPressed -= KeyboardHighlightFloatingUIPressed;
            rawInput.OnHighlightFloatingUIReleased -= KeyboardHighlightFloatingUIReleased;
            rawInput.OnOpenUnitActionWheelPressed -= KeyboardOpenUnitActionWheelPressed;
            rawInput.OnOpenUnitActionWheelReleased -= KeyboardOpenUnitActionWheelReleased;
            rawInput.OnCameraMoveKeyPressed -= KeyboardCameraMovePressed;
            rawInput.OnCameraMoveKeyReleased -= KeyboardCameraMoveReleased;
            rawInput.OnGamepadConfirmPressed -= GamepadConfirmButtonPressed;
            rawInput.OnGamepadCancelPressed -= GamepadCancelButtonPressed;
            rawInput.OnGamepadComparePressed -= GamepadCompareButtonPressed;
            rawInput.OnGamepadInfoPressed -= GamepadInfoButtonPressed;
            rawInput.OnGamepadStartPressed -= GamepadStartButtonPressed;
            rawInput.OnGamepadBackPressed -= GamepadBackButtonPressed;
            rawInput.OnGamepadCycleNext -= GamepadCycleNext;
            rawInput.OnGamepadCyclePrev -= GamepadCyclePrev;
            rawInput.OnGamepadPrimaryNav -= GamepadPrimaryNav;
            rawInput.OnGamepadSecondaryNav -= GamepadSecondaryNav;
            rawInput.OnGamepadTertiaryNav -= GamepadTertiaryNav;
            rawInput.OnPrimaryContextMenuPressed -= GamepadPrimaryContextMenuPressed;
            rawInput.OnPrimaryContextMenuReleased -= GamepadPrimaryContextMenuReleased;
            rawInput.OnSecondaryContextMenuPressed -= GamepadSecondaryContextMenuPressed;
            rawInput.OnSecondaryContextMenuReleased -= GamepadSecondaryContextMenuReleased;
            rawInput.OnGamepadZoomToggle -= GamepadZoomToggle;
        }

        /// <summary>
        /// Per-frame hook for subclasses, called by the mode's owner; empty by default.
        /// </summary>
        public virtual void Update() { }

        /// <summary>
        /// Hooks for a mode to react to the player switching devices, for example by handing over
        /// to a mode for the other device.
        /// </summary>
        protected virtual void OnAnyMouseInput() { }
        protected virtual void OnAnyGamepadInput() { }

        #region Mouse and keyboard
        public virtual void MouseMoved(Vector3 mousePosition) { OnAnyMouseInput(); }
        public virtual void MousePrimaryPressed() { OnAnyMouseInput(); }
        public virtual void MousePrimaryReleased() { OnAnyMouseInput(); }
        public virtual void MousePrimaryDouble() { OnAnyMouseInput(); }
        public virtual void MouseSecondaryPressed() { OnAnyMouseInput(); }
        public virtual void MouseSecondaryReleased() { OnAnyMouseInput(); }
        public virtual void MouseSecondaryDouble() { OnAnyMouseInput(); }
        public virtual void MouseTertiaryPressed() { OnAnyMouseInput(); }
        public virtual void MouseTertiaryReleased() { OnAnyMouseInput(); }
        public virtual void MouseTertiaryDouble() { OnAnyMouseInput(); }
        public virtual void MouseScroll(float mouseWheelAxis) { OnAnyMouseInput(); }

        /// <summary>
        /// Keyboard input counts as the mouse-and-keyboard family, so it also calls
        /// OnAnyMouseInput.
        /// </summary>
        public virtual void KeyboardPrimaryCycleNext() { OnAnyMouseInput(); }
        public virtual void KeyboardPrimaryCyclePrev() { OnAnyMouseInput(); }
        public virtual void KeyboardEscape() { OnAnyMouseInput(); }
        public virtual void KeyboardHighlightFloatingUIPressed() { OnAnyMouseInput(); }
        public virtual void KeyboardHighlightFloatingUIReleased() { OnAnyMouseInput(); }
        public virtual void KeyboardOpenUnitActionWheelPressed() { OnAnyMouseInput(); }
        public virtual void KeyboardOpenUnitActionWheelReleased() { OnAnyMouseInput(); }
        public virtual void KeyboardCameraMovePressed(NavDir navDir) { OnAnyMouseInput(); }
        public virtual void KeyboardCameraMoveReleased(NavDir navDir) { OnAnyMouseInput(); }
        #endregion

        #region Gamepad
        /// <summary>
        /// The default gamepad handlers ignore playerIndex; any pad counts as gamepad input.
        /// </summary>
        public virtual void GamepadConfirmButtonPressed(int playerIndex) { OnAnyGamepadInput(); }
        public virtual void GamepadCancelButtonPressed(int playerIndex) { OnAnyGamepadInput(); }
        public virtual void GamepadInfoButtonPressed(int playerIndex) { OnAnyGamepadInput(); }
        public virtual void GamepadCompareButtonPressed(int playerIndex) { OnAnyGamepadInput(); }
        public virtual void GamepadStartButtonPressed(int playerIndex) { OnAnyGamepadInput(); }
        public virtual void GamepadBackButtonPressed(int playerIndex) { OnAnyGamepadInput(); }
        public virtual void GamepadCycleNext(int playerIndex) { OnAnyGamepadInput(); }
        public virtual void GamepadCyclePrev(int playerIndex) { OnAnyGamepadInput(); }
        /// <summary>
        /// A centred stick also raises these events, so only a non-zero axis counts: (0.3, 0)
        /// reports gamepad input, (0, 0) does not. Unity compares Vector2 values approximately, so
        /// a tiny residue near zero also counts as centred.
        /// </summary>
        public virtual void GamepadPrimaryNav(int playerIndex, Vector2 axisInput) { if (axisInput != Vector2.zero) OnAnyGamepadInput(); }
        public virtual void GamepadSecondaryNav(int playerIndex, Vector2 axisInput) { if (axisInput != Vector2.zero) OnAnyGamepadInput(); }
        public virtual void GamepadTertiaryNav(int playerIndex, Vector2 axisInput) { if (axisInput != Vector2.zero) OnAnyGamepadInput(); }
        public virtual void GamepadPrimaryContextMenuPressed(int playerIndex) { OnAnyGamepadInput(); }
        public virtual void GamepadPrimaryContextMenuReleased(int playerIndex) { OnAnyGamepadInput(); }
        public virtual void GamepadSecondaryContextMenuPressed(int playerIndex) { OnAnyGamepadInput(); }
        public virtual void GamepadSecondaryContextMenuReleased(int playerIndex) { OnAnyGamepadInput(); }
        public virtual void GamepadZoomToggle(int playerIndex) { OnAnyGamepadInput(); }
        #endregion
    }
}
