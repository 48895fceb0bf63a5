/*
 * Passes raw gamepad events for the gamepad input mode to the InputController with the player
 * index unchanged, and asks for mouse mode when mouse input arrives. GetNavDirFromAxis reduces
 * each of the three nav sticks to one of eight compass directions or Center, and the raw vector is
 * sent along with that direction. Button presses and releases, including both context menu
 * buttons, are forwarded one-to-one with no local state.
 */
using SolroRel.InputLayer;
using SolroRel.InputLayer.RawInput;
using UnityEngine;

namespace SolroRel.InputLayer
{
    public class GamepadMode : InputMode
    {
        protected InputController inputController;

        public GamepadMode(InputController inputController, RawInputController rawInput) : base(InputModeID.Gamepad, rawInput)
        {
            this.inputController = inputController;
        }

        #region Private Functions
        /// <summary>
        /// Uses the same angle mapping as the arcade mode with a larger dead zone. The angle is
        /// measured counterclockwise from east, so (1, 1) gives 45 degrees and NorthEast.
        /// </summary>
        private NavDir GetNavDirFromAxis(Vector2 axis)
        {
            NavDir dir = NavDir.None;

            //tilt threshold to reduce axis tilt detection
            if (axis.x < 0.3f && axis.x > -0.3f && axis.y < 0.3f && axis.y > -0.3f)
            {
                // Each component must lie strictly inside ±0.3 for Center, which makes a square
                // dead zone: (0.25, 0.25) is Center even though its length is about 0.35.
                return NavDir.Center;
            }

            //calculate angle relative to North
            float deg = Mathf.Atan2(axis.x, axis.y) * Mathf.Rad2Deg;

            //Flip axis to reverse
            deg *= -1;

            //rotate by 90 degrees (North relative to horizontal)
            deg += 90;

            //ensure degree value is within 0-360
            while (deg < 0) { deg += 360; }
            // Atan2 yields -180 to 180, so deg starts in -90 to 270 and a single wrap is enough.
            // For (-1, 0), Atan2 gives -90, the flip gives 90, and the shift gives 180, which is
            // West.
            while (deg > 360) { deg -= 360; }

            //convert to 45 degree angle for navigation
            if (deg > 337.5 || deg <= 22.5f)
            {
                // East covers both ends of the range, around 0 and 360.
                dir = NavDir.East;
            }

            // The checks are separate ifs, but the ranges do not overlap, so at most one of them
            // assigns dir.
            if (deg > 22.5f && deg <= 67.5f)
            {
                dir = NavDir.NorthEast;
            }

            if (deg > 67.5f && deg <= 112.5f)
            {
                dir = NavDir.North;
            }

            if (deg > 112.5f && deg <= 157.5f)
            {
                dir = NavDir.NorthWest;
            }

            if (deg > 157.5f && deg <= 202.5f)
            {
                dir = NavDir.West;
            }

            if (deg > 202.5f && deg <= 247.5f)
            {
                dir = NavDir.SouthWest;
            }

            if (deg > 247.5f && deg <= 292.5f)
            {
                dir = NavDir.South;
            }

            if (deg > 292.5f && deg <= 337.5f)
            {
                dir = NavDir.SouthEast;
            }

            return dir;
        }

        private Vector2 RotateVectorByDegrees(Vector2 vector, float degrees)
        {
            // Rotates counterclockwise about z, and the result's z is dropped when it converts
            // back to Vector2, so (0, 1) rotated by 90 gives (-1, 0).
            return Quaternion.Euler (0, 0, degrees) * vector;
        }
        #endregion

        #region Input Functions
        //Mouse
        protected override void OnAnyMouseInput()
        {
            // Any mouse input asks the controller to switch modes; the controller decides whether
            // the switch happens.
            inputController.AttemptToSwitchToMouseMode();
        }
		#endregion

        #region GamePad Functions
        public override void GamepadConfirmButtonPressed(int playerIndex)
        {
            inputController.GamepadConfirmButtonPressed(playerIndex);
        }

        public override void GamepadCancelButtonPressed(int playerIndex)
        {
            inputController.GamepadCancelButtonPressed(playerIndex);
        }

        public override void GamepadInfoButtonPressed(int playerIndex)
        {
            inputController.GamepadInfoButtonPressed(playerIndex);
        }

        public override void GamepadCompareButtonPressed(int playerIndex)
        {
            inputController.GamepadCompareButtonPressed(playerIndex);
        }

        public override void GamepadStartButtonPressed(int playerIndex)
        {
            inputController.GamepadStartButtonPressed(playerIndex);
        }

        public override void GamepadBackButtonPressed(int playerIndex)
        {
            inputController.GamepadBackButtonPressed(playerIndex);
        }

        public override void GamepadCycleNext(int playerIndex)
        {
            inputController.GamepadCycleNext(playerIndex);
        }

        public override void GamepadCyclePrev(int playerIndex)
        {
            inputController.GamepadCyclePrev(playerIndex);
        }

        public override void GamepadPrimaryNav(int playerIndex, Vector2 axisInput)
        {
            // Stick positions inside the dead zone are still forwarded, with Center as the
            // direction.
            NavDir dir = GetNavDirFromAxis(axisInput);
            inputController.GamepadPrimaryNav(playerIndex, axisInput, dir);
        }

        public override void GamepadSecondaryNav(int playerIndex, Vector2 axisInput)
        {
            NavDir dir = GetNavDirFromAxis(axisInput);
            inputController.GamepadSecondaryNav(playerIndex, axisInput, dir);
        }

        public override void GamepadTertiaryNav(int playerIndex, Vector2 axisInput)
        {
            NavDir dir = GetNavDirFromAxis(axisInput);
            inputController.GamepadTertiaryNav(playerIndex, axisInput, dir);
        }

        public override void GamepadPrimaryContextMenuPressed(int playerIndex)
        {
            inputController.GamepadPrimaryContextMenuPressed(playerIndex);
        }

        public override void GamepadPrimaryContextMenuReleased(int playerIndex)
        {
            inputController.GamepadPrimaryContextMenuReleased(playerIndex);
        }

        public override void GamepadSecondaryContextMenuPressed(int playerIndex)
        {
            // Unlike in the arcade mode, this button is forwarded instead of switching stick
            // routing.
            inputController.GamepadSecondaryContextMenuPressed(playerIndex);
        }

        public override void GamepadSecondaryContextMenuReleased(int playerIndex)
        {
            inputController.GamepadSecondaryContextMenuReleased(playerIndex);
        }

        public override void GamepadZoomToggle(int playerIndex)
        {
            inputController.GamepadZoomToggle(playerIndex);
        }

        #endregion
    }
}
