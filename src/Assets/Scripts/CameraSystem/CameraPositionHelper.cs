using UnityEngine;

namespace SolroRel.CameraSystem
{
    /// <summary>
    /// A simple script that triggers the position, zoom, and rotation of the SimpleCameraControls
    /// script on startup.
    /// </summary>
    public class CameraPositionHelper : MonoBehaviour
    {
        [SerializeField]
        [Header("Behaviour")]
        private bool _triggerOnStart;
        [SerializeField]
        private bool _animateToTargetValues;
        [SerializeField]
        private bool _setCameraPosition = true;
        [SerializeField]
        private bool _setCameraZoom = true;
        [SerializeField]
        private bool _setCameraRotation = true;

        [Tooltip("The position on the grid that the camera pivot will be placed. The camera faces towards the pivot.")]
        [Header("Target Values")]
        [SerializeField]
        private GridPoint _cameraGridPosition = new GridPoint(0, 0);    // Used to set the pan/pivot position of the camera
        [Range(15f, 35f)]
        [Tooltip("Lower value to zoom in, raise value to zoom out.")]
        [SerializeField]
        private float _cameraZoom = 25f;
        [Range(0f, 360f)]
        [SerializeField]
        [Tooltip("Determines what the Y axis angle will be.")]
        private float _cameraRotationAxisY = 330;        // Used to set the Y rotation axis (determines the direction the camera is facing)

        private void Awake()
        {
            useGUILayout = false;       // Prevent GUILayout hitches during runtime
        }

        // Use this for initialization
        private void Start()
        {
            if (_triggerOnStart)
            {
                SetCameraValues();
            }
        }

        /// <summary>
        /// Sets the position, rotation, and zoom of the camera to the values defined by this
        /// CameraPositionHelper script. This method can be called during runtime if the position
        /// values are changed.
        /// </summary>
        public void SetCameraValues()
        {
            if (!SimpleCameraControls.Instance)
            {
                return;
            }

            if (_setCameraPosition)
            {
                SimpleCameraControls.Instance.SetCameraPosition(new Vector3(_cameraGridPosition.x, 0, _cameraGridPosition.y), _animateToTargetValues);
            }

            if (_setCameraRotation)
            {
                SimpleCameraControls.Instance.SetCameraYAxisRotation(_cameraRotationAxisY, _animateToTargetValues);
            }

            if (_setCameraZoom)
            {
                SimpleCameraControls.Instance.SetCameraZoom(_cameraZoom, _animateToTargetValues);
            }
        }
    }
}
