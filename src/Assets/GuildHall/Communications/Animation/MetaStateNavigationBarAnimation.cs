/*
 * NavigationBarAnimation relays the hub's navigation bar hide and show events to the serialized
 * _onHide and _onShow, adding both listeners in Awake.
 */
namespace GuildHall.Communications.Animation
{
	using ReusableScripts.MonoBehaviours;

	public class NavigationBarAnimation : ShowHideAnimationReceiver
	{
		#region Methods

		protected override void Awake()
		{
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnNavigationBarHide.AddListener(_onHide.Invoke);
			AutoGeneratingSingletonMonoBehaviour<AnimationCommunicationHub>.Instance.OnNavigationBarShow.AddListener(_onShow.Invoke);
		}

		#endregion
	}
}
