/*
 * Relays the hub's hero selection hide and show events to the serialized _onHide and _onShow
 * UnityEvents, subscribing once in Awake.
 */
namespace GuildHall.Communications.Animation
{
	using ReusableScripts.MonoBehaviours;

	public class HeroSelectionAnimationCommunication : ShowHideAnimationReceiver
	{
		#region Methods

		protected override void Awake()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnHeroSelectionHide.AddListener(_onHide.Invoke);
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnHeroSelectionShow.AddListener(_onShow.Invoke);
		}

		#endregion
	}
}
