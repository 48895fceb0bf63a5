/*
 * Keeps a static single instance that creates floating UI over units and spawn points and tracks
 * every one it has made, so a key press can highlight all of them together. Each UI is placed 2
 * units above its target and parented to the target's transform, so it moves with the target. Dead
 * UI removes itself from the list through RemoveDeadUI.
 */
using System.Collections.Generic;
using UnityEngine;

using SolroRel.UI.UnitUI;
using SolroRel.Units;

namespace SolroRel.UI
{
    public class FloatingUIController : MonoBehaviour
    {
        [SerializeField][Header("UI Prefabs")]
        protected GameObject floatingUnitUIPrefab;
        [SerializeField]
        protected GameObject floatingSpawnPointUIPrefab;

        private List<FloatingUI> _floatingUIList = new List<FloatingUI>();
        
        /// <summary>
        /// Set in Awake and cleared in OnDestroy. The Request methods use it without checking, so a
        /// controller must exist before they are called.
        /// </summary>
        private static FloatingUIController _instance = null;
        
        private void Awake()
        {
            _instance = this;
            useGUILayout = false;
        }
        
        public static void RequestUnitUI(IUnitScript unit)
        {
            if (unit == null) {return;} // We can not create UI on things who don't exist.

            // Spawned 2 world units above the unit's position. Parenting afterwards keeps that
            // world position, so the UI keeps the offset as the unit moves.
            GameObject uiObj   = Instantiate(_instance.floatingUnitUIPrefab, unit.WorldPos + new Vector3(0, 2, 0), Quaternion.identity);
            uiObj.transform.SetParent(unit.transform);

            FloatingUnitUI floatingUnitUI = uiObj.GetComponent<FloatingUnitUI>();
            floatingUnitUI.Setup(unit);

            _instance._floatingUIList.Add(floatingUnitUI);
        }

        public static void RequestSpawnPointUI(ISpawnPoint spawnPoint)
        {
            if (spawnPoint == null) {return;} // We can not create UI on things who don't exist.

            GameObject uiObj   = Instantiate(_instance.floatingSpawnPointUIPrefab, spawnPoint.WorldPos + new Vector3(0, 2, 0), Quaternion.identity);
            uiObj.transform.SetParent(spawnPoint.transform);

            FloatingSpawnPointUI floatingSpawnerPointUI = uiObj.GetComponent<FloatingSpawnPointUI>();
            floatingSpawnerPointUI.Setup(spawnPoint);

            _instance._floatingUIList.Add(floatingSpawnerPointUI);
        }

        public static void RemoveDeadUI(FloatingUI deadUI)
        {
            // Uses Unity's object truth test, so a destroyed controller or a destroyed UI counts
            // as missing and nothing changes.
            if (!_instance || !deadUI) {return;}

            _instance._floatingUIList.Remove(deadUI);
        }

        /// <summary>
        /// Sets the same highlight state on every tracked UI. It does nothing when no controller
        /// exists, for example after the scene has unloaded.
        /// </summary>
        public static void ForceHighlightAll(bool highlight)
        {
            if (!_instance) {return;}

            for (int i = 0; i < _instance._floatingUIList.Count; i++)
            {
                _instance._floatingUIList[i].ForceHighlight(highlight);
            }
        }
        
        private void OnDestroy()
        {
            _instance = null;
        }
    }
}
