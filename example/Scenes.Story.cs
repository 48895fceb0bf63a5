using System;
using CharacterData.Hero;
using Loot;
using SolroRel;
using SolroRel.Adventures;
using SolroRel.Story;
using SolroRel.TileObjectives;
using SolroRel.UI;
using SolroRel.Units;
using UnityEngine;
using UnityEngine.UI;
using static Example.Inspector;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>The environment scenes of The Ferry Crossing, whose tiles tell a story.</summary>
        static void RegisterStoryScenes()
        {
            Engine.RegisterScene("Ferry Landing", BuildFerryLanding);
            Engine.RegisterScene("Far Bank", BuildFarBank);
        }

        /// <summary>
        /// The game scene's part of the story: the root that the story controller puts a tile's story modules under,
        /// and the story menu that a module opens while it plays, which hands it the mouse's presses.
        /// </summary>
        static void StoryParts(Transform canvas, GameObject controllers)
        {
            controllers.GetComponent<StoryController>().Set("_storyModuleRoot", Element("Story", canvas, 0, 300, 800, 600).transform);
            var wrapper = Engine.CreatePrefab("Story Module Wrapper");
            wrapper.AddComponent<StoryModuleMenuWrapper>();
            controllers.GetComponent<GameSceneMenuController>().Set("_storyModuleWrapperPrefab", wrapper);
        }

        /// <summary>
        /// The Ferry Crossing's first tile, the landing: the ferryman's story before the encounter (a stranger joins,
        /// is named, and the party splits into the ferry's crew and the landing's guard), the ferry bell, whose ringing
        /// wins the encounter, and a story after it.
        /// </summary>
        static void BuildFerryLanding()
        {
            var environment = new GameObject("Environment");
            var bell = Interactable(environment.transform, "Ferry Bell", new GridPoint(0, 0));
            var objectives = EnvironmentObjectives(environment.transform, false);
            TileObjective(objectives, "Ring the Ferry Bell",
                Requirement(ObjectiveRequirementType.InteractWithObjects, "Ring the bell by the landing", 1, null, bell),
                VictoryState.Victory);

            var corwin = Resources.Load<HeroUnitData>("Hero Assets/Hero Data/Corwin (5b8e2c41-93d7-4f0a-b6e2-2a7c1d9e4f63)");
            var ferryman = Resources.Load<ActorData>("Story Actors/Ferryman");
            var before = StoryModulePrefab("Ferry Landing Story", out var next);
            var arrival = StorySlide(before, "Arrival", true);
            StoryActor(arrival, "Ferryman", ferryman, 450);
            StoryActor(arrival, "Hero", Resources.Load<ActorData>("Story Actors/Party Member 1"), 150);
            StoryDialog(arrival, ferryman, "Kobolds cut my ferry loose, [0], and my boy is on the far bank.");
            var reeds = StorySlide(before, "Reeds", true);
            StoryActor(reeds, "Hero", Resources.Load<ActorData>("Story Actors/Party Member 2"), 150);
            StoryDialog(reeds, Resources.Load<ActorData>("Story Actors/Party Member 2"), "Someone is hiding in the reeds, [0].");

            var stranger = StorySlide(before, "Stranger", false, false);
            StoryActor(stranger, "Stranger", Resources.Load<ActorData>("Story Actors/Corwin"), 450);
            StoryDialog(stranger, ferryman, "A temple guard! He kept the kobolds off my boat. Take him along, and this draught.");
            var reward = Element("Reward", stranger.transform, 300, 200).AddComponent<StoryRewardScript>()
                .Set("_heroUnlocksData", new HeroUnlocksData().Set("_unlockedHeroes", new[] { new GameHeroData().Set("_baseHeroData", corwin) }))
                .Set("_lootRewards", new[] { Resources.Load<LootItemData>("Consumable Items/Healing Draught (7a1d0c3e-2f4b-4e6a-8b01-1c2d3e4f5a06)") });
            var accept = Button("Take Him Along", reward.transform, (Action)reward.AddRewardToAdventureManager, 300, 200);
            accept.onClick.AddPersistentListener(next);

            var naming = StorySlide(before, "Naming", false, false);
            StoryDialog(naming, Resources.Load<ActorData>("Story Actors/Corwin"), "The guard will not give his name. What do you call him?");
            var namer = Element("Name Entry", naming.transform, 300, 200).AddComponent<CharacterNamingScript>();
            var input = Element("Input", namer.transform, 300, 200).AddComponent<InputField>();
            input.onValueChanged.AddPersistentListener((Action<string>)namer.NameStringChanged);
            namer.Set("_heroToName", corwin)
                .Set("_displayText", Label("Name", namer.transform, string.Empty, 300, 230))
                .Set("_placeholderText", Element("Placeholder", input.transform, 300, 200).AddComponent<Text>())
                .Set("_inputField", input);
            Button("Confirm", namer.transform, (Action)namer.ConfirmCharacterName, 300, 170).onClick.AddPersistentListener(next);

            var split = StorySlide(before, "Split", false, false);
            StoryDialog(split, ferryman, "The ferry takes two. Who crosses, and who keeps the landing?");
            PartySplit(split.transform);

            var after = StoryModulePrefab("Ferry Landing After", out _);
            var pushOff = StorySlide(after, "Push Off", true);
            StoryActor(pushOff, "Ferryman", ferryman, 450);
            StoryDialog(pushOff, ferryman, "The bell! [Corwin], the ferry is yours; the landing will hold.");

            environment.AddComponent<TileStoryScript>()
                .Set("_preEncounterStoryModule", before.gameObject)
                .Set("_postEncounterStoryModule", after.gameObject);
        }

        /// <summary>
        /// The second tile, the far bank, which only the ferry's crew reaches: mooring the ferry tells a story in the
        /// middle of the encounter, and ringing the far bell wins it.
        /// </summary>
        static void BuildFarBank()
        {
            var environment = new GameObject("Environment");
            var story = environment.AddComponent<TileStoryScript>();
            var post = Interactable(environment.transform, "Mooring Post", new GridPoint(0, 1));
            var bell = Interactable(environment.transform, "Far Bell", new GridPoint(0, 2));
            var objectives = EnvironmentObjectives(environment.transform, false);
            var moor = TileObjective(objectives, "Moor the Ferry",
                Requirement(ObjectiveRequirementType.InteractWithObjects, "Tie the ferry to the post", 1, null, post),
                VictoryState.None, true);
            TileObjective(objectives, "Ring the Far Bell",
                Requirement(ObjectiveRequirementType.InteractWithObjects, "Ring the bell on the far bank", 1, null, bell),
                VictoryState.Victory);

            var moored = StoryModulePrefab("Far Bank Moored", out _);
            var slide = StorySlide(moored, "Moored", true);
            StoryActor(slide, "Hero", Resources.Load<ActorData>("Story Actors/Party Member 1"), 150);
            StoryDialog(slide, Resources.Load<ActorData>("Story Actors/Party Member 1"), "The ferry is tied. Ring the bell, and the landing will know we crossed.");
            var moorEvent = new UnityEngine.Events.UnityEvent();
            moorEvent.AddPersistentListener((Action<GameObject>)story.TriggerStoryModule, moored.gameObject);
            moor.Set("triggerOnComplete", moorEvent);
        }

        /// <summary>
        /// A story module: its slides, added after, and the navigation buttons (next, back, skip), which the module
        /// shows as a slide allows. The module's ShowNextSlide is handed out for the slides' own buttons.
        /// </summary>
        static StoryModule StoryModulePrefab(string name, out Action next)
        {
            var prefab = Engine.CreatePrefab(name);
            var module = prefab.AddComponent<StoryModule>();
            var navigation = Element("Navigation", prefab.transform, 300, 60, 300, 30);
            module.Set("_navButtonsCanvasGroup", navigation.AddComponent<CanvasGroup>())
                .Set("_forwardButton", Button("Next", navigation.transform, (Action)module.ShowNextSlide, 600, 60).gameObject)
                .Set("_backwardButton", Button("Back", navigation.transform, (Action)module.ShowPreviousSlide, 100, 60).gameObject)
                .Set("_skipButton", Button("Skip", navigation.transform, (Action)module.SkipStoryModule, 700, 560).gameObject);
            next = module.ShowNextSlide;
            return module;
        }

        /// <summary>A slide of a module, with its background.</summary>
        static StorySlideScript StorySlide(StoryModule module, string name, bool canBeSkipped, bool showNavigationButtons = true)
        {
            var slide = Element(name, module.transform, 0, 300, 800, 600);
            var background = Element("Background", slide.transform, 0, 300, 800, 600);
            background.AddComponent<Image>().sprite = Placeholder(module.name + " " + name);
            background.AddComponent<CanvasGroup>();
            background.AddComponent<StoryBackground>().Set("_fadeIn", true);
            return slide.AddComponent<StorySlideScript>()
                .Set("_canBeSkipped", canBeSkipped)
                .Set("_showNavigationButtons", showNavigationButtons);
        }

        /// <summary>An actor of a slide, who comes in from the side it stands on.</summary>
        static void StoryActor(StorySlideScript slide, string name, ActorData actor, float x)
        {
            var go = Element(name, slide.transform, x, 350, 200, 300);
            go.AddComponent<Image>();
            go.AddComponent<CanvasGroup>();
            go.AddComponent<ActorScript>()
                .Set("_actorData", actor)
                .Set(x < 400 ? "_enterLeft" : "_enterRight", true)
                .Set("_initialFacing", x < 400 ? ActorFacing.Right : ActorFacing.Left)
                .Set("_facing", x < 400 ? ActorFacing.Right : ActorFacing.Left)
                .Set("_emotion", ActorEmotion.Neutral);
        }

        /// <summary>The slide's dialog box: who speaks (a name plate, left out when nobody does) and what is said.</summary>
        static void StoryDialog(StorySlideScript slide, ActorData speaker, string text)
        {
            var box = Element("Dialog", slide.transform, 100, 120, 600, 100);
            var nameBox = Element("Name Box", box.transform, 100, 160);
            var said = Label("Text", box.transform, text, 100, 120);
            box.AddComponent<NormalDialogBox>()
                .Set("_actorData", speaker)
                .Set("_dialogText", said)
                .Set("_dialogTextCanvasGroup", said.gameObject.AddComponent<CanvasGroup>())
                .Set("_nameBox", nameBox)
                .Set("_nameText", Label("Name", nameBox.transform, string.Empty, 100, 160));
        }

        /// <summary>
        /// The party split: a card per hero, dragged with the mouse into a slot of the ferry's party (two) or the
        /// landing's (one), and a confirm button that counts the heroes assigned until every one is.
        /// </summary>
        static void PartySplit(Transform slide)
        {
            var panel = Element("Party Split", slide, 100, 300, 600, 300);
            var controller = panel.AddComponent<PartySplitController>();
            var confirm = Button("Confirm", panel.transform, (Action)controller.ConfirmButtonPressed, 300, 150);
            var dragIcon = Element("Drag Icon", panel.transform, 0, 0, 64, 64).AddComponent<Image>();
            controller.Set("_availableHeroPrefab", AvailableHeroPrefab())
                .Set("_availableHeroRoot", Element("Heroes", panel.transform, 100, 400).transform)
                .Set("_incomingPartyIDs", new[] { PartyID.All })
                .Set("_confirmButtonText", confirm.GetComponentInChildren<TMPro.TextMeshProUGUI>())
                .Set("_confirmButton", confirm)
                .Set("_heroDragIcon", dragIcon);
            var slot = AssignedHeroSlotPrefab();
            foreach (var (name, party, color, size, x) in new[] { ("Ferry", PartyID.GroupA, Color.cyan, 2, 150f), ("Landing", PartyID.GroupB, Color.yellow, 1, 450f) })
            {
                var box = Element(name, panel.transform, x, 250, 200, 100);
                box.AddComponent<PartyBox>()
                    .Set("_partyID", party)
                    .Set("_partyColor", color)
                    .Set("_partySize", size)
                    .Set("_assignedHeroSlotPrefab", slot)
                    .Set("_partyName", Label("Party Name", box.transform, name, x, 290));
            }
        }

        /// <summary>A hero to assign: portrait, name, level and the colour of the party given; lit while the pointer is over it.</summary>
        static GameObject AvailableHeroPrefab()
        {
            var prefab = Engine.CreatePrefab("Available Hero");
            var highlight = Element("Highlight", prefab.transform).AddComponent<Image>();
            highlight.gameObject.SetActive(false);
            prefab.AddComponent<AvailableHero>()
                .Set("_heroName", Label("Name", prefab.transform, string.Empty, 0, -20))
                .Set("_heroLevel", Label("Level", prefab.transform, string.Empty, 0, -40))
                .Set("_heroImage", prefab.AddComponent<Image>())
                .Set("_heroPartyColor", Element("Party Color", prefab.transform).AddComponent<Image>())
                .Set("_mouseOverHighlight", highlight);
            return prefab;
        }

        /// <summary>A party's slot: empty, or the portrait of the hero assigned; lit while the pointer is over it.</summary>
        static GameObject AssignedHeroSlotPrefab()
        {
            var prefab = Engine.CreatePrefab("Assigned Hero Slot");
            prefab.AddComponent<Image>().sprite = Placeholder("Empty Slot");
            prefab.AddComponent<AssignedHeroSlot>()
                .Set("_heroImage", Element("Hero", prefab.transform).AddComponent<Image>())
                .Set("_mouseOverHighlight", Element("Highlight", prefab.transform).AddComponent<Image>());
            return prefab;
        }
    }
}
