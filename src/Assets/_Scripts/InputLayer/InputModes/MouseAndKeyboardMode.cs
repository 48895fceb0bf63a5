/*
 * Turns mouse and keyboard input into calls on the shared InputController, which owns every
 * gameplay reaction, while this mode keeps only a little state of its own. Button presses pass
 * straight through, and the matching release also hands over how long the button was held, which
 * builds up in Update while the pressed flag is set. Mouse movement is turned into a grid square
 * by hitting the y = 0 ground plane and rounding. Camera movement keys are collected into a set of
 * held directions, and any change to that set pushes a new normalized movement vector to the
 * controller. Any gamepad input asks the controller to switch modes.
 */
using System.Collections.Generic;
using UnityEngine;

using SolroRel.GridSystem;
using SolroRel.InputLayer.RawInput;


namespace SolroRel.InputLayer
{
    public class MouseAndKeyboardMode : InputMode
    {
        private const int DEFAULT_PLAYER_INDEX = -1;

        protected InputController inputController;

        // Traditional Primary and Secondary Mouse Input Tracking.
        private bool _primaryInputIsDown;
        /// <summary>
        /// Each hold timer grows only while its matching IsDown flag is true, and it is set back to
        /// 0 on release. A release with no press first therefore reports 0.
        /// </summary>
        private float _primaryInputHoldTime = 0;
        private bool _secondaryInputIsDown;
        private float _secondaryInputHoldTime = 0;
        private bool _tertiaryInputIsDown;
        private float _tertiaryInputHoldTime = 0;

        // Raycast against a plane to determine our world position from the mouse.
        private Plane _groundPlane = new Plane(Vector3.up, Vector3.zero);
        /// <summary>
        /// Starts at the zero vector, so a first mouse position of exactly (0,0,0) is not seen as a
        /// move.
        /// </summary>
        private Vector3 _lastMousePos = new Vector3();

        /// <summary>
        /// Holds each held camera direction at most once, because the press and release handlers
        /// check Contains first. A repeated press event cannot count one direction twice.
        /// </summary>
        private List<NavDir> _currentCamMoveKeysDown = new List<NavDir>();




        /// <summary>
        /// The controller passed in receives every forwarded event. Mode switching starts from it
        /// through AttemptToSwitchToGamepadMode.
        /// </summary>
        public MouseAndKeyboardMode(InputController inputController, RawInputController rawInput) : base(InputModeID.MouseAndKeyboard, rawInput)
        {
            this.inputController = inputController;
        }

        /// <summary>
        /// Adds the frame time to each held button's timer. The durations reported on release are
        /// only as accurate as how often this is called.
        /// </summary>
        public override void Update()
        {
            if (_primaryInputIsDown) {_primaryInputHoldTime += Time.deltaTime;}
            if (_secondaryInputIsDown) {_secondaryInputHoldTime += Time.deltaTime;}
            if (_tertiaryInputIsDown) {_tertiaryInputHoldTime += Time.deltaTime;}
        }

        protected override void OnAnyGamepadInput()
        {
            inputController.AttemptToSwitchToGamepadMode();
        }

        public override void MouseMoved(Vector3 mousePosition)
        {
            // Calculate Mouse Position
            Vector3 mousePos = Input.mousePosition;

            // The mousePosition argument is not used here. The position is read again from
            // Input.mousePosition and compared with the cached one, so repeated calls without real
            // movement do no raycast.
            if (mousePos != _lastMousePos)
            {
                // First, see if the mouse has changed positions at all.
                _lastMousePos = mousePos;

                // mouse has moved somewhere. Update the indicator.
                GridPoint returnPoint;
                // When the ray misses the plane, for example when it runs parallel to the ground,
                // this default-constructed point is the one looked up and reported.
                returnPoint = new GridPoint();

                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                float rayDis;

                // Attempt to cast the mouse against the ground plane.
                if (_groundPlane.Raycast(ray, out rayDis))
                {
                    Vector3 hitPos = ray.GetPoint(rayDis);
                    // The hit's world x and z are rounded to the nearest whole grid cell. A hit at
                    // (3.6, 0, -1.4) becomes GridPoint(4, -1).
                    returnPoint = new GridPoint(Mathf.RoundToInt(hitPos.x), Mathf.RoundToInt(hitPos.z));
                }

                // The square lookup runs even when the ray missed, so the controller is still
                // given a square, possibly null, together with the default point.
                ISquareScript squareScript = DungeonController.GetSquareScript(returnPoint);

                inputController.UpdateMouseOverSquare(squareScript, returnPoint);
                // The hovered square is updated before the raw position is forwarded, so the
                // controller already knows the new square when it handles the move.
                inputController.MouseMoved(_lastMousePos);
            }
        }

        public override void MousePrimaryPressed()
        {
            _primaryInputIsDown = true;
            inputController.MousePrimaryPressed();
        }

