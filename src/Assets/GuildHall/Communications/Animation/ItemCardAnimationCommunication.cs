/*
 * Relays the hub's item card show and hide events to the serialized _onShow and _onHide
 * UnityEvents. Both are added in Awake.
 */
namespace GuildHall.Communications.Animation
{
	using ReusableScripts.MonoBehaviours;

	public class ItemCardAnimationCommunication : ShowHideAnimationReceiver
	{
		#region Methods

		protected override void Awake()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnItemCardShow.AddListener(_onShow.Invoke);
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnItemCardHide.AddListener(_onHide.Invoke);
		}

		#endregion
	}
}
