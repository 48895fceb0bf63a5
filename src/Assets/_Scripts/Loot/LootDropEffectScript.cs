/*
 * Replays a loot drop animation every time the object is enabled. The object moves vertically
 * along one curve and drifts along another to a random nearby spot.
 */
using UnityEngine;

namespace Loot
{
    public class LootDropEffectScript : MonoBehaviour
    {
        [SerializeField] private AnimationCurve animCurve;
        [SerializeField] private AnimationCurve flatCurve;
        
        [SerializeField]
        private float _animationDuration = 1.4f;


        private void Awake()
        {
            useGUILayout = false;
        }

        private void OnEnable()
        {
            PlayAnimation(_animationDuration);
        }

        public void PlayAnimation(float duration)
        {
            // The end point is read before animating, so the offset is taken from where the object
            // sits now.
            Vector3 endLocation = transform.position;
            // Each axis moves by at most 1.5, so the end lands within a 3 by 3 square around the
            // start.
            endLocation.x += Random.Range(-1.5f, 1.5f);
            endLocation.z += Random.Range(-1.5f, 1.5f);

            Selvefen.Animation.Animate.PositionY (transform, 3.5f, 0.1f, duration, 0f, animCurve);
            Selvefen.Animation.Animate.PositionXZ(transform, endLocation, duration, 0f, flatCurve);
        }
    }
}