        public override void MousePrimaryReleased()
        {
            _primaryInputIsDown = false;
            // The accumulated duration is sent first and then reset to zero. Swapping these two
            // lines would always report 0.
            inputController.MousePrimaryReleased(_primaryInputHoldTime);
            _primaryInputHoldTime = 0;
        }

        public override void MousePrimaryDouble()
        {
            inputController.MousePrimaryDouble();
        }

        public override void MouseSecondaryPressed()
        {
            _secondaryInputIsDown = true;
            inputController.MouseSecondaryPressed();
        }

        public override void MouseSecondaryReleased()
        {
            _secondaryInputIsDown = false;
            inputController.MouseSecondaryReleased(_secondaryInputHoldTime);
            _secondaryInputHoldTime = 0;
        }

        public override void MouseSecondaryDouble()
        {
            inputController.MouseSecondaryDouble();
        }

        public override void MouseTertiaryPressed()
        {
            _tertiaryInputIsDown = true;
            inputController.MouseTertiaryPressed();
        }

        public override void MouseTertiaryReleased()
        {
            _tertiaryInputIsDown = false;
            inputController.MouseTertiaryReleased(_tertiaryInputHoldTime);
            _tertiaryInputHoldTime = 0;
        }

        public override void MouseTertiaryDouble()
        {
            inputController.MouseTertiaryDouble();
        }

        public override void MouseScroll(float mouseWheelAxis)
        {
            inputController.MouseScroll(mouseWheelAxis);
        }

        public override void KeyboardPrimaryCycleNext()
        {
            inputController.KeyboardPrimaryCycleNext();
        }

        public override void KeyboardPrimaryCyclePrev()
        {
            inputController.KeyboardPrimaryCyclePrev();
        }

        public override void KeyboardEscape()
        {
            inputController.KeyboardEscape();
        }

        public override void KeyboardHighlightFloatingUIPressed()
        {
            // Highlighting floating UI is limited to the Gameplay input category. In menus or
            // other categories the key is ignored for both press and release.
            if (InputController.CurrentInputCategory != InputCategoryID.Gameplay) {return;}

            UI.FloatingUIController.ForceHighlightAll(true);
        }

        public override void KeyboardHighlightFloatingUIReleased()
        {
            if (InputController.CurrentInputCategory != InputCategoryID.Gameplay) {return;}

            UI.FloatingUIController.ForceHighlightAll(false);
        }

        public override void KeyboardOpenUnitActionWheelPressed()
        {
            inputController.KeyboardOpenUnitActionWheelPressed();
        }

        public override void KeyboardOpenUnitActionWheelReleased()
        {
            inputController.KeyboardOpenUnitActionWheelReleased();
        }
        
        public override void KeyboardCameraMovePressed(NavDir dir)
        {
            // A press already in the list is ignored, so key repeat does not send the same vector
            // again.
            if (!_currentCamMoveKeysDown.Contains(dir))
            {
                _currentCamMoveKeysDown.Add(dir);

                Vector2 vec = CalcuateKeyboardCameraMovementVector();
                inputController.SetKeyboardCameraMoveVector(vec);
            }
        }
    
        public override void KeyboardCameraMoveReleased(NavDir dir)
        {
            if (_currentCamMoveKeysDown.Contains(dir))
            {
                // A release for a direction that was never recorded changes nothing and sends
                // nothing.
                _currentCamMoveKeysDown.Remove(dir);

                Vector2 vec = CalcuateKeyboardCameraMovementVector();
                inputController.SetKeyboardCameraMoveVector(vec);
            }
        }

        

        /// <summary>
        /// Adds up the grid offset of each held direction and then normalizes the sum. Held offsets
        /// such as (0,1) and (1,0) add to (1,1), which becomes about (0.707, 0.707), so diagonal
        /// speed equals straight speed. Opposite directions cancel to zero, and Unity's Normalize
        /// leaves a zero vector at zero, so no keys held gives no movement.
        /// </summary>
        private Vector2 CalcuateKeyboardCameraMovementVector()
        {
            Vector2 vec = Vector2.zero;

            foreach (NavDir dir in _currentCamMoveKeysDown)
            {
                vec += new Vector2(dir.GetGridPoint().x, dir.GetGridPoint().y);
            }

            vec.Normalize();

            return vec;
        }
        
        /// <summary>
        /// Casts up to 50 units from the given screen point, but only against the controller's tile
        /// layer mask. Returns the collider's GameObject, or null when nothing is hit.
        /// </summary>
        private GameObject RaycastAndGetSquareLayerObject(Vector3 mousePos)
        {
            Ray ray = Camera.main.ScreenPointToRay(mousePos);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 50.0f, inputController.tileLayermask))
            {
                return hit.collider.gameObject;
            }
            return null;
        }

        /// <summary>
        /// Does the same tile raycast from the current mouse position and returns the hit object's
        /// SquareScript. The result is null on a miss or when the object has no such component.
        /// </summary>
        private ISquareScript RaycastAndGetSquareScript()
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 50.0f, inputController.tileLayermask))
            {
                return hit.collider.gameObject.GetComponent<SquareScript>();
            }
            return null;
        }
    }
}
