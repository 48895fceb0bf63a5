/*
 * Relays the hub's equip slot hide and show events to this component's serialized _onHide and
 * _onShow. Both listeners are added once in Awake.
 */
namespace GuildHall.Communications.Animation
{
	using ReusableScripts.MonoBehaviours;

	public class EquipSlotsAnimationCommunication : ShowHideAnimationReceiver
	{
		#region Methods

		protected override void Awake()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnEquipSlotHide.AddListener(_onHide.Invoke);
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnEquipSlotShow.AddListener(_onShow.Invoke);
		}

		#endregion
	}
}
