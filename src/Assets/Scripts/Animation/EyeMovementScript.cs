/*
 * Drives an eye's idle glancing. Start launches one endless LookAround loop, and that loop starts
 * a short AnimateRotation coroutine every 0.6–1.2 seconds. Each glance turns the local rotation to
 * a random yaw and roll within ±32 degrees. The shared _lookCount decides when a glance returns to
 * zero rotation and is followed by an extra two-second pause.
 */
using UnityEngine;
using System.Collections;

namespace Selvefen.Animation
{
    public class EyeMovementScript : MonoBehaviour
    {
        private int _lookCount = 0;
        private float _minY = -32.0f;
        private float _maxY = 32.0f;
        private float _minZ = -32.0f;
        private float _maxZ = 32.0f;
        private int _lookForwardAt = 4;

        #region Unity Specific Methods
        private void Awake()
        {
            // Skips Unity's GUI layout pass for this behaviour, which defines no OnGUI.
            useGUILayout = false;
        }

        // Use this for initialization
        void Start()
        {
            StartCoroutine(LookAround());
        }

        private IEnumerator LookAround()
        {
            while (true)
            {
                // Not awaited. The wait below is longer than the 0.12–0.22 s turn, so one glance
                // normally ends before the next begins.
                StartCoroutine(AnimateRotation());
                yield return new WaitForSeconds(UnityEngine.Random.Range(0.6f, 1.2f));
                // The first cycle runs counts 0 to 4, five glances with the last aimed forward.
                // The counter is then reset to 0 and raised to 1 before the next glance, so later
                // cycles have four glances.
                if (_lookCount >= _lookForwardAt)
                {
                    _lookCount = 0;
                    yield return new WaitForSeconds(2.0f);
                }
                _lookCount += 1;
            }
        }

        private IEnumerator AnimateRotation()
        {

            Vector3 targetEulerAngles = new Vector3(0.0f, UnityEngine.Random.Range(_minY, _maxY), UnityEngine.Random.Range(_minZ, _maxZ));
            // LookAround checks the counter only after starting this coroutine, so the glance that
            // sees count 4 is the forward one.
            if (_lookCount == _lookForwardAt)
            {
                targetEulerAngles = Vector3.zero;
            }
            Quaternion startingRotation = transform.localRotation;
            Quaternion targetRotation = Quaternion.Euler(targetEulerAngles);
            
            float duration = UnityEngine.Random.Range(0.12f, 0.22f);
            float counter = duration;
            while (counter > 0.0f)
            {
                counter -= Time.deltaTime;
                // With duration 0.2 and a 0.05 s frame, percent is 0.25 after the first frame. On
                // the last frame counter can drop below zero and push percent above 1, which
                // Quaternion.Lerp clamps.
                float percent = ((duration - counter) / duration);

                transform.localRotation = Quaternion.Lerp(startingRotation, targetRotation, percent);


                yield return null;
            }
        }
        #endregion
    }
}
