/*
 * Subscribes in Awake so that the hub's consumable item card hide and show events invoke this
 * component's serialized _onHide and _onShow UnityEvents.
 */
namespace GuildHall.Communications.Animation
{
	using ReusableScripts.MonoBehaviours;

	public class ConsumableItemCardAnimationCommunication : ShowHideAnimationReceiver
	{
		#region Methods

		protected override void Awake()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnConsumableItemCardHide.AddListener(_onHide.Invoke);
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnConsumableItemCardShow.AddListener(_onShow.Invoke);
		}

		#endregion
	}
}
