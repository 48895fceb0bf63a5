/*
 * Receiving end of the raw input layer, plus the categories and modes input works in. These calls
 * stay close to the device: mouse releases carry no hold time, MouseMoved takes a Vector3
 * position, and gamepad navigation passes only the stick vector, with no NavDir. There are no
 * gamepad Start or Back calls. Each gamepad call carries a playerIndex, so several pads can be
 * told apart.
 */
using UnityEngine;

namespace SolroRel.InputLayer
{
    /// <summary>
    /// Gameplay and Menu divide input by what it is aimed at.
    /// </summary>
    public enum InputCategoryID : int
    {
        Gameplay = 0,
        Menu = 1,
    }

    public enum InputModeID : int
    {
        MouseAndKeyboard = 0,
        Gamepad = 1,
        ArcadeCabinet = 2
    }
    
    public interface IReceiveRawInput
    {
        //Mouse Input
        void MouseMoved(Vector3 mousePosition);
        void MousePrimaryPressed();
        void MousePrimaryReleased();
        void MousePrimaryDouble();
        void MouseSecondaryPressed();
        void MouseSecondaryReleased();
        void MouseSecondaryDouble();
        void MouseTertiaryPressed();
        void MouseTertiaryReleased();
        void MouseTertiaryDouble();
        void MouseScroll(float mouseWheelAxis);
        
        //Keyboard Input
        void KeyboardPrimaryCycleNext();
        void KeyboardPrimaryCyclePrev();
        void KeyboardEscape();
        void KeyboardHighlightFloatingUIPressed();
        void KeyboardHighlightFloatingUIReleased();
        void KeyboardOpenUnitActionWheelPressed();
        void KeyboardOpenUnitActionWheelReleased();
        /// <summary>
        /// Keyboard camera movement arrives as held-key pairs, and each press and release names its
        /// NavDir.
        /// </summary>
        void KeyboardCameraMovePressed(NavDir navDir);
        void KeyboardCameraMoveReleased(NavDir navDir);

        //Gamepad Input
        void GamepadConfirmButtonPressed(int playerIndex);
        void GamepadCancelButtonPressed(int playerIndex);
        void GamepadInfoButtonPressed(int playerIndex);
        void GamepadCompareButtonPressed(int playerIndex);

        void GamepadCycleNext(int playerIndex);
        void GamepadCyclePrev(int playerIndex);

        void GamepadPrimaryNav(int playerIndex, Vector2 axisInput);
        void GamepadSecondaryNav(int playerIndex, Vector2 axisInput);
        void GamepadTertiaryNav(int playerIndex, Vector2 axisInput);

        void GamepadPrimaryContextMenuPressed(int playerIndex);
        void GamepadPrimaryContextMenuReleased(int playerIndex);
        void GamepadSecondaryContextMenuPressed(int playerIndex);
        void GamepadSecondaryContextMenuReleased(int playerIndex);
        void GamepadZoomToggle(int playerIndex);
    }
}
