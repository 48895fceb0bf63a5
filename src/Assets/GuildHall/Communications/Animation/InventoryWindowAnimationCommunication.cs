/*
 * Relays two event pairs from the hub to the serialized _onHide and _onShow: the inventory window
 * pair and the item bar pair. Either hide event runs _onHide and either show event runs _onShow,
 * so both sources move this window.
 */
namespace GuildHall.Communications.Animation
{
	using ReusableScripts.MonoBehaviours;

	public class InventoryWindowAnimationCommunication : ShowHideAnimationReceiver
	{
		#region Methods

		protected override void Awake()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnInventoryWindowHide.AddListener(_onHide.Invoke);
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnInventoryWindowShow.AddListener(_onShow.Invoke);
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnItemBarShow.AddListener(_onShow.Invoke);
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnItemBarHide.AddListener(_onHide.Invoke);
		}

		#endregion
	}
}
