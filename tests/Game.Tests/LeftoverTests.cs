/*
 * Checks the hero builder's unit card: picking hero token 1 shows Brannoc with no health line,
 * picking token 2 switches it to Ysolde, and no errors are logged along the way.
 */
using Xunit;

namespace Game.Tests
{
    public class LeftoverTests
    {
        /// <summary>
        /// A 1-based index is appended to Token, so Token + 1 clicks the first hero's token.
        /// </summary>
        const string Token = "click Canvas/Hero Tokens/Tokens/Hero Token(Clone)#";
        const string Card = "Canvas/Hero Information/Unit Card/Unit Card(Clone)/";

        [Fact]
        public void HeroBuildersUnitCardShowsTheHeroChosenWithoutItsCurrentHealth()
        {
            using (var game = new GameRun())
            {
                game.EnterGuildHall();
                string shown = game.Do("click Canvas/Navigation/Hero Builder/Button", "frames 1", Token + 1, "frames 1", "show");
                Assert.Contains(Card + "Name \"Brannoc\"", shown);
                Assert.DoesNotContain(Card + "Health", shown);
                Assert.Contains(Card + "Name \"Ysolde\"", game.Do(Token + 2, "frames 1", "show"));
                Assert.Empty(game.Errors);
            }
        }
    }
}
