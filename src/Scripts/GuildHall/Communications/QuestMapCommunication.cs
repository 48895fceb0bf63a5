/*
 * Turns meta-scene changes from the shared CommunicationHub into one bool. Listeners of
 * _onCanvasGroupInteractable get true only while the state is QuestMap, and false for every other
 * state.
 */
using GuildHall.Scene;
using ReusableScripts.MonoBehaviours;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.Communications
{
	public class QuestMapCommunication : UIBehaviour
	{
		[SerializeField]
		private UnityEvent.BoolEvent _onCanvasGroupInteractable = new UnityEvent.BoolEvent();

		protected override void Awake()
		{
			base.Awake();
			AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnMetaSceneStateChanged.AddListener(new UnityEngine.Events.UnityAction<MetaSceneState>(this.ChangeMetaSceneState));
		}

		private void ChangeMetaSceneState(MetaSceneState sceneState)
		{
			this._onCanvasGroupInteractable.Invoke(sceneState == MetaSceneState.QuestMap);
		}
	}
}
