namespace GuildHall.Communications.Animation
{
	using UnityEngine;
	using UnityEngine.Events;

	public abstract class ShowHideAnimationReceiver : MonoBehaviour
	{
		#region Fields

		[SerializeField]
		protected UnityEvent _onHide = new UnityEvent();

		[SerializeField]
		protected UnityEvent _onShow = new UnityEvent();

		#endregion

		#region Methods

		/// <summary>
		/// Awake is called when the script instance is being loaded or enabled via SetActive.
		/// </summary>
		protected abstract void Awake();

		#endregion
	}
}
