/*
 * While its animator state runs, keeps the GoToHeroSelection and GoToDoor triggers cleared until
 * the HasQuestSelected bool is true. This stops those transitions from firing before a quest is
 * chosen.
 */
namespace GuildHall.Scene.Animation {
    using UnityEngine;
    using UnityEngine.Experimental.Director;

    public class QuestSelectedRequirement : StateMachineBehaviour {
        private Animator _animator;

        /// <summary>
        /// Reads the animator cached in OnStateEnter, so it is valid only after the state has been
        /// entered.
        /// </summary>
        private bool _hasQuestSelected {
            get { return _animator.GetBool(_hasQuestSelectedParameterId); }
        }

        private int _goToDoorParameterId;
        private int _goToHeroSelectionParameterId;
        private int _hasQuestSelectedParameterId;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller) {
            base.OnStateEnter(animator, stateInfo, layerIndex, controller);

            _animator = animator;

            _hasQuestSelectedParameterId = Animator.StringToHash("HasQuestSelected");
            _goToHeroSelectionParameterId = Animator.StringToHash("GoToHeroSelection");
            _goToDoorParameterId = Animator.StringToHash("GoToDoor");
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller) {
            base.OnStateUpdate(animator, stateInfo, layerIndex, controller);

            if (_hasQuestSelected) {
                return;
            }

            // Clearing the triggers every frame discards any trigger set while no quest is
            // selected. Otherwise it would stay queued and fire as soon as a quest was chosen.
            _animator.ResetTrigger(_goToHeroSelectionParameterId);
            _animator.ResetTrigger(_goToDoorParameterId);
        }
    }
}
