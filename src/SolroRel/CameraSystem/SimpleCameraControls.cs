using UnityEngine;
using System;
using XInputDotNetPure;
using Easing;
using SolroRel.GridSystem;
using SolroRel.Units;

namespace SolroRel.CameraSystem
{
    /// <summary>
    /// Controls the games camera.
    /// </summary>
    public class SimpleCameraControls : MonoBehaviour, ICameraInput
    {
        #region PublicVariables
        /// <summary>
        /// Raised at most once per frame, from the end of Update, with the main camera's transform.
        /// OnDestroy clears all handlers.
        /// </summary>
        public static event CameraMoved OnCameraMoved;
        /// <summary>
        /// Added before clamping and taken off after, so the pivot's local X tilt stays between -10
        /// and 40 degrees (40-50 and 90-50).
        /// </summary>
        private const float CAM_TILT_OFFSET = 50.0f;
        private const float CAM_TILT_MIN = 40.0f;
        private const float CAM_TILT_MAX = 90.0f;
        private const float ZOOM_ANIM_DURATION = 0.30f;
        /// <summary>
        /// Zoom values are field-of-view degrees, so ZOOM_MIN is the closest view and ZOOM_MAX the
        /// widest.
        /// </summary>
        private const float ZOOM_MIN = 15.0f;
        private const float ZOOM_MAX = 35.0f;
        private const float ZOOM_DEFAULT = 25.0f;
        private const float MOUSE_WHEEL_THRESHOLD = 0.05f;
        private const float KEYBOARD_CAM_MOVE_SPEED = 12.5f;
        #endregion

        #region PrivateVariables
        private static SimpleCameraControls _instance = null;
        /// <summary>
        /// These defaults are overwritten in Start by CalculatePlayableArea; SetPosition clamps X
        /// and Z to them.
        /// </summary>
        private static float _cameraPosMinX;
        private static float _cameraPosMaxX = 20.0f;
        private static float _cameraPosMinZ = 3.0f;
        private static float _cameraPosMaxZ = 12.0f;

        private Camera _mainCamera = null;
        private Easing.EaseDelegate _cubicInOut;
        private bool _cameraChangedPosition = false;

        private static bool _pauseFollow = false;
        private Transform followTarget;
        private bool followingPos = false;
        private Vector3 followPos = new Vector3();
        [Header("Camera Pivot")]
        public Transform cameraPivot;

        // Dragging camera position
        private bool _draggingCamera = false;
        private bool _mouseCameraDrag = false;
        private Vector3 _lastMousePos = new Vector3();
        private Vector3 _mouseDragStart = new Vector3();
        private Vector3 _cameraDragStart = new Vector3();

        // Rotating camera angles
        private bool _rotatingCamera = false;
        private bool _mouseCameraRotate = false;
        private Vector3 _startMousePos = new Vector3();
        private Vector3 _startPivotAngles = new Vector3();

        // Camera zoom vars
        private float _targetZoom = ZOOM_DEFAULT;
        private float _startingZoom = ZOOM_DEFAULT;

        // Camera animation vars
        private float _zoomAnimationCounter = 0.0f;

        // Keyboard camera movement
        private int _toggleZoomIndex = 0;
        /// <summary>
        /// GamepadZoomToggle walks this array from the end backwards and wraps around.
        /// </summary>
        private readonly float[] _toggleZoomLevels = new float[3] { ZOOM_MIN, ZOOM_DEFAULT, ZOOM_MAX };
        private Vector2 _cameraMovementVector = Vector2.zero;
        private bool _movingCameraWithKeyboard = false;
        #endregion

        #region AccessorVariables
        public static SimpleCameraControls Instance
        {
            get { return _instance; }
        }
        public static ICameraInput CameraInput
        {
            get { return _instance; }
        }
        public static bool PauseFollow
        {
            get { return _pauseFollow; }
            set { _pauseFollow = value; }
        }
        /// <summary>
        /// While true, SetFollowTarget and SetFollowPosition ignore requests, so automatic focus
        /// never fights the player's own movement.
        /// </summary>
        private bool _playerIsMovingCamera
        {
            get { return _mouseCameraDrag || _movingCameraWithKeyboard; }
        }
        #endregion
        #region Awake
        /// <summary>
        /// This function is called when the script instance is allocated.
        /// </summary>
        void Awake()
        {
            this.useGUILayout = false;
            // The last instance to wake becomes the static instance used by every static member.
            _instance = this;
            _cubicInOut = Easing.Ease.GetDelegate(EaseEquation.Cubic, EaseType.EaseOut);
            _mainCamera = Camera.main;

            PauseFollow = false;
        }
        #endregion
        #region Start
        /// <summary>
        /// The Start function is called after all Awake functions and before Updates
        /// </summary>
        void Start()
        {
            // Bounds must exist before any SetPosition clamps against them. ForceCameraUpdate
            // makes the first Update raise OnCameraMoved, so listeners get the starting transform.
            CalculatePlayableArea();
            ForceCameraUpdate();
        }

