/*
 * Forwards the hub's quest-slip show and hide events to this receiver's own _onShow and _onHide
 * events, subscribing once in Awake.
 */
using ReusableScripts.MonoBehaviours;

namespace GuildHall.Communications.Animation
{
    public class QuestSlipAnimationCommunication : ShowHideAnimationReceiver
    {
        protected override void Awake()
        {
            AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnQuestSlipHide.AddListener(_onHide.Invoke);
            AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnQuestSlipShow.AddListener(_onShow.Invoke);
        }
    }
}
