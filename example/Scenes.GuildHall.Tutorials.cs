using System;
using GuildHall.Communications.Animation;
using GuildHall.SoundManager;
using GuildHall.Tutorial;
using UnityEngine;
using UnityEngine.UI;
using static Example.Inspector;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// The hall's tutorial pop-ups, each shown the first time the player arrives on its screen: the hall's own as
        /// it opens (when the map registers its quests), the others when the camera shows their screen's panel.
        /// </summary>
        static void GuildHallTutorials(Transform canvas, UnityEngine.Events.UnityEventBase hallOpened)
        {
            var window = TutorialWindowPrefab();
            var tutorials = Element("Tutorials", canvas, 0, 0).transform;

            hallOpened.AddPersistentListener((Action)Tutorial<MetaTutorialTrigger>(tutorials, "Guild Hall", window).ShowTutorialWindow);
            ShownBy<QuestMapAnimationCommunication>(Tutorial<QuestSelectionTutorialTrigger>(tutorials, "Quest Selection", window));
            ShownBy<HeroSelectionAnimationCommunication>(Tutorial<HeroSelectionTutorialTrigger>(tutorials, "Hero Selection", window));
            ShownBy<HeroInformationAnimationCommunication>(Tutorial<HeroBuilderTutorialTrigger>(tutorials, "Hero Builder", window));
            ShownBy<BackpackEquipAnimationCommunication>(Tutorial<ItemBarTutorialTrigger>(tutorials, "Item Bar", window));
        }

        static TutorialTrigger Tutorial<TTrigger>(Transform parent, string title, GameObject window) where TTrigger : TutorialTrigger
        {
            return Element(title + " Tutorial", parent).AddComponent<TTrigger>()
                .Set("_tutorialWindowTitle", title)
                .Set("_tutorialSprite", Placeholder(title + " Tutorial"))
                .Set("_tutorialWindowPrefab", window);
        }

        /// <summary>The show event of a screen's panel, as its animation receiver raises it, shows the screen's tutorial.</summary>
        static void ShownBy<TAnimation>(TutorialTrigger trigger) where TAnimation : ShowHideAnimationReceiver
        {
            var receiver = trigger.gameObject.AddComponent<TAnimation>();
            Event(receiver, "_onShow")
                .AddPersistentListener((Action)trigger.ShowTutorialWindow);
        }

        /// <summary>The tutorial window: a canvas of its own with the title, the picture and a close button.</summary>
        static GameObject TutorialWindowPrefab()
        {
            var window = Engine.CreatePrefab("Tutorial Window");
            window.AddComponent<Canvas>();
            var manager = window.AddComponent<TutorialWindowManager>()
                .Set("_tutorialParentObject", window)
                .Set("_tutorialWindowTitleText", Label("Title", window.transform, string.Empty, 300, 500))
                .Set("_tutorialImage", Element("Picture", window.transform, 300, 400).AddComponent<Image>());
            Button("Close", window.transform, (Action)manager.CloseWindow, 300, 300);
            return window;
        }

        /// <summary>The click of the hall's buttons: the navigation bar and the menu.</summary>
        static void GuildHallSounds(Transform canvas)
        {
            var click = new AudioClip { name = "Button Click" };
            foreach (var bar in new[] { "Navigation", "Menu" })
                foreach (var button in canvas.Find(bar).GetComponentsInChildren<Button>(true))
                {
                    var sound = button.gameObject.AddComponent<PlaySound>().Set("_soundClip", click);
                    button.onClick.AddPersistentListener((Action)sound.Play);
                }
        }
    }
}