        /// <summary>
        /// Sets the camera min and max values based off of the current board
        /// </summary>
        private void CalculatePlayableArea()
        {
            // Start values assume grid coordinates within 0..100. Only qualifying squares can move
            // the bounds.
            int squareMinX = 100;
            int squareMaxX = 0;
            int squareMinY = 100;
            int squareMaxY = 0;

            SquaresGridData world = GameController.Instance.LoadedTileData.GridData;
            for (int x = 0; x < world.LengthX; x++)
            {
                for (int y = 0; y < world.LengthY; y++)
                {
                    var square = world.GetSquare(x, y);
                    // Null squares and squares not of type Empty are skipped, so only Empty
                    // squares decide where the pivot may go.
                    if (square == null || square.Type != SquareType.Empty)
                        continue;
                    if (square.GridPoint.x < squareMinX) squareMinX = square.GridPoint.x;
                    if (square.GridPoint.x > squareMaxX) squareMaxX = square.GridPoint.x;
                    if (square.GridPoint.y < squareMinY) squareMinY = square.GridPoint.y;
                    if (square.GridPoint.y > squareMaxY) squareMaxY = square.GridPoint.y;
                }
            }

            _cameraPosMinX = squareMinX;
            _cameraPosMaxX = squareMaxX;
            // Grid Y maps to world Z, one grid unit to one world unit.
            _cameraPosMinZ = squareMinY;
            _cameraPosMaxZ = squareMaxY;
        }
        #endregion

        #region Update
        /// <summary>
        /// This function is called every frame, if the MonoBehaviour is enabled.
        /// </summary>
        void Update()
        {
            // Player input runs first, then following, which drops itself if a mouse drag is
            // running, then zoom. The move event comes last, so it reports this frame's final
            // state.
            UpdateMouseCameraDrag();
            UpdateMouseTiltAndRotation();
            UpdateKeyboardCameraMovement();

            if (followTarget || followingPos)
            {
                FollowMyTarget();
            }

            AnimateCameraZoom();

            if (_cameraChangedPosition)
            {
                CameraMovedEvent();
            }
        }

        /// <summary>
        /// Called whenever the camera changes position.
        /// Calls CameraMovedDelegate.
        /// </summary>
        private void CameraMovedEvent()
        {
            // Cleared before handlers run, so a handler that moves the camera sets it again and
            // causes one more event next frame.
            _cameraChangedPosition = false;
            if (OnCameraMoved != null)
            {
                OnCameraMoved(this._mainCamera.transform);
            }
        }

        /// <summary>
        /// Updates the camera when dragging with the mouse
        /// </summary>
        private void UpdateMouseCameraDrag()
        {
            // On press, record the mouse and pivot anchors. While held, place the pivot relative
            // to those anchors. On release, reset.
            if (_mouseCameraDrag && !_draggingCamera)
            {
                _draggingCamera = true;
                _lastMousePos = Input.mousePosition;
                _mouseDragStart = Input.mousePosition;
                _cameraDragStart = this.cameraPivot.position;
            }
            else if (_mouseCameraDrag && _draggingCamera)
            {
                Vector3 currentMousePosition = Input.mousePosition;
                // An unmoved mouse leaves the pivot alone, so no move event is raised for this
                // frame.
                if (currentMousePosition == _lastMousePos)
                    return;
                _lastMousePos = Input.mousePosition;
                // Measured from the drag start, not the last frame, so the pivot is placed
                // absolutely from _cameraDragStart. Example: 100 px to the right at yaw 0 gives x
                // = 100 × -0.01 = -1 world unit.
                Vector2 mousePosDelta = (Vector2)(currentMousePosition - _mouseDragStart);
                // Turned by the pivot's yaw so screen directions match the ground as currently
                // viewed.
                mousePosDelta = RotateVector(mousePosDelta, cameraPivot.eulerAngles.y);
                Vector3 cameraTargetPos = new Vector3();
                cameraTargetPos.x = mousePosDelta.x * -0.01f;
                cameraTargetPos.z = mousePosDelta.y * -0.01f;
                cameraTargetPos += _cameraDragStart;
                this.SetPosition(cameraTargetPos);
            }
            else
            {
                _draggingCamera = false;
            }
        }

