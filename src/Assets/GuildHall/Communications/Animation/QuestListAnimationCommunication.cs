/*
 * Relays the hub's quest list show and hide events to this component's serialized _onShow and
 * _onHide, subscribing once in Awake.
 */
namespace GuildHall.Communications.Animation
{
	using ReusableScripts.MonoBehaviours;

	public class QuestListAnimationCommunication : ShowHideAnimationReceiver
	{
		#region Methods

		protected override void Awake()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnQuestListShow.AddListener(_onShow.Invoke);
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnQuestListHide.AddListener(_onHide.Invoke);
		}

		#endregion
	}
}
