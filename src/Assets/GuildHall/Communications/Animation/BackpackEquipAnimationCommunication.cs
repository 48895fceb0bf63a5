/*
 * Relays the hub's item bar hide and show events, not backpack events, to this component's
 * serialized _onHide and _onShow. It subscribes once in Awake.
 */
namespace GuildHall.Communications.Animation
{
	using ReusableScripts.MonoBehaviours;

	public class BackpackEquipAnimationCommunication : ShowHideAnimationReceiver
	{
		#region Methods

		protected override void Awake()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnItemBarHide.AddListener(_onHide.Invoke);
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnItemBarShow.AddListener(_onShow.Invoke);
		}

		#endregion
	}
}
