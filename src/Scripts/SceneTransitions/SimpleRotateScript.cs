/*
 * Spins its object about the Y axis at rotateYSpeed degrees per second. The default of 360 gives
 * one turn per second.
 */
namespace SolroRel.SceneTransitions {
    using UnityEngine;

    public class SimpleRotateScript : MonoBehaviour {
        [SerializeField]
        [Header("Behaviour")]
        private float rotateYSpeed = 360.0f;

        private void Awake() {
            // Turns off OnGUI layout work for this behaviour.
            useGUILayout = false;
        }

        private void Update() {
            // Scaling by deltaTime makes the speed independent of the frame rate.
            transform.Rotate(new Vector3(0, rotateYSpeed, 0) * Time.deltaTime);
        }
    }
}
