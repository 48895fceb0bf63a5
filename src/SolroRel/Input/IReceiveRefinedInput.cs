/*
 * Receives input after the input layer has refined it. Compared with IReceiveRawInput, there are
 * no keyboard camera move calls, and Start and Back buttons are added. Every gamepad call still
 * carries a playerIndex, which the matching IGameStateInput calls don't take.
 */
using UnityEngine;

namespace SolroRel.InputLayer
{
    //Interface for classes containing methods responding to input calls from the InputLayerManager.
    public interface IReceiveRefinedInput
    {
        //Mouse Input
        void MouseMoved(Vector3 mousePos);
        void MousePrimaryPressed();
        /// <summary>
        /// Each mouse release here comes with holdTime, which the raw release calls lack.
        /// </summary>
        void MousePrimaryReleased(float holdTime);
        void MousePrimaryDouble();
        void MouseSecondaryPressed();
        void MouseSecondaryReleased(float holdTime);
        void MouseSecondaryDouble();
        void MouseTertiaryPressed();
        void MouseTertiaryReleased(float holdTime);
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

        //Gamepad Input
        void GamepadConfirmButtonPressed(int playerIndex);
        void GamepadCancelButtonPressed(int playerIndex);
        void GamepadInfoButtonPressed(int playerIndex);
        void GamepadCompareButtonPressed(int playerIndex);
        /// <summary>
        /// Start and Back exist only at this refined level, not in the raw interface.
        /// </summary>
        void GamepadStartButtonPressed(int playerIndex);
        void GamepadBackButtonPressed(int playerIndex);

        void GamepadCycleNext(int playerIndex);
        void GamepadCyclePrev(int playerIndex);

        /// <summary>
        /// Each nav call carries both the stick vector and a NavDir, where the raw version has only
        /// the vector.
        /// </summary>
        void GamepadPrimaryNav(int playerIndex, Vector2 axisInput, NavDir navDir);
        void GamepadSecondaryNav(int playerIndex, Vector2 axisInput, NavDir navDir);
        void GamepadTertiaryNav(int playerIndex, Vector2 axisInput, NavDir navDir);

        void GamepadPrimaryContextMenuPressed(int playerIndex);
        void GamepadPrimaryContextMenuReleased(int playerIndex);
        void GamepadSecondaryContextMenuPressed(int playerIndex);
        void GamepadSecondaryContextMenuReleased(int playerIndex);
        void GamepadZoomToggle(int playerIndex);
    }
}
