using GuildHall.Communications;
using ReusableScripts.MonoBehaviours;
using UnityEngine;

namespace GuildHall.Scene
{
	/// <summary>
	/// This class handles updating the scene state that the listeners need to know.
	/// </summary>
	public class SceneController : MonoBehaviour
	{
		[SerializeField]
		private UnityEvent.MetaSceneStateEvent _onSceneStateChanged = new UnityEvent.MetaSceneStateEvent();

		private void Awake()
		{
			// When the meta scene state is changed, notify those that are listening.
			CommunicationHub.Instance.OnMetaSceneStateChanged.AddListener
			(
				state =>
				{
					_onSceneStateChanged.Invoke(state);
				}
			);
		}
	}
}
