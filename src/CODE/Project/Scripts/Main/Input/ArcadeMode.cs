/*
 * Turns raw gamepad events for the arcade cabinet mode into InputController calls. Each call
 * reports playerIndexOverride, which starts at -1, instead of the incoming player index. Primary
 * stick input is accepted only with player index -1, and GetNavDirFromAxis reduces it to one of
 * eight compass directions or Center. While the secondary context menu button is held,
 * _cameraControlsEnabled is set, and primary stick input is forwarded as secondary nav until the
 * button is released.
 */
using SolroRel.InputLayer;
using SolroRel.InputLayer.RawInput;
using UnityEngine;

namespace SolroRel.InputLayer
{
    public class ArcadeMode : InputMode
    {
        protected InputController inputController;
        private bool _cameraControlsEnabled = false;
        /// <summary>
        /// Every forwarded event uses this value, whatever player index raw input supplied.
        /// </summary>
        protected int playerIndexOverride = -1;

        public ArcadeMode(InputController inputController, RawInputController rawInput) : base(InputModeID.ArcadeCabinet, rawInput)
        {
            this.inputController = inputController;
        }

        #region Private Functions
        /// <summary>
        /// Maps a stick vector to an eight-way direction by its angle counterclockwise from east;
        /// for example, (0, -1) gives 270 degrees and South.
        /// </summary>
        private NavDir GetNavDirFromAxis(Vector2 axis)
        {
            NavDir dir = NavDir.None;

            //tilt threshold to reduce axis tilt detection
            if (axis.x < 0.12f && axis.x > -0.12f && axis.y < 0.12f && axis.y > -0.12f)
            {
                // The dead zone is a square: each component must lie strictly inside ±0.12, so
                // (0.1, 0.1) is Center while (0.12, 0) is not.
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
            // Atan2 returns -180 to 180, so after the flip and shift deg lies in -90 to 270.
            // Tracing (0, -1): Atan2 gives 180, the flip gives -180, the shift gives -90, and the
            // wrap gives 270.
            while (deg > 360) { deg -= 360; }

            //convert to 45 degree angle for navigation
            if (deg > 337.5 || deg <= 22.5f)
            {
                // East spans the 0/360 wrap, so it needs an or of both ends; each other bin is a
                // 45-degree slice centred on its compass point.
                dir = NavDir.East;
            }
            else if (deg > 22.5f && deg <= 67.5f)
            {
                dir = NavDir.NorthEast;
            }
            else if (deg > 67.5f && deg <= 112.5f)
            {
                dir = NavDir.North;
            }
            else if (deg > 112.5f && deg <= 157.5f)
            {
                dir = NavDir.NorthWest;
            }
            else if (deg > 157.5f && deg <= 202.5f)
            {
                dir = NavDir.West;
            }
            else if (deg > 202.5f && deg <= 247.5f)
            {
                dir = NavDir.SouthWest;
            }
            else if (deg > 247.5f && deg <= 292.5f)
            {
                dir = NavDir.South;
            }
            else if (deg > 292.5f && deg <= 337.5f)
            {
                dir = NavDir.SouthEast;
            }

            return dir;
        }

        private Vector2 RotateVectorByDegrees(Vector2 vector, float degrees)
        {
            // Rotates counterclockwise about the z axis. The Vector2 widens to a Vector3 for the
            // multiply and the result's z is dropped on return, so (1, 0) rotated by 90 gives (0,
            // 1).
            return Quaternion.Euler (0, 0, degrees) * vector;
        }
        #endregion

        #region GamePad Functions
        public override void GamepadConfirmButtonPressed(int playerIndex)
        {
            inputController.GamepadConfirmButtonPressed(playerIndexOverride);
        }

        public override void GamepadCancelButtonPressed(int playerIndex)
        {
            inputController.GamepadCancelButtonPressed(playerIndexOverride);
        }

        public override void GamepadInfoButtonPressed(int playerIndex)
        {
            inputController.GamepadInfoButtonPressed(playerIndexOverride);
        }

        public override void GamepadCompareButtonPressed(int playerIndex)
        {
            inputController.GamepadCompareButtonPressed(playerIndexOverride);
        }

        public override void GamepadCycleNext(int playerIndex)
        {
            inputController.GamepadCycleNext(playerIndexOverride);
        }

        public override void GamepadCyclePrev(int playerIndex)
        {
            inputController.GamepadCyclePrev(playerIndexOverride);
        }

       
        public override void GamepadPrimaryNav(int playerIndex, Vector2 axisInput)
        {
            if (playerIndex != -1)
                return;

            NavDir dir = GetNavDirFromAxis(axisInput);

            if (_cameraControlsEnabled)
            {
                inputController.GamepadSecondaryNav(playerIndexOverride, axisInput, dir);
            }
            else
            {
                inputController.GamepadPrimaryNav(playerIndexOverride, axisInput, dir);
            }
        }

        public override void GamepadPrimaryContextMenuPressed(int playerIndex)
        {
            inputController.GamepadPrimaryContextMenuPressed(playerIndexOverride);
        }

        public override void GamepadPrimaryContextMenuReleased(int playerIndex)
        {
            inputController.GamepadPrimaryContextMenuReleased(playerIndexOverride);
        }

        public override void GamepadSecondaryContextMenuPressed(int playerIndex)
        {
            // No event reaches the controller on press or release; the button only changes how
            // primary nav is routed.
            _cameraControlsEnabled = true;
        }

        public override void GamepadSecondaryContextMenuReleased(int playerIndex)
        {
            _cameraControlsEnabled = false;
        }

        public override void GamepadZoomToggle(int playerIndex)
        {
            inputController.GamepadZoomToggle(playerIndexOverride);
        }
        #endregion
    }
}
