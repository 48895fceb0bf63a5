/*
 * ChangeScene assigns the inspector-chosen MetaSceneState to the shared MetaInformation
 * singleton's current meta-scene state.
 */
using GuildHall.Scene;
using Meta.MetaInformation;
using ReusableScripts.Generic;
using UnityEngine;

namespace Assets._GARRALIA_Assets.Runtime_Systems.Meta_World.Scripts.Communication
{
    public class SceneStateSwitcher : MonoBehaviour
    {
        [SerializeField] private MetaSceneState _sceneState;

        public void ChangeScene()
        {
            Singleton<MetaInformation>.Instance.CurrentMetaSceneState = _sceneState;
        }
    }
}