        /// <summary>
        /// Sets the position of the camera to the taregt position
        /// </summary>
        /// <param name="targetPosition"></param>
        private void SetPosition(Vector3 targetPosition)
        {
            // With no pivot, nothing moves and no move event is flagged.
            if (cameraPivot == null)
                return;

            _cameraChangedPosition = true;
            // Only X and Z change, and both are clamped to the playable area.
            targetPosition.y = cameraPivot.position.y; // <- Fix position Y
            targetPosition.x = Mathf.Clamp(targetPosition.x, _cameraPosMinX, _cameraPosMaxX);
            targetPosition.z = Mathf.Clamp(targetPosition.z, _cameraPosMinZ, _cameraPosMaxZ);
            this.cameraPivot.position = targetPosition;
        }

        /// <summary>
        /// Updates camera if it is being tilted or rotated by the mouse
        /// </summary>
        private void UpdateMouseTiltAndRotation()
        {
            // Same press/hold/release pattern as UpdateMouseCameraDrag.
            if (_mouseCameraRotate && !_rotatingCamera)
            {
                _rotatingCamera = true;
                _lastMousePos = Input.mousePosition;
                _startMousePos = Input.mousePosition;
                _startPivotAngles = this.cameraPivot.localEulerAngles;
            }
            else if (_mouseCameraRotate && _rotatingCamera)
            {
                Vector3 currentPos = Input.mousePosition;
                if (currentPos == _lastMousePos)
                {
                    return;
                }
                _lastMousePos = Input.mousePosition;
                Vector3 mousePosDelta = (currentPos - _startMousePos);
                Vector3 cameraTargetAngles = new Vector3();
                // 0.2 degrees per pixel: horizontal motion yaws, vertical motion tilts. Example:
                // 50 px to the right adds 10 degrees of yaw.
                cameraTargetAngles.y = mousePosDelta.x * 0.2f;
                cameraTargetAngles.x = mousePosDelta.y * -0.2f;
                cameraTargetAngles += _startPivotAngles;
                this.SetRotationAngles(cameraTargetAngles);
            }
            else
            {
                _rotatingCamera = false;
            }
        }

        /// <summary>
        /// Sets the target rotation angles
        /// </summary>
        /// <param name="targetAngles"></param>
        private void SetRotationAngles(Vector3 targetAngles)
        {
            _cameraChangedPosition = true;

            // Clamp the X rotation
            float xAngle = targetAngles.x + CAM_TILT_OFFSET;
            // localEulerAngles reports 0..360, and the offset can push past 360. Example: a pivot
            // X of 350 (-10) plus 50 is 400, which becomes 40.
            xAngle %= 360f;
            if (xAngle < 0f)
                xAngle += 360f;
            bool hit = false;
            if (xAngle < CAM_TILT_MIN || xAngle > CAM_TILT_MAX)
            {
                xAngle = Mathf.Clamp(xAngle, CAM_TILT_MIN, CAM_TILT_MAX);
                hit = true;
            }
            xAngle -= CAM_TILT_OFFSET;
            targetAngles.x = xAngle;

            // At a tilt limit, the anchors are moved to the clamped angle and the current mouse Y.
            // Reversing the mouse then tilts back at once instead of first working through the
            // overshoot.
            if (hit)
            {
                _startPivotAngles.x = xAngle;
                _startMousePos.y = Input.mousePosition.y;
                _lastMousePos.y = _startMousePos.y;
            }

            // Lock Zrotation
            targetAngles.z = cameraPivot.localEulerAngles.z;
            this.cameraPivot.localEulerAngles = targetAngles;
            return;
        }

        /// <summary>
        /// Updates camera based off of the mouse's mouseWheelAxis value.
        /// </summary>
        /// <param name="mouseWheelDelta"></param>
        private void UpdateCameraZoom(float mouseWheelDelta)
        {
            // Any wheel input, even below the threshold, cancels a running zoom animation.
            StopZoomAnimation();

            // Too little movement from mouse wheel, don't bother.
            if (mouseWheelDelta < MOUSE_WHEEL_THRESHOLD && mouseWheelDelta > -MOUSE_WHEEL_THRESHOLD)
                return;

            // Offset the last zoom amount by this amount.
            float targetFOV = this._mainCamera.fieldOfView;
            // 2.5 FOV degrees per wheel unit, and a positive delta narrows the view. Example: FOV
            // 25 with delta 1 becomes 22.5.
            targetFOV -= mouseWheelDelta * 2.5f;

            SetFOV(targetFOV);
        }

