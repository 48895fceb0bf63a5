/*
 * Turns this object to the camera's world rotation whenever the camera controls raise their moved
 * event, optionally restoring the local X angle recorded on enable.
 */
using UnityEngine;

namespace SolroRel.CameraSystem
{
    public class SimpleBillboard : MonoBehaviour
    {
        [SerializeField]
        private bool _lockRotationX = false;
        private Vector3 _startingEulerAngles = new Vector3();
        void OnEnable()
        {
            _startingEulerAngles = transform.localEulerAngles;
            SimpleCameraControls.OnCameraMoved += this.UpdateBillboard;
            // Sets the camera controls' moved flag, if they exist, so the event fires on their
            // next Update and this object aligns without waiting for the camera to move.
            SimpleCameraControls.ForceCameraUpdate();
        }
        void OnDisable()
        {
            SimpleCameraControls.OnCameraMoved -= this.UpdateBillboard;
        }
        public void UpdateBillboard(Transform camera)
        {
            this.transform.rotation = camera.rotation;
            if (_lockRotationX)
            {
                // Only X is restored; Y and Z keep the camera's rotation.
                var eulerAngles = this.transform.localEulerAngles;
                eulerAngles.x = _startingEulerAngles.x;
                this.transform.localEulerAngles = eulerAngles;
            }
        }
    }
}
