namespace MainMenu.DemoLevels {
    using SolroRel.DungeonSystem.TileSetup;

    using TMPro;

    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class DemoLevelItem : UIBehaviour {
        [SerializeField]
        private Image _imageDisplay;
        [SerializeField]
        private TextMeshProUGUI _titleDisplay;

        [SerializeField]
        private TileDataAsset _tileDataAsset;

        #region Properties

        public TileDataAsset TileDataAsset {
            get { return _tileDataAsset; }
            set { _tileDataAsset = value; }
        }

        #endregion

        public void UpdateDisplays(string title, Sprite image) {
            _titleDisplay.text = title;
            _imageDisplay.sprite = image;
        }

        public void LoadGameScene() {
        }
    }
}
