/*
 * A game scene menu reports its ID and how it sits over the game: whether it blocks the
 * background, forces a decision, absorbs input, allows mouse indicator updates or locks the
 * camera. It takes show, hide and close calls, plus mouse, keyboard and gamepad input.
 */
using SolroRel.CameraSystem;
using SolroRel.GridSystem;
using UnityEngine;

namespace SolroRel.UI.Menus
{
    public enum WheelItemType : int
    {
        Normal = 0,
        Subcategory = 1
    }

    public interface IMenuScript
    {
        //Variables
        GameSceneMenuID MenuID { get; }
        bool BlocksBackground { get; }
        bool ForcedDecision { get; }
        bool AbsorbsInput { get; }
        bool AllowsMouseIndicatorUpdate { get; }
        bool LockCameraControls { get; }

        //Opening and Closing
        void Show();
        void Hide();
        void SetToNonInteractable();
        void CloseAndDestroy();

        //Input Methods
        void MouseMoved(Vector3 mousePos); //Used for custom cursor
        void UpdateMouseOverSquare(ISquareScript squareScript); //Used for custom cursor

        void MousePrimaryPressed();
        void MousePrimaryReleased();

        void MouseSecondaryPressed();
        /// <summary>
        /// Only the secondary release carries a hold time; the primary release does not.
        /// </summary>
        void MouseSecondaryReleased(float holdTime);

        void KeyboardEscape();

        //GamepadPress
        void GamepadConfirm();
        void GamepadCancel();
        void Navigation(NavDir navDir, Vector2 axisInput);
    }
}
