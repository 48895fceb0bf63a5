/*
 * Passes hub meta-scene state changes straight to an inspector event and turns quest selection
 * into an argument-free event, so camera-side listeners need no hub reference; subscriptions
 * happen once in Awake.
 */
using GuildHall.Scene;
using LevelData;
using ReusableScripts.MonoBehaviours;
using UnityEngine;
using UnityEvent;

namespace GuildHall.Communications
{
    public class CameraCommunication : MonoBehaviour
    {
        [SerializeField] private MetaSceneStateEvent _onMetaSceneStateChanged;
        [SerializeField] private UnityEngine.Events.UnityEvent _onQuestSelected;
        private void Awake()
        {
            AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnMetaSceneStateChanged.AddListener(_onMetaSceneStateChanged.Invoke);
            AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnQuestSelected.AddListener(x => { _onQuestSelected.Invoke(); });
        }
    }
}
