/*
 * Checks what the guild hall's Quest Map button changes: the map and quest list canvas groups
 * become fully visible and usable, four other panels stay hidden and inert, and the scene dump
 * lists Guild Hall navigation but neither Hero Builder nor Save.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GuildHallTests
    {
        static CanvasGroup Panel(string name) { return GameObject.Find("Canvas/" + name).GetComponent<CanvasGroup>(); }

        [Fact]
        public void QuestMapButtonMakesTheMapAndListUsableAndNothingElse()
        {
            using (var game = new GameRun())
            {
                game.EnterGuildHall();
                game.Do("frames 1", "click Canvas/Navigation/Quest Map/Button");
                foreach (var shown in new[] { "Quest Map", "Quest List" })
                    Assert.True(Panel(shown).interactable && Panel(shown).alpha == 1f, shown);
                foreach (var hidden in new[] { "Hero Information", "Equip Slots", "Inventory Window", "Backpack" })
                    Assert.False(Panel(hidden).interactable || Panel(hidden).alpha > 0f, hidden);
                string buttons = game.Do("show");
                Assert.Contains("Canvas/Navigation/Guild Hall/Button", buttons);
                Assert.DoesNotContain("Canvas/Navigation/Hero Builder/Button", buttons);
                Assert.DoesNotContain("Canvas/Menu/Save", buttons);
            }
        }
    }
}
