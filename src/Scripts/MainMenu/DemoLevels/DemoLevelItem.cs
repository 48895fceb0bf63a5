/*
 * One entry in the demo-level list. It shows a title and image, and LoadGameScene starts an
 * adventure for its demo level. PopulateDemoLevelItems sets DemoLevel and TileDataAsset after
 * instantiating it, and LoadGameScene needs both.
 */
namespace MainMenu.DemoLevels {
    using System.Linq;

    using DataStorage;

    using DifficultySetting;

    using SolroRel.Adventures;
    using SolroRel.DungeonSystem.TileSetup;
    using SolroRel.SceneTransitions;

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

        /// <summary>
        /// Null until PopulateDemoLevelItems assigns it. LoadGameScene dereferences it.
        /// </summary>
        private DemoLevelData _demoLevel;

        #region Properties

        public DemoLevelData DemoLevel {
            get { return _demoLevel; }
            set { _demoLevel = value; }
        }

        public TileDataAsset TileDataAsset {
            get { return _tileDataAsset; }
            set { _tileDataAsset = value; }
        }

        #endregion

        public void UpdateDisplays(string title, Sprite image) {
            _titleDisplay.text = title;
            _imageDisplay.sprite = image;
        }

        /// <summary>
        /// Starts the demo's level with the demo's heroes. Quick play saves into the editor profile, which is not
        /// one of the player's profiles.
        /// </summary>
        public void LoadGameScene() {
            // A new profile is created and autosaved only when none is active. An active profile
            // is left unchanged.
            if (ProfileManagement.Instance.CurrentActiveProfile == null) {
                new Profile("Editor Profile", true) { Name = "Editor Profile" }.SaveAutoSave(false, true);
            }

            HeroPartyInformation.Instance.PackageHeroesQuickPlay(_demoLevel);

            // The adventure uses the heroes packaged on the line above, so that call must run
            // first. The manager lives on a new GameObject of its own.
            AdventureManager adventureManager = new GameObject("Adventure Manager").AddComponent<AdventureManager>();
            adventureManager.BeginNewAdventure(_demoLevel.LevelToLoad, HeroPartyInformation.Instance.Heroes.ToList(),
                DifficultySettingsRegistry.Instance.Difficulties.First(x => x.Name == "Normal"));

            // The scene loads last, once the adventure is set up.
            SceneTransition.LoadGameScene(_tileDataAsset.SceneName);
        }
    }
}
