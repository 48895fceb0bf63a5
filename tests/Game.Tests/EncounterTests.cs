/*
 * Drives a full game run to the first tile of The Old Mill, Mill Road, and checks the loading
 * screen, the board, the hero formation, the turn order, camera focus, menu input blocking,
 * pathfinding and grid arithmetic. Most tests open a GameRun in a using block, reach the formation
 * through EnterMillRoad, issue typed commands through Do, read the printed scene dump and end by
 * asserting that nothing was logged as an error. The turn and camera tests seed Unity's random
 * generator before Ready so that the initiative roll repeats. The grid arithmetic test needs no
 * run at all.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CharacterData.Hero;
using DataStorage.Heroes;
using Example;
using SolroRel;
using SolroRel.CameraSystem;
using SolroRel.GridSystem;
using SolroRel.Pathfinding;
using SolroRel.TurnOrderSystem;
using SolroRel.UI;
using SolroRel.Units;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class EncounterTests
    {
        /// <summary>
        /// Typed command that presses the formation's Ready button; the seeded tests call
        /// Random.InitState just before it so the order it leads to is the same on every run.
        /// </summary>
        const string Ready = "click Canvas/Hero Formation/Ready";
        /// <summary>
        /// Mill Road's wall squares: the board test expects no square script on them and the path
        /// test expects no path step on them.
        /// </summary>
        static readonly GridPoint[] Walls = { new GridPoint(3, 2), new GridPoint(3, 3), new GridPoint(6, 4), new GridPoint(6, 5), new GridPoint(7, 4) };

        /// <summary>
        /// Name of a board square as the scene dump prints it, so Square(1, 2) gives "Board/Square
        /// Normal (1, 2)".
        /// </summary>
        static string Square(int x, int y) { return string.Format("Board/Square Normal ({0}, {1})", x, y); }

        /// <summary>From the start to the hero formation on The Old Mill's first tile, Mill Road.</summary>
        static void EnterMillRoad(GameRun game)
        {
            game.EnterGuildHall();
            game.StartOldMill();
            game.RunUntilScene(Scenes.Game);
            // Two more frames run after the Game scene becomes active, and every caller reads the
            // board and formation only after them.
            game.Do("frames 2");
        }

        [Fact]
        public void LoadingScreenShowsTheTileBeforeTheGameSceneLoads()
        {
            using (var game = new GameRun())
            {
                game.EnterGuildHall();
                game.StartOldMill();
                // StartOldMill returns once LoadingScene is active, so this dump is the loading
                // screen's and not the Game scene's.
                string shown = game.Do("show");
                Assert.StartsWith("scenes: LoadingScene (active);", shown);
                Assert.Contains("Canvas/Tile Info/Tile Name \"Mill Road\"", shown);
                Assert.Contains("Canvas/Tile Info/Tile Description \"Kobolds hold the road to the mill.\"", shown);
                Assert.Contains("Canvas/Background [image Mill Road Loading,", shown);
                Assert.DoesNotContain("Canvas/Logo", shown);
                Assert.Empty(game.Errors);
            }
        }

        [Fact]
        public void BoardHasASquareOnEachNormalSquareOfTheTileAndNoneOnItsWallsOrGaps()
        {
            using (var game = new GameRun())
            {
                EnterMillRoad(game);
                // The closed squares are the five walls plus the gap at (7, 0).
                var closed = Walls.Concat(new[] { new GridPoint(7, 0) }).ToList();
                // The scan covers the whole 8 by 6 tile: a closed square must have no script, and
                // any other must report its own grid point and sit one world unit per square, with
                // grid y mapped to world z, so (2, 5) lies at (2, 0, 5).
                for (int x = 0; x < 8; x++)
                    for (int y = 0; y < 6; y++)
                    {
                        var square = DungeonController.GetSquareScript(x, y);
                        if (closed.Contains(new GridPoint(x, y))) Assert.Null(square);
                        else Assert.Equal((new GridPoint(x, y), new Vector3(x, 0f, y)), (square.GridPoint, square.WorldPos));
                    }
                Assert.Empty(game.Errors);
            }
        }

        [Fact]
        public void HeroesStandOnTheirTokensAndAHeroBeyondTheTokensIsLeftOut()
        {
            using (var game = new GameRun())
            {
                game.EnterGuildHall();
                // A third hero is added before the adventure starts. Mill Road has tokens only at
                // (1, 2) and (1, 3), so Corwin gets no square, a warning is logged and he never
                // appears in the dump.
                HeroList.Instance.AddHeroToRegistry(Resources.Load<HeroUnitData>("Hero Assets/Hero Data/Corwin (5b8e2c41-93d7-4f0a-b6e2-2a7c1d9e4f63)"), "Corwin");
                game.StartOldMill();
                game.RunUntilScene(Scenes.Game);
                string shown = game.Do("frames 2", "show");
                Assert.Contains(Square(1, 2) + " [square, Brannoc]", shown);
                Assert.Contains(Square(1, 3) + " [square, Ysolde]", shown);
                Assert.DoesNotContain("Corwin", shown);
                Assert.Contains("Warning! Could not spawn Corwin because no valid starting positions were found!", game.Warnings);
                Assert.Empty(game.Errors);
            }
        }

        [Fact]
        public void FormationSwapsTwoHeroesAndADropOutsideItsSquaresSnapsBack()
        {
            using (var game = new GameRun())
            {
                EnterMillRoad(game);
                // Dropping Brannoc on Ysolde's token square swaps the two heroes.
                string shown = game.Do("drag Brannoc " + Square(1, 3), "show");
                Assert.Contains(Square(1, 2) + " [square, Ysolde]", shown);
                Assert.Contains(Square(1, 3) + " [square, Brannoc]", shown);

                // The second drop is on (2, 3), which holds no token: Brannoc goes back to (1, 3),
                // both in the dump and in his transform.
                shown = game.Do("frames 30", "drag Brannoc " + Square(2, 3), "show");
                Assert.Contains(Square(1, 3) + " [square, Brannoc]", shown);
                Assert.DoesNotContain(Square(2, 3) + " [square", shown);
                Assert.Equal(new Vector3(1f, 0f, 3f), GameObject.Find("Brannoc").transform.position);
                Assert.Empty(game.Errors);
            }
        }

        [Fact]
        public void TurnOrderFollowsInitiativeAndPassesOverAGroupThatHasActed()
        {
            using (var game = new GameRun())
            {
                EnterMillRoad(game);
                // Seed 4 makes a hero's group take the first turn.
                Random.InitState(4); // a hero rolls the first turn
                game.Do(Ready);
                // The index is read right after Ready, before the activation phase below moves it.
                int firstTurn = TurnOrder.Instance.CurrentTurnIndex;
                // The private turn queue is read by reflection. The asserts then check that
                // initiative values fall from front to back, and that the bar's icons, sorted left
                // to right by anchored x, match the queue one to one by name.
                var queue = (List<TurnOrderToken>)typeof(TurnOrder).GetField("_turnQueue", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(TurnOrder.Instance);
                Assert.Equal(queue.Select(t => t.InitiativeValue).OrderByDescending(v => v), queue.Select(t => t.InitiativeValue));
                var bar = Object.FindObjectsOfType<TurnOrderUIIcon>().OrderBy(icon => ((RectTransform)icon.transform).anchoredPosition.x);
                Assert.Equal(queue.Select(t => "Turn Order - " + t.GroupType), bar.Select(icon => icon.name));

                // The groups of the second token's kind have all acted: from the first token the turn passes over them.
                var acted = queue[1].GroupType;
                // Every unit gets fresh turn properties, and those in the second token's group
                // type are then marked as done, so only that type counts as having acted.
                foreach (var unit in UnitController.Instance.GetAllUnits())
                {
                    unit.ResetTurnProperties();
                    if (unit.UnitGroup.Type == acted) unit.ActivationComplete();
                }
                TurnOrder.Instance.StartUnitActivationPhase();
                TurnOrder.Instance.ForceNextTurn();
                // The expected turn is the first token after index 0 whose group type differs from
                // the acted one; for a queue Heroes, Consul, Consul, Heroes it is 3.
                Assert.Equal(queue.FindIndex(1, t => t.GroupType != acted), TurnOrder.Instance.CurrentTurnIndex);
                Assert.Equal(0, firstTurn); // at the round's start every group can act: the first turn is the first token's
                Assert.Empty(game.Errors);
            }
        }

        [Fact]
        public void CameraFollowsTheActiveUnitOnlyWhenTheFocusSettingAllowsIt()
        {
            // The test runs twice, each time on its own GameRun: once with the default camera
            // focus and once with Active Unit focus chosen in the options menu.
            foreach (bool followAnyUnit in new[] { false, true })
                using (var game = new GameRun())
                {
                    game.RunUntilScene(Scenes.MainMenu);
                    // The options menu needs a frame to be created before its Camera Focus choice
                    // can be clicked; the choice is confirmed in the main menu before the guild
                    // hall is entered.
                    if (followAnyUnit) game.Do("click Canvas/Options", "frames 1", "click Options Menu(Clone)/Camera Focus/Active Unit", "click Options Menu(Clone)/Confirm");
                    EnterMillRoad(game);
                    Random.InitState(1); // the kobolds' squads roll the first turns
                    // After Ready, 240 frames pass, the dice are auto assigned and 60 more frames
                    // run before the active unit is read, which seed 1 makes a kobold of the
                    // Consul side.
                    game.Do(Ready, "frames 240", "click Canvas/Dice Assignment/Dice Assignment Panel(Clone)/Auto Assign", "frames 60");
                    var kobold = UnitController.GetActiveUnit();
                    Assert.Equal(Allegiance.Consul, kobold.Allegiance);
                    var pivot = SimpleCameraControls.Instance.cameraPivot.position;
                    // With Active Unit focus the pivot must end within 2 units of the kobold; with
                    // the default it stays at the origin.
                    if (followAnyUnit) Assert.True(Vector3.Distance(pivot, kobold.transform.position) < 2f);
                    else Assert.Equal(Vector3.zero, pivot);
                    Assert.Empty(game.Errors);
                }
        }

        [Fact]
        public void BoardInputReachesTheFormationOnlyWhenNoMenuIsOpen()
        {
            using (var game = new GameRun())
            {
                EnterMillRoad(game);
                // While the popup is open the drag must not swap the heroes: Brannoc stays on (1,
                // 2). Both callbacks do nothing.
                GameSceneMenuController.ShowConfirmationPopup("Leave Mill Road?", () => { }, () => { });
                Assert.Contains(Square(1, 2) + " [square, Brannoc]", game.Do("drag Brannoc " + Square(1, 3), "show"));

                // After Cancel and 30 frames the same drag does swap them.
                string shown = game.Do("click Canvas/Menus/Confirmation Popup/Box/Cancel", "frames 30", "drag Brannoc " + Square(1, 3), "show");
                Assert.Contains(Square(1, 2) + " [square, Ysolde]", shown);
                Assert.Empty(game.Errors);
            }
        }

        [Fact]
        public void GameSceneWithoutAnAdventureBuildsTheDevLab()
        {
            using (var game = new GameRun())
            {
                game.RunUntilScene(Scenes.MainMenu);
                // The Game scene is loaded straight from the main menu with no adventure begun.
                // The game then loads _DevLab instead: a full 6 by 6 board, a kobold at (5, 3), no
                // heroes and a warning about the missing party.
                SceneManager.LoadScene(Scenes.Game);
                game.RunUntilScene(Scenes.Game);
                string shown = game.Do("frames 2", "show");
                Assert.True(SceneManager.GetSceneByName("_DevLab").isLoaded);
                var squares = DungeonController.Instance.SquareScripts;
                Assert.Equal(new[] { 6, 6 }, new[] { squares.GetLength(0), squares.GetLength(1) });
                Assert.DoesNotContain(null, squares.Cast<ISquareScript>());
                Assert.Contains("Kobold Cutter [unit, Consul, health 2/2, on (5, 3)]", shown);
                Assert.DoesNotContain("Heroes", shown);
                Assert.Contains(game.Warnings, w => w.StartsWith("Warning! No hero party was found!"));
                Assert.Empty(game.Errors);
            }
        }

        [Fact]
        public void PathGoesAroundTheMillWallAndNoneReachesAWalledOffSquare()
        {
            using (var game = new GameRun())
            {
                EnterMillRoad(game);
                // The wall at (3, 2) lies between start and goal, so the path must bend around it.
                // Each step must be one square by Distance, diagonals included, and no step may
                // land on a wall.
                var path = AStar.astar.FindPath(new GridPoint(2, 2), new GridPoint(4, 2), Allegiance.Heroes);
                Assert.Equal(new GridPoint(2, 2), path.First());
                Assert.Equal(new GridPoint(4, 2), path.Last());
                for (int i = 1; i < path.Count; i++) Assert.Equal(1, GridPoint.Distance(path[i - 1], path[i]));
                Assert.Empty(path.Intersect(Walls));
                // (7, 5) is a square that walls close off: no path reaches it.
                Assert.Empty(AStar.astar.FindPath(new GridPoint(2, 2), new GridPoint(7, 5), Allegiance.Heroes));
                Assert.Empty(game.Errors);
            }
        }

        [Fact]
        public void GridPointDistancesCountDiagonalAndStraightSteps()
        {
            // For (1, 2) and (4, -3) the steps are 3 and 5: Distance takes the larger, 5, in
            // either order, while Manhattan adds them to 8. A single diagonal step counts 1 by
            // Distance and 2 by Manhattan.
            GridPoint a = new GridPoint(1, 2), b = new GridPoint(4, -3);
            Assert.Equal(5, GridPoint.Distance(a, b));
            Assert.Equal(5, GridPoint.Distance(b, a));
            Assert.Equal(8, GridPoint.DistanceManhattan(a, b));
            Assert.Equal(1, GridPoint.Distance(a, a + GridPoint.SouthWest));
            Assert.Equal(2, GridPoint.DistanceManhattan(a, a + GridPoint.SouthWest));
            Assert.Equal(GridPoint.NorthEast, GridPoint.North + GridPoint.East);
            Assert.Equal(GridPoint.SouthWest, GridPoint.zero - GridPoint.NorthEast);
            Assert.True(b - a == new GridPoint(3, -5) && a != b);
            Assert.Equal(GridPoint.West, NavDir.West.GetGridPoint());
            Assert.Equal(NavDir.NorthWest, NavDir.None.GetClosestNavDirToAngle(130f));
        }
    }
}
