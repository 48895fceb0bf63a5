/*
 * Builds the end-of-encounter screen from the game and adventure state: Start picks one of three
 * layouts (quest won, encounter won or encounter lost), which toggle banners and buttons and set
 * the result text, colour and music. A coroutine then shrinks the banner, quest text and active
 * buttons and scales them back in one after another before giving a button gamepad selection.
 * Button handlers either move on directly through AdventureManager, open a confirmation popup
 * carrying an AdventureManager action, or spawn the save or load menu.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ReusableScripts.MonoBehaviours;
using ReusableScripts.Generic;
using DataStorage;
using TMPro;

using SolroRel.Adventures;
using SolroRel.TileObjectives;
using SolroRel.Tutorials;
using SolroRel.Units;
using SolroRel.SFX;
using SolroRel.UI.Menus;

namespace SolroRel.UI
{
    public class EncounterEndPopup : MenuScript
    {
        [SerializeField]
        [Header("Background")]
        public Image _backgroundImage = default;

        [Header("Banners")]
        [SerializeField]
        private RectTransform _bannerRoot = default;
        [SerializeField]
        private GameObject _questVictoryBanner = default;
        [SerializeField]
        private GameObject _encounterVictoryBanner = default;
        [SerializeField]
        private GameObject _encounterDefeatBanner = default;

        [Header("Buttons")]
        [SerializeField]
        private GameObject _continueButton = default;
        [SerializeField]
        private GameObject _guildHallButton = default;
        [SerializeField]
        private GameObject _retreatButton = default;
        [SerializeField]
        private GameObject _saveButton = default;
        [SerializeField]
        private GameObject _loadButton = default;
        [SerializeField]
        private GameObject _replayButton = default;
        [SerializeField]
        private GameObject _restartButton = default;

        [Header("Quest Text")]
        [SerializeField]
        private RectTransform _questTextRoot = default;
        [SerializeField]
        private TextMeshProUGUI _questTitle = default;
        [SerializeField]
        private TextMeshProUGUI _questState = default;

        [Header("Canvas Groups")]
        public CanvasGroup _mainCanvasGroup = default;

        [Header("Animate Curve")]
        [SerializeField]
        protected AnimationCurve curve = default;

        [Header("Sub Menu Prefabs")]
        [SerializeField]
        private GameObject _saveMenuPrefab = default;
        [SerializeField]
        private GameObject _loadMenuPrefab = default;
        /// <summary>
        /// Parent for spawned load menus; the save window is instead moved under the enclosing
        /// Canvas.
        /// </summary>
        [SerializeField]
        private RectTransform _loadMenuWrapper = default;

        public override GameSceneMenuID MenuID { get { return GameSceneMenuID.EncounterEndPopup; } }

        private void Start()
        {
            VictoryState victoryState = GameController.Instance.VictoryState;
            bool questIsCompleted = AdventureManager.Instance.QuestIsCompleted;
            // CompletionIndex picks the ordinal shown in the encounter-victory text.
            int completionIndex = AdventureManager.Instance.CompletionIndex;

            // The background keeps its default sprite when the current tile has no loading screen
            // image.
            if (AdventureManager.Instance.CurrentTileData.LoadingScreenImage != null)
            {
                _backgroundImage.sprite = AdventureManager.Instance.CurrentTileData.LoadingScreenImage;
            }

            _questTitle.text = AdventureManager.Instance.CurrentLevelData.QuestName;

            if (victoryState == VictoryState.Victory)
            {
                if (questIsCompleted)
                {
                    QuestVictory();
                }
                else
                {
                    EncounterVictory(completionIndex);
                }
            }
            else if (victoryState == VictoryState.Defeat)
            {
                EncounterDefeat();
            }
            else
            {
                // Any other state only logs a warning, leaving banners and buttons as set up in
                // the scene, and the animation still runs.
                Debug.LogWarning(string.Format("Warning! Encounter End Popup was called but our victory state is {0}!", victoryState));
            }

            // This check comes after the layout methods, which switch the retreat button on, so
            // the tutorial can still hide it; it is skipped when no tutorial controller exists.
            if (TutorialController.Instance != null && TutorialController.Instance.AllowNavigationToGuildhall == false)
            {
                _retreatButton.gameObject.SetActive(false);
            }

            // The coroutine starts last because it reads activeSelf to choose which buttons to
            // animate.
            StartCoroutine(AnimateUIElements());
        }

        private IEnumerator AnimateUIElements()
        {
            // Scale 0.001 rather than zero, with z left at 1, makes each element nearly invisible
            // until it is scaled back to one.
            _bannerRoot.localScale = new Vector3(0.001f, 0.001f, 1f);
            _questTextRoot.localScale = new Vector3(0.001f, 0.001f, 1f);
            
            GameObject[] buttons = new GameObject[] { _continueButton, _guildHallButton, _retreatButton, _saveButton, _loadButton, _replayButton, _restartButton };
            // Reversing the list makes the restart button appear first and continue last among the
            // active buttons.
            buttons = buttons.Reverse().ToArray();
            foreach (GameObject button in buttons)
            {
                if (!button.activeSelf)
                {
                    continue;
                }

                button.transform.localScale = new Vector3(0.001f, 0.001f, 1f);
            }

            // Timing with six active buttons, as after an encounter victory: banner at 0.5 s,
            // quest text at 0.9 s, buttons every 0.1 s from 1.3 s to 1.8 s, selection at 2.1 s.
            yield return new WaitForSeconds(0.5f);

            Selvefen.Animation.Animate.Scale(_bannerRoot, Vector3.one, 0.3f, 0f, curve);
            yield return new WaitForSeconds(0.4f);
            Selvefen.Animation.Animate.Scale(_questTextRoot, Vector3.one, 0.3f, 0f, curve);
            yield return new WaitForSeconds(0.4f);
            
            foreach (GameObject button in buttons)
            {
                if (!button.activeSelf)
                {
                    continue;
                }

                Selvefen.Animation.Animate.Scale(button.transform, Vector3.one, 0.2f, 0f, curve);
                yield return new WaitForSeconds(0.1f);
            }

            yield return new WaitForSeconds(0.2f);

            // Continue is selected after an encounter victory and the guildhall button after a
            // quest victory; after a defeat neither is active and nothing is selected.
            if (_continueButton.activeSelf)
            {
                SelectButton(_continueButton);
            }
            else if (_guildHallButton.activeSelf)
            {
                SelectButton(_guildHallButton);
            }
        }

        private void SelectButton(GameObject buttonObj)
        {
            if (buttonObj == null)
            {
                return;
            }

            // Searches the object and its children, so the Button may sit on a child of the given
            // object.
            Button b = buttonObj.GetComponentInChildren<Button>();
            if (b)
            {
                b.Select();
            }
        }

        /// <summary>
        /// Quest victory offers the guildhall instead of continue or retreat; save, load, replay
        /// and restart stay available.
        /// </summary>
        private void QuestVictory()
        {
            _questVictoryBanner.SetActive(true);
            _encounterVictoryBanner.SetActive(false);
            _encounterDefeatBanner.SetActive(false);

            _continueButton.SetActive(false);
            _guildHallButton.SetActive(true);
            _retreatButton.SetActive(false);
            _saveButton.SetActive(true);
            _loadButton.SetActive(true);
            _replayButton.SetActive(true);
            _restartButton.SetActive(true);

            _questState.text = "任务完成！";
            // RGB 72, 188, 50 on the 0 to 255 scale, divided into Unity's 0 to 1 range.
            _questState.color = new Color(72f/255f, 188f/255f, 50f/255f);

            AudioController.PlayHeroVictory();
        }

        private void EncounterVictory(int encounterIndex)
        {
            _questVictoryBanner.SetActive(false);
            _encounterVictoryBanner.SetActive(true);
            _encounterDefeatBanner.SetActive(false);

            // A won encounter offers continue and retreat but not the guildhall.
            _continueButton.SetActive(true);
            _guildHallButton.SetActive(false);
            _retreatButton.SetActive(true);
            _saveButton.SetActive(true);
            _loadButton.SetActive(true);
            _replayButton.SetActive(true);
            _restartButton.SetActive(true);

            // The ordinal from GetEncounterNumberText is prefixed to the encounter-complete text.
            _questState.text = string.Format("{0}遭遇战完成！", GetEncounterNumberText(encounterIndex));
            _questState.color = new Color(72f/255f, 188f/255f, 50f/255f);

            AudioController.PlayHeroVictory();
        }

        private void EncounterDefeat()
        {
            _questVictoryBanner.SetActive(false);
            _encounterVictoryBanner.SetActive(false);
            _encounterDefeatBanner.SetActive(true);

            // After a defeat only retreat, load, replay and restart remain; saving is hidden.
            _continueButton.SetActive(false);
            _guildHallButton.SetActive(false);
            _retreatButton.SetActive(true);
            _saveButton.SetActive(false);
            _loadButton.SetActive(true);
            _replayButton.SetActive(true);
            _restartButton.SetActive(true);

            _questState.text = "遭遇战失败";
            _questState.color = new Color(201f/255f, 27f/255f, 27f/255f);

            // Defeat plays the Consul victory cue rather than the hero one.
            AudioController.PlayConsulVictory();
        }

        private string GetEncounterNumberText(int encounterIndex)
        {
            // Indices 0 to 9 map to ordinal words for the first through tenth encounter.
            switch (encounterIndex)
            {
                case 0: return "第一次";
                case 1: return "第二次";
                case 2: return "第三次";
                case 3: return "第四次";
                case 4: return "第五次";
                case 5: return "第六次";
                case 6: return "第七次";
                case 7: return "第八次";
                case 8: return "第九次";
                case 9: return "第十次";

                default: break;
            }
            // Any other index yields an empty prefix, so the result text shows only the completion
            // phrase.
            return string.Empty;
        }

        private void ContinueToNextEncounter()
        {
            SingletonMonoBehaviour<AdventureManager>.Instance.ContinueToNextEncounter();
        }

        private void ContinueToGuildhall()
        {
            SingletonMonoBehaviour<AdventureManager>.Instance.ContinueToGuildhall();
        }

        private void ShowRestartQuestConfirmation()
        {
            // The matching AdventureManager method is passed as a delegate, with null as the last
            // argument; the same pattern serves the replay, retreat and main menu prompts.
            GameSceneMenuController.ShowConfirmationPopup("确定重新开始整个任务?\n(将会丢失所有进度)", SingletonMonoBehaviour<AdventureManager>.Instance.RestartQuest, null);
        }

        private void ShowReplayEncounterConfirmation()
        {
            GameSceneMenuController.ShowConfirmationPopup("确定重新开始该遭遇战?", SingletonMonoBehaviour<AdventureManager>.Instance.ReplayLastEncounter, null);
        }

        private void ShowReturnToGuildhallConfirmation()
        {
            GameSceneMenuController.ShowConfirmationPopup("确定放弃该任务?\n(将会丢失所有进度)", SingletonMonoBehaviour<AdventureManager>.Instance.RetreatToGuildhall, null);
        }

        private void ShowMainMenuConfirmation()
        {
            GameSceneMenuController.ShowConfirmationPopup("确定退至主菜单?\n(将会丢失所有进度)", SingletonMonoBehaviour<AdventureManager>.Instance.ExitToMainMenu, null);
        }

        public void ContinueButtonPressed()
        {
            ContinueToNextEncounter();
        }

        public void GuildHallButtonPressed()
        {
            ContinueToGuildhall();
        }

        public void RetreatButtonPressed()
        {
            ShowReturnToGuildhallConfirmation();
        }

        public void SaveButtonPressed()
        {
            // The SaveWindow may sit on a child of the prefab root; it is initialized with the
            // active profile, then its window object is moved under the nearest parent Canvas
            // without keeping world position.
            SavingLoading.Saving.SaveWindow saveWindow = Instantiate(_saveMenuPrefab).GetComponentInChildren<SavingLoading.Saving.SaveWindow>();
            saveWindow.Initialize(ProfileManagement.Instance.CurrentActiveProfile);
            saveWindow.SaveWindowGameObject.transform.SetParent(GetComponentInParent<Canvas>().transform, false);
        }

        public void LoadButtonPressed()
        {
            GameObject loadMenu = Instantiate(_loadMenuPrefab);
            loadMenu.transform.SetParent(_loadMenuWrapper, false);
            // The load menu is parented to the wrapper before LoadingScreenManager is initialized
            // with false.
            loadMenu.GetComponent<SavingLoading.Loading.LoadingScreenManager>().Initialize(false);
        }

        public void ReplayEncounterButtonPressed()
        {
            ShowReplayEncounterConfirmation();
        }

        public void RestartQuestButtonPressed()
        {
            ShowRestartQuestConfirmation();
        }

        public void MainMenuButtonPressed()
        {
            ShowMainMenuConfirmation();
        }

        public override void GamepadConfirm()
        {
            // None
        }

        public override void Show()
        {
            // Alpha is reset to zero first so every Show fades in from transparent over 0.3 s.
            _mainCanvasGroup.alpha = 0f;
            Selvefen.Animation.Animate.Alpha(_mainCanvasGroup, 1f, 0.3f, 0f);
        }

        public override void Hide()
        {
        }

        public override void SetToNonInteractable()
        {
        }

        public override void CloseAndDestroy()
        {
            Destroy(gameObject);
        }
    }
}
