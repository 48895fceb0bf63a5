/*
 * Each frame, the transform is turned toward the assigned camera, or directly away from it when
 * flipped. Nothing happens if no camera is set.
 */
using UnityEngine;

namespace Generic {
    public class LookAtCamera : MonoBehaviour {

        [SerializeField] private Camera _camera;

        [SerializeField] private bool _flipTransform;

        // Update is called once per frame
        private void Update(){
            if (_camera != null) {
                if (!_flipTransform) {
                    transform.LookAt(_camera.transform);
                }
                else {
                    // This point mirrors the camera through the object. An object at the origin
                    // with the camera at (0,0,-10) aims at (0,0,10).
                    transform.LookAt(2*transform.position - _camera.transform.position);
                }
            }
        }
    }
}
