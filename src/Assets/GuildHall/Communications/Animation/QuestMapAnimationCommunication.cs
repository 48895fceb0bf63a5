/*
 * Relays the hub's quest map show and hide events to this component's serialized _onShow and
 * _onHide, subscribing once in Awake.
 */
namespace GuildHall.Communications.Animation
{
	using ReusableScripts.MonoBehaviours;

	public class QuestMapAnimationCommunication : ShowHideAnimationReceiver
	{
		#region Methods

		protected override void Awake()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnQuestMapShow.AddListener(_onShow.Invoke);
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnQuestMapHide.AddListener(_onHide.Invoke);
		}

		#endregion
	}
}