        /// <summary>
        /// Clamps targetFieldOfView and sets the field of view.
        /// </summary>
        /// <param name="fieldOfView"></param>
        private void SetFOV(float fieldOfView)
        {
            // Flagged even when clamping leaves the FOV unchanged.
            _cameraChangedPosition = true;

            // Clamp the target FOV between _mainCamera.fieldOfView (no zoom),
            // and a max zoom.
            fieldOfView = Mathf.Clamp(fieldOfView, ZOOM_MIN, ZOOM_MAX);

            // Update the cameras fieldOfView with the new value.
            this._mainCamera.fieldOfView = fieldOfView;
        }

        /// <summary>
        /// Animates camera for smooth zooming
        /// </summary>
        private void AnimateCameraZoom()
        {
            // The counter counts down from ZOOM_ANIM_DURATION; zero or less means no animation is
            // running.
            if (_zoomAnimationCounter > 0f)
            {
                _zoomAnimationCounter -= Time.deltaTime;

                // Only update the animation if we have remaining duration.
                float zoomAnimaitonPercent = (ZOOM_ANIM_DURATION - _zoomAnimationCounter) / ZOOM_ANIM_DURATION;
                float easePercent = (float)_cubicInOut(zoomAnimaitonPercent, 0, 1, 1);
                // Mathf.Lerp clamps its factor to 0..1, so a last frame that drives the counter
                // below zero still ends on _targetZoom.
                float nextFOV = Mathf.Lerp(this._startingZoom, this._targetZoom, easePercent);
                SetFOV(nextFOV);
            }
        }

        /// <summary>
        /// Called when the user wants to increase or decrease camera zoom.
        /// Animates the camera between its current field of view and the new
        /// target field of view.
        /// </summary>
        /// <param name="targetZoom"></param>
        public void SetTargetZoom(float targetZoom)
        {
            // The start is the current FOV, so a retarget in mid-animation has no jump. The target
            // isn't clamped here; SetFOV clamps every step.
            this._startingZoom = _mainCamera.fieldOfView;
            this._targetZoom = targetZoom;
            _zoomAnimationCounter = ZOOM_ANIM_DURATION;
        }

        /// <summary>
        /// Used to stop animation when the player begins to manually zoom the camera.
        /// </summary>
        private void StopZoomAnimation()
        {
            // Keeps the target equal to the FOV left by manual zoom.
            this._targetZoom = _mainCamera.fieldOfView;
            _zoomAnimationCounter = 0;
        }

        /// <summary>
        /// Forces the camera to update next Update() loop.
        /// Responsible for triggering OnCameraMoved delegate.
        /// </summary>
        public static void ForceCameraUpdate()
        {
            // Unity's object test is false for a destroyed instance, so this is a no-op between
            // scenes.
            if (_instance)
                _instance._cameraChangedPosition = true;
        }
        #endregion

        #region FollowHelpers
        /// <summary>
        /// Gives the camera a field to follow.
        /// </summary>
        /// <param name="followTarget"></param>
        public static void SetFollowTarget(Transform followTarget, Allegiance targetAllegiance)
        {
            if (_instance == null || followTarget == null)
                return;

            if (_instance._playerIsMovingCamera)
                return;

            // None turns automatic focus off. ActiveHero only focuses targets of Heroes
            // allegiance.
            if (PlayerSettingsData.PlayerSettings.CameraFocusSetting == CameraFocusSetting.None)
                return;
            if (PlayerSettingsData.PlayerSettings.CameraFocusSetting == CameraFocusSetting.ActiveHero &&
                targetAllegiance != Allegiance.Heroes)
                return;
            // A transform target replaces any position being followed.
            _instance.followTarget = followTarget;
            _instance.followingPos = false;
        }

        /// <summary>
        /// Clears focus on camera target
        /// </summary>
        public static void ClearFollowTarget()
        {
            if (_instance == null)
                return;
            _instance.ClearFollow();
        }

        /// <summary>
        /// Removes reference to target object, or reference to target position,
        /// forcing camera to stop following either of them.
        /// 
        /// Stops the camera following logic until the next time a follow target or position
        /// is set
        /// </summary>
        private void ClearFollow()
        {
            followTarget = null;
            followPos = new Vector3();
            followingPos = false;
        }

