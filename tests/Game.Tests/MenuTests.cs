using Xunit;

namespace Game.Tests
{
    public class MenuTests
    {
        [Fact]
        public void StartShowsThePressAnyKeyPanelThenAKeyFadesInTheMenu()
        {
            using var host = new HostRun();
            string output = host.Play("look", "mousedown 0", "wait 1", "look", "press Space", "wait 2", "look");
            string[] looks = output.Split("> look");

            Assert.Contains("[sound] Music plays \"menu\" (loop)", looks[0]);
            Assert.Contains("Canvas/PreMenuPanel: alpha 1", looks[1]);
            Assert.Contains("Canvas/MenuPanel: alpha 0", looks[1]);
            Assert.Contains("Canvas/PreMenuPanel: alpha 1", looks[2]);
            Assert.Contains("Canvas/PreMenuPanel: alpha 0", looks[3]);
            Assert.Contains("Canvas/MenuPanel: alpha 1", looks[3]);
        }
    }
}
