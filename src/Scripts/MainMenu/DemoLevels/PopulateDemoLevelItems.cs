/*
 * When the UI starts, builds one DemoLevelItem per configured DemoLevelData under the parent
 * transform. Each entry's title, image, tile asset and the data itself are copied onto the spawned
 * item.
 */
namespace MainMenu.DemoLevels {
    using System.Collections.Generic;

    using UnityEngine;
    using UnityEngine.EventSystems;

    public class PopulateDemoLevelItems : UIBehaviour {
        [SerializeField]
        private GameObject _demoLevelPrefab;
        [SerializeField]
        private List<DemoLevelData> _demoLevels;
        [SerializeField]
        private Transform _parentTransform;

        private void CreateLevelItems() {
            foreach (DemoLevelData data in _demoLevels) {
                GameObject obj = Instantiate(_demoLevelPrefab);
                // false keeps the prefab's local layout instead of its world position, as UI
                // children need.
                obj.transform.SetParent(_parentTransform, false);
                // The prefab must carry a DemoLevelItem, or these calls throw.
                obj.GetComponent<DemoLevelItem>().UpdateDisplays(data.LevelTitle, data.LevelImage);
                obj.GetComponent<DemoLevelItem>().TileDataAsset = data.TileToLoad;
                obj.GetComponent<DemoLevelItem>().DemoLevel = data;
            }
        }

        protected override void Start() {
            base.Start();

            CreateLevelItems();
        }
    }
}