        /// <summary>
        /// Sets the camera to animate to the specified position.
        /// </summary>
        /// <param name="position"></param>
        public static void SetFollowPosition(Vector3 position)
        {
            if (_instance == null)
                return;
            if (_instance._playerIsMovingCamera)
                return;
            _instance.followPos = position;
            _instance.followingPos = true;
            _instance.followTarget = null;
        }

        /// <summary>
        /// The camera will follow the followTarget or followPos
        /// until the user uses any camera input
        /// 
        /// Follow is required for this Following logic to activate.
        /// </summary>
        private void FollowMyTarget()
        {
            // A mouse drag ends following entirely; it restarts only on a new SetFollowTarget or
            // SetFollowPosition.
            if (_draggingCamera)
            {
                ClearFollow();
                return;
            }

            // Paused follow keeps the target but doesn't move toward it.
            if (PauseFollow)
                return;

            // Override the target if we have an AI target.
            Vector3 targetPosition = this.followPos;
            if (followTarget)
            {
                targetPosition = followTarget.position;
            }

            // Y is dropped before measuring; SetPosition keeps the pivot's own height anyway.
            targetPosition.y = 0f;
            float d = Vector3.Distance(targetPosition, this.cameraPivot.position);
            // Within 0.2 units the camera stops, so no move event fires every frame.
            if (d > 0.2f)
            {
                // A fixed position, Normal game speed, or a target within 5 units gets a smooth
                // approach of 1.6 × deltaTime of the remaining gap per frame (about 2.6% at 0.016
                // s). A moving target farther away at other speeds snaps at once.
                if (PlayerSettingsData.PlayerSettings.GameSpeed == PlayerSettingsData.GameSpeed.Normal ||
                    followTarget == null ||
                    d < 5.0f)
                {
                    Vector3 newPosition = Vector3.Lerp(this.cameraPivot.position, targetPosition, Time.deltaTime * 1.6f);
                    SetPosition(newPosition);
                }
                else
                {
                    SetPosition(targetPosition);
                }
            }
        }
        #endregion
        #region Helpers
        /// <summary>
        /// Sets the camera position, and deletes references to follow target.
        /// </summary>
        /// <param name="position"></param>
        /// <param name="animate">If true, will animate to new position</param>
        public void SetCameraPosition(Vector3 position, bool animate)
        {
            // Clearing comes first; with animate, SetFollowPosition then sets a new follow
            // position, unless the player is moving the camera.
            if (this.followingPos || followTarget)
            {
                this.ClearFollow();
            }
            if (animate)
            {
                SetFollowPosition(position);
            }
            else
            {
                SetPosition(position);
            }
        }

        /// <summary>
        /// Rotates the camera around pivot point on the board.
        /// </summary>
        /// <param name="angleY"></param>
        /// <param name="animate"></param>
        public void SetCameraYAxisRotation(float angleY, bool animate)
        {
            // Goes through SetRotationAngles, so the tilt clamp also applies here.
            SetRotationAngles(new Vector3(cameraPivot.localEulerAngles.x, angleY, cameraPivot.localEulerAngles.z));
        }

        /// <summary>
        /// Zooms the camera in and out.
        /// </summary>
        /// <param name="fieldOfView"></param>
        /// <param name="animate"></param>
        public void SetCameraZoom(float fieldOfView, bool animate)
        {
            if (animate)
            {
                this.SetTargetZoom(fieldOfView);
            }
            else
            {
                this.SetFOV(fieldOfView);
            }
        }

        /// <summary>
        /// Gets a vector rotated by the same angle as the camera pivot point.
        /// </summary>
        /// <param name="vector"></param>
        /// <returns></returns>
        public static Vector2 GetRotatedVector(Vector2 vector)
        {
            // With no instance, the vector comes back unrotated.
            if (!_instance)
                return RotateVector(vector, 0);
            return RotateVector(vector, _instance.cameraPivot.eulerAngles.y);
        }

