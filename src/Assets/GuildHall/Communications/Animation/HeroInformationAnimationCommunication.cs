/*
 * Forwards the hub's hero information hide and show events to the serialized _onHide and _onShow
 * events. Both listeners are registered when Awake runs.
 */
namespace GuildHall.Communications.Animation
{
	using ReusableScripts.MonoBehaviours;

	public class HeroInformationAnimationCommunication : ShowHideAnimationReceiver
	{
		#region Methods

		protected override void Awake()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnHeroInformationHide.AddListener(_onHide.Invoke);
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnHeroInformationShow.AddListener(_onShow.Invoke);
		}

		#endregion
	}
}
