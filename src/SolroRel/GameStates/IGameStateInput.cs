/*
 * Receives input already refined into game terms, for the current game state. Unlike
 * IReceiveRefinedInput, it takes no player index, no scroll and no mouse position. Instead, the
 * hovered square and its grid point arrive through MouseOverSquareChanged. Button releases carry
 * how long the button was held, and gamepad navigation carries both the stick vector and its
 * NavDir.
 */
using SolroRel.Abilities;
using SolroRel.Combat;
using SolroRel.GridSystem;
using UnityEngine;

namespace SolroRel.GameStates
{
    public interface IGameStateInput
    {
        void MouseOverSquareChanged(ISquareScript squareScript, GridPoint mousePoint);
        void MouseMoved();
        void MousePrimaryPressed();
        void MousePrimaryReleased(float holdTime);
        void MousePrimaryDouble();
        void MouseSecondaryPressed();
        void MouseSecondaryReleased(float holdTime);
        void MouseSecondaryDouble();
        void MouseTertiaryPressed();
        void MouseTertiaryReleased(float holdTime);
        void MouseTertiaryDouble();

        void KeyboardPrimaryCycleNext();
        void KeyboardPrimaryCyclePrev();
        void KeyboardEscape();
        void KeyboardHighlightFloatingUIPressed();
        void KeyboardHighlightFloatingUIReleased();
        void KeyboardOpenUnitActionWheelPressed();
        void KeyboardOpenUnitActionWheelReleased();

        void GamepadConfirmButtonPressed();
        void GamepadCancelButtonPressed();
        void GamepadInfoButtonPressed();
        void GamepadCompareButtonPressed();
        void GamepadStartButtonPressed();
        void GamepadBackButtonPressed();

        void GamepadPrimaryCycleNext();
        void GamepadPrimaryCyclePrev();
        void GamepadSecondaryCycleNext();
        void GamepadSecondaryCyclePrev();

        void GamepadPrimaryNav(Vector2 axisInput, NavDir navDir);
        void GamepadSecondaryNav(Vector2 axisInput, NavDir navDir);
        void GamepadTertiaryNav(Vector2 axisInput, NavDir navDir);

        void GamepadPrimaryContextMenuPressed();
        void GamepadPrimaryContextMenuReleased();
        void GamepadSecondaryContextMenuPressed();
        void GamepadSecondaryContextMenuReleased();
    }
}
