/*
 * Animates the facial blend shapes of a skinned mesh for the unit it sits under. Every 6 to 10
 * seconds it picks a random expression, and while the unit's health is below half it holds blend
 * shape 0. Awake finds the mesh; Start finds the parent IUnitScript, subscribes to its stats event
 * and starts the loop. Both the event handler and the loop call UpdateState, which fades the old
 * shape to 0 and the new one to 100 over 0.24 seconds. Once the unit is gone or is no longer a
 * valid target, KillSelf stops everything, leaves shape 0 at full weight and removes the
 * component.
 */
using UnityEngine;
using System.Collections;
using SolroRel.Units;

namespace SolroRel.CharacterAnimation
{
    public class SkellyFaceMorphScript : MonoBehaviour
    {
        SkinnedMeshRenderer _skinnedMesh;
        IUnitScript _targetUnit;

        private bool _foundTargetUnit = false;
        private int _blendShapeCount = 0;
        private int _currentBlendShapeIndex = 0;

        private bool _wounded = false;

        void Awake()
        {
            useGUILayout = false;

            _skinnedMesh = GetComponentInChildren<SkinnedMeshRenderer>();

            if(_skinnedMesh == null || _skinnedMesh.sharedMesh == null)
            {
                Destroy(this);
            }
        }

        void Start()
        {
            _targetUnit = GetComponentInParent<IUnitScript>();
            if(_targetUnit != null)
            {
                _foundTargetUnit = true;
                
                //Subscribe to stats changed on target unit
                _targetUnit.OnStatsChanged += TargetUnitStatsChanged;
            }

            _blendShapeCount = _skinnedMesh.sharedMesh.blendShapeCount;

            StartCoroutine(StateUpdateLoop());
        }

        /// <summary>
        /// Only crossing the 50% line triggers an update. At 0.4 health while unwounded it switches
        /// to shape 0, and at 0.5 or more while wounded it switches back. Further changes on the
        /// same side of the line do nothing.
        /// </summary>
        void TargetUnitStatsChanged()
        {
            if (_targetUnit == null || !_targetUnit.IsValidTarget)
            {
                _wounded = true;
                KillSelf();
                return;
            }

            if (!_wounded && _targetUnit.HealthPercent < .5f)
            {
                _wounded = true;
                UpdateState();
            }
            else if (_wounded && _targetUnit.HealthPercent >= .5f)
            {
                _wounded = false;
                UpdateState();
            }
        }

        IEnumerator StateUpdateLoop()
        {
            while (true)
            {
                UpdateState();

                // This check runs only when a unit was found in Start, so a face with no parent
                // unit keeps cycling expressions indefinitely.
                if (_foundTargetUnit)
                {
                    if(_targetUnit == null || !_targetUnit.IsValidTarget)
                    {
                        KillSelf();
                    }
                }

                yield return new WaitForSeconds(Random.Range(6f, 10f));
            }
        }

        void UpdateState()
        {
            int newBlendShapeIndex = 0;
            if (!_wounded)
            {
                newBlendShapeIndex = Random.Range(0, _blendShapeCount);
                // Shape 0 is kept for the wounded state, so a roll of 0 becomes -1, meaning no
                // expression. With 4 shapes, a roll of 1 to 3 picks that shape, and a roll of 0
                // just fades the current one out.
                if(newBlendShapeIndex == 0)
                {
                    newBlendShapeIndex = -1;
                }
            }

            if(newBlendShapeIndex != _currentBlendShapeIndex)
            {
                if (_currentBlendShapeIndex >= 0 && _currentBlendShapeIndex < _blendShapeCount)
                {
                    StartCoroutine(AnimateBlendShapeByIndex(_currentBlendShapeIndex, 0, .24f));
                }

                if(newBlendShapeIndex >= 0 && newBlendShapeIndex < _blendShapeCount)
                {
                    StartCoroutine(AnimateBlendShapeByIndex(newBlendShapeIndex, 100, .24f));
                }

                _currentBlendShapeIndex = newBlendShapeIndex;
            }

        }

        IEnumerator AnimateBlendShapeByIndex(int shapeIndex, float targetValue, float duration)
        {
            if(shapeIndex < 0 || shapeIndex >= _blendShapeCount || _skinnedMesh == null)
            {
                yield break;
            }


            float counter = duration;
            float currentValue = _skinnedMesh.GetBlendShapeWeight(shapeIndex);

            do
            {
                if (_skinnedMesh == null)
                {
                    yield break;
                }

                counter -= Time.deltaTime;

                // Mathf.Lerp clamps the fraction, so overshooting on the last frame lands exactly
                // on the target. For example, with a duration of 0.24 and frames of 0.1 s, percent
                // goes 0.42, then 0.83, then 1.25, which is clamped to 1.
                float percent = (duration - counter) / (duration);
                _skinnedMesh.SetBlendShapeWeight(shapeIndex, Mathf.Lerp(currentValue, targetValue, percent));

                yield return null;
            }
            while (counter > 0);
        }

        void ForceUnpleasedFace()
        {
            if(_skinnedMesh == null)
            {
                return;
            }

            for (int i = 0; i < _blendShapeCount; i++ )
            {
                _skinnedMesh.SetBlendShapeWeight(i, 0);
            }

            _skinnedMesh.SetBlendShapeWeight(0, 100);
        }

        void KillSelf()
        {
            // Coroutines are stopped first so that fades still running cannot overwrite the forced
            // face set below.
            StopAllCoroutines();

            if (_targetUnit != null)
            {
                _targetUnit.OnStatsChanged -= TargetUnitStatsChanged;
            }

            ForceUnpleasedFace();

            Destroy(this);
        }

        void OnDestroy()
        {
            if (_targetUnit != null)
            {
                _targetUnit.OnStatsChanged -= TargetUnitStatsChanged;
            }
        }
    }
}