        /// <summary>
        /// Rotates a vector by a rotation angle.
        /// </summary>
        /// <param name="vector"></param>
        /// <param name="angle"></param>
        /// <returns></returns>
        private static Vector2 RotateVector(Vector2 vector, float angle)
        {
            // Turns the vector clockwise by the angle, so screen-up lines up with the pivot's
            // ground-facing direction. Example: (0, 1) at 90 degrees becomes (1, 0).
            angle *= Mathf.Deg2Rad;
            float SIN = Mathf.Sin(angle);
            float COS = Mathf.Cos(angle);

            float x = vector.x;
            float y = vector.y;

            vector.x = (COS * x) + (SIN * y);
            vector.y = (COS * y) - (SIN * x);
            return vector;
        }
        #endregion
        #region ICameraInput Passthrough
        // Gamepad input recieved by CameraInput.cs
        public void MouseDragPressed()
        {
            // These pass-through flags are read by the state checks in the next Update.
            _mouseCameraDrag = true;
        }
        public void MouseDragReleased()
        {
            _mouseCameraDrag = false;
        }
        public void MouseRotatePressed()
        {
            _mouseCameraRotate = true;
        }
        public void MouseRotateReleased()
        {
            _mouseCameraRotate = false;
        }
        public void MouseScroll(float mouseWheelAxis)
        {
            UpdateCameraZoom(mouseWheelAxis);
        }
        public void SetKeyboardMovementVector(Vector2 movementVector)
        {
            // Dead zone of 0.1 on each axis; input inside it on both axes stops keyboard movement.
            if (movementVector.x < 0.1f && movementVector.x > -0.1f &&
                movementVector.y < 0.1f && movementVector.y > -0.1f)
            {
                _movingCameraWithKeyboard = false;
                _cameraMovementVector = Vector2.zero;
                return;
            }
            _movingCameraWithKeyboard = true;
            // Rotated once, when set, using the yaw at that moment.
            _cameraMovementVector = RotateVector(movementVector, cameraPivot.eulerAngles.y);
            // Keyboard movement cancels following.
            this.ClearFollow();
        }
        private void UpdateKeyboardCameraMovement()
        {
            if (!_movingCameraWithKeyboard)
            {
                return;
            }
            Vector3 cameraTargetPos = new Vector3();
            // 12.5 world units per second at full input, independent of frame rate.
            cameraTargetPos.x = _cameraMovementVector.x * KEYBOARD_CAM_MOVE_SPEED * Time.deltaTime;
            cameraTargetPos.z = _cameraMovementVector.y * KEYBOARD_CAM_MOVE_SPEED * Time.deltaTime;
            cameraTargetPos += cameraPivot.position;
            this.SetPosition(cameraTargetPos);
        }
        public void GamepadCameraRotate(Vector2 rotationAxis)
        {
            // Zero input returns early, so no move event is flagged.
            if (rotationAxis == Vector2.zero)
                return;

            Vector3 cameraTargetAngles = cameraPivot.localEulerAngles;
            const float ROTATE_SPEED = 140.0f;
            // 140 degrees per second. Stick up raises the tilt; stick right lowers the yaw.
            cameraTargetAngles.x += rotationAxis.y * ROTATE_SPEED * Time.deltaTime;
            cameraTargetAngles.y += -rotationAxis.x * ROTATE_SPEED * Time.deltaTime;
            this.SetRotationAngles(cameraTargetAngles);
        }
        public void GamepadCameraMove(Vector2 moveAxis)
        {
            if (moveAxis == Vector2.zero)
                return;
            this.ClearFollow();
            moveAxis = RotateVector(moveAxis, cameraPivot.eulerAngles.y);
            Vector3 cameraTargetPos = new Vector3();
            cameraTargetPos.x = moveAxis.x * KEYBOARD_CAM_MOVE_SPEED * Time.deltaTime;
            cameraTargetPos.z = moveAxis.y * KEYBOARD_CAM_MOVE_SPEED * Time.deltaTime;
            cameraTargetPos += cameraPivot.position;
            this.SetPosition(cameraTargetPos);
        }
        public void GamepadZoomToggle()
        {
            // With no follow target, a press first tries to focus the active unit instead of
            // zooming; SetFollowTarget may still refuse it.
            if (followTarget == null)
            {
                var activeUnit = UnitController.GetActiveUnit();
                if (activeUnit != null)
                {
                    SetFollowTarget(activeUnit.transform, activeUnit.Allegiance);
                    return;
                }
            }

            // Steps backwards: from the initial index 0, the first press picks index 2 (35), then
            // 1 (25), then 0 (15).
            _toggleZoomIndex--;
            if (_toggleZoomIndex < 0)
                _toggleZoomIndex = _toggleZoomLevels.Length - 1;
            SetTargetZoom(_toggleZoomLevels[_toggleZoomIndex]);
        }
        #endregion
        void OnDestroy()
        {
            _instance = null;
            // The event is static, so its handlers would otherwise outlive this object.
            OnCameraMoved = null;
        }
    }
}
