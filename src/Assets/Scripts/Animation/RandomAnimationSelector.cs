/*
 * Each time an animator state is entered, picks a random variant number and writes it into the
 * animator.
 */
using UnityEngine;

namespace SolroRel.UnitAnimations
{
    public class RandomAnimationSelector : StateMachineBehaviour
    {
        [SerializeField]
        private int _maxValue = 1;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateEnter(animator, stateInfo, layerIndex);
            // Integer Range excludes its upper bound, hence the +1. With _maxValue 1 the result is
            // 0 or 1.
            int randomAttackAnimIndex = UnityEngine.Random.Range(0, _maxValue + 1);

            animator.SetInteger("Random Index", randomAttackAnimIndex);
        }
    }
}
