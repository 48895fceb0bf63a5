using System;
using Glossary;
using GuildHall.Loading;
using GuildHall.Saving;
using Meta;
using ModalWindow;
using SavingLoading.Saving;
using TMPro;
using UnityEngine;
using static Example.Inspector;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>The guild hall's menu: save, load, the glossary and the way back to the main menu.</summary>
        static void BuildGuildHall()
        {
            var canvas = Canvas();
            var saving = canvas.gameObject.AddComponent<CreateSavingScreen>()
                .Set("_parentObject", canvas)
                .Set("_savingScreenPrefab", SaveScreenPrefab());
            Button("Save", canvas, (Action)saving.CreateScreen, 20, 560);

            var loadingWindow = Engine.CreatePrefab("Load Screen");
            var loadingManager = loadingWindow.AddComponent<MetaLoadingScreenManager>().Set("_windowParentObject", loadingWindow);
            LoadScreenContents(loadingWindow, (Action)loadingManager.CloseWindow);
            var loading = canvas.gameObject.AddComponent<CreateLoadingScreen>()
                .Set("_parentObject", canvas)
                .Set("_loadingScreenPrefab", loadingWindow);
            Button("Load", canvas, (Action)loading.CreateScreen, 20, 520);

            var glossary = canvas.gameObject.AddComponent<GlossaryInstantiation>().Set("_glossaryPrefab", GlossaryPrefab());
            Button("Glossary", canvas, (Action)glossary.ShowGlossary, 20, 480);

            var mainMenu = canvas.gameObject.AddComponent<MainMenuNavigationButton>()
                .Set("_modalWindowPrefab", ModalWindowPrefab())
                .Set("_modalWindowButtonPrefab", ModalWindowButtonPrefab());
            Button("Main Menu", canvas, (Action)mainMenu.ShowMainMenuModalWindow, 20, 440);
        }

        static GameObject SaveScreenPrefab()
        {
            var window = Engine.CreatePrefab("Save Screen");
            var slots = Element("Save Slots", window.transform, 200, 500);
            var manager = window.AddComponent<MetaSavingScreenManager>()
                .Set("_saveSlotButtonPrefab", SaveSlotButtonPrefab())
                .Set("_saveSlotParent", slots.transform)
                .Set("_windowParent", window);
            Button("Close", window.transform, (Action)manager.CloseWindow, 200, 560);
            return window;
        }

        static GameObject SaveSlotButtonPrefab()
        {
            var prefab = Engine.CreatePrefab("Save Slot Button");
            prefab.AddComponent<UnityEngine.UI.Image>();
            prefab.AddComponent<SaveSlotButton>()
                .Set("_saveSlotNameText", Label("Name", prefab.transform, string.Empty))
                .Set("_saveTimeText", Label("Time", prefab.transform, string.Empty));
            return prefab;
        }

        static GameObject ModalWindowPrefab()
        {
            var window = Engine.CreatePrefab("Modal Window");
            window.AddComponent<ModalWindow.ModalWindow>()
                .Set("_titleText", Label("Title", window.transform, string.Empty, 300, 400))
                .Set("_bodyText", Label("Body", window.transform, string.Empty, 300, 360))
                .Set("_buttonsParent", Element("Buttons", window.transform, 300, 320).transform);
            return window;
        }

        static GameObject ModalWindowButtonPrefab()
        {
            var prefab = ButtonPrefab("Modal Window Button");
            prefab.AddComponent<ModalWindowButton>()
                .Set("_button", prefab.GetComponent<UnityEngine.UI.Button>())
                .Set("_buttonTitleText", prefab.GetComponentInChildren<TextMeshProUGUI>());
            return prefab;
        }

        /// <summary>The glossary window: the three category tabs, the entries of the one chosen and the entry shown.</summary>
        static GameObject GlossaryPrefab()
        {
            var window = Engine.CreatePrefab("Glossary");
            var manager = window.AddComponent<GlossaryWindowManager>();
            Button("Close", window.transform, (Action)manager.CloseWindow, 200, 560);

            var section = Element("Entry", window.transform, 500, 400).AddComponent<GlossarySection>();
            section.Set("_titleText", Label("Title", section.transform, string.Empty, 500, 400))
                .Set("_descriptionText", Label("Description", section.transform, string.Empty, 500, 360))
                .Set("_topImage", Element("Top Image", section.transform, 500, 440).AddComponent<UnityEngine.UI.Image>())
                .Set("_bottomImage", Element("Bottom Image", section.transform, 500, 320).AddComponent<UnityEngine.UI.Image>());

            var itemPrefab = ButtonPrefab("Glossary Item");
            itemPrefab.AddComponent<GlossaryListItem>().Set("_text", itemPrefab.GetComponentInChildren<TextMeshProUGUI>());

            var list = Element("Entries", window.transform, 200, 400).AddComponent<GlossaryItemListManager>();
            var selected = new UnityEvent.GlossaryDataEvent();
            selected.AddPersistentListener((Action<GlossaryData>)section.GlossaryItemSelected);
            list.Set("_glossaryItemPrefab", itemPrefab)
                .Set("_glossaryItemsParent", list.transform)
                .Set("_startingCategory", GlossaryCategory.Glossary)
                .Set("_onGlossaryItemSelected", selected)
                .Set("_glossaryButton", Button("Glossary", window.transform, (Action<int>)list.SwitchFilter, 200, 520, (int)GlossaryCategory.Glossary))
                .Set("_tipsButton", Button("Tips", window.transform, (Action<int>)list.SwitchFilter, 370, 520, (int)GlossaryCategory.Tips))
                .Set("_loreButton", Button("Lore", window.transform, (Action<int>)list.SwitchFilter, 540, 520, (int)GlossaryCategory.Lore));
            return window;
        }
    }
}
