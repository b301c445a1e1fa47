/*
 * Checks that the player opens on the Menu scene, echoes each command, and stops at quit, so the
 * show after quit prints no second scene.
 */
using Xunit;

namespace Game.Tests
{
    public class PlayerTests
    {
        [Fact]
        public void StartsOnTheMenuAndAnswersCommands()
        {
            string output = PlayerRun.Run("show; wait 1; quit; show");
            Assert.Contains("scene: Menu", output);
            Assert.Contains("> wait 1", output);
            Assert.DoesNotContain("[Exception]", output);
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "scene: "));
        }
    }
}
