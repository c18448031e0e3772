using Xunit;

namespace Game.Tests
{
    public class IntroTests
    {
        [Fact]
        public void SpaceCompletesAPageThenMovesOnAndAfterTheLastPageTheWorldOpens()
        {
            using var host = new HostRun();
            string output = host.Play("press Space", "wait 1.1", "click Campaña", "wait 1.1", "click Nueva partida",
                "wait 1.1", "click Perfil 1", "wait 1.1", "click Normal", "wait 4.2", "look", "press Space", "look", "press Space", "look",
                "wait 2", "press Space", "wait 3", "press Space", "wait 1.1", "look");
            // Each part runs from one look to the next, so it also holds output from the commands
            // after that look.
            string[] looks = output.Split("> look");

            Assert.Contains("Canvas/Cutscene text: text \"Hace mucho", looks[1]);
            Assert.DoesNotContain("todo cambio.\"", looks[1]);
            Assert.Contains("Canvas/Cutscene image: image intro 1", looks[1]);
            // The first Space completes the page being typed, and the next one moves on to the
            // following page.
            Assert.Contains("Canvas/Cutscene text: text \"Hace mucho tiempo, en una ciudad sin nombre, todo cambio.\"", looks[2]);
            Assert.Contains("[sound] Voice plays \"intro voice 2\"", looks[2]);
            Assert.Contains("Canvas/Cutscene image: image intro 2", looks[3]);
            Assert.Contains("[sound] Voice plays \"intro voice 3\"", looks[3]);
            Assert.Contains("Scene: World", looks[4]);
        }
    }
}
