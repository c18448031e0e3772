/*
 * Checks the World scene through HostRun: walking, doors and scene links, dialogue, descriptions,
 * the enemy chase, saving and loading, pausing and the utilities bar. "hold <axis> <value>" keeps
 * that input axis at the value until another hold changes it. Waits let frames run, so positions
 * and timers move only during waits.
 */
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class WorldTests
    {
        /// <summary>
        /// A new game in slot 1 on Normal from a fresh start; the final five-second wait lets the
        /// intro finish.
        /// </summary>
        internal static readonly string[] NewGame =
            { "press Space", "wait 1.1", "click Campaña", "wait 1.1", "click Nueva partida", "wait 1.1", "click Perfil 1", "wait 1.1", "click Normal", "wait 5" };

        /// <summary>
        /// Loads slot 1 from a fresh start; the final three-second wait is for the World scene to
        /// open.
        /// </summary>
        internal static readonly string[] LoadSlot1 =
            { "press Space", "wait 1.1", "click Campaña", "wait 1.1", "click Cargar partida", "wait 1.1", "click Carga 1", "wait 3" };

        /// <summary>A new game in slot 1; then the host again, slot 1 loaded from the menu, and the commands. The looks, in order.</summary>
        static string[] InWorld(HostRun host, params string[] commands)
        {
            // The first run writes slot 1; the second run starts again from the menu and loads it.
            host.Play(NewGame);
            // Skip(1) drops the output before the first look, so index 0 is the first look's
            // report.
            return host.Play(LoadSlot1.Concat(commands).ToArray()).Split("> look").Skip(1).ToArray();
        }

        [Fact]
        public void ArrowsWalkThePlayerThroughTheDoorAndTheTeleporterToTheRestroomAndBack()
        {
            using var host = new HostRun();
            string[] looks = InWorld(host, "look", "hold Vertical -1", "wait 0.9", "look", "wait 0.4", "look", "wait 0.4",
                "hold Vertical 0", "wait 1.5", "look", "hold Vertical -1", "wait 0.6", "hold Vertical 0", "wait 1.5", "look");

            Assert.Contains("Player: sprite alex; at (0.00, 0.00)", looks[0]);
            // Holding down for 0.9 seconds reaches about y = -4, and the camera follows at about y
            // = -3. The door is open at this point and closed again 0.4 seconds later.
            Assert.Matches(@"Player: sprite alex; at \(0\.00, -4\.\d+\); animator Horizontal=0 Vertical=-1 Walking=True", looks[1]);
            Assert.Contains("WorldCamera: camera at (0.00, -3", looks[1]);
            Assert.Contains("Puerta: animator opened=True", looks[1]);
            Assert.Contains("Puerta: animator opened=False", looks[2]);
            Assert.Contains("Scene: Restroom", looks[3]);
            Assert.Contains("Player: sprite alex; at (0.00, 0.00)", looks[3]);
            Assert.Contains("Scene: World", looks[4]);
            // Walking down again from the Restroom returns the player to the World at (0, -6).
            Assert.Contains("Player: sprite alex; at (0.00, -6.00)", looks[4]);
        }

        [Fact]
        public void TouchingTheDialogueZoneShowsTheDialogueAndHoldsThePlayerUntilItEnds()
        {
            using var host = new HostRun();
            string[] looks = InWorld(host, "hold Horizontal 1", "wait 1.1", "look", "wait 0.5", "look",
                "press Space", "wait 0.5", "look", "press Space", "wait 0.5", "look");

            Assert.Contains("Dialogue box/Name: text \"Nora\"", looks[0]);
            Assert.Contains("Dialogue box/Portrait: image Nora portrait", looks[0]);
            Assert.Contains("[sound] Voice plays \"Nora voice\"", looks[0]);
            // Right is still held, yet the player stays at (5, 0) while the dialogue is open.
            Assert.Contains("Player: sprite alex; at (5.00, 0.00)", looks[1]);
            Assert.Contains("Dialogue box/Text: text \"Hola, ¿estas bien?\"", looks[1]);
            Assert.Contains("Dialogue box/Text: text \"Sigueme.\"", looks[2]);
            Assert.DoesNotContain("Dialogue box", looks[3]);
            Assert.DoesNotContain("Charla", looks[3]);
            // After the last Space, the dialogue and its "Charla" object are gone, and the
            // still-held right input moves the player past x = 5.
            Assert.DoesNotContain("at (5.00, 0.00)", looks[3]);
        }

        [Fact]
        public void ReturnFacingTheStatueDescribesItAndLFadesTheWallOut()
        {
            using var host = new HostRun();
            string[] looks = InWorld(host, "hold Vertical 1", "wait 0.5", "hold Vertical 0", "press Return", "wait 0.5", "look",
                "press Space", "wait 0.5", "look", "press Space", "press L", "wait 0.2", "look", "wait 0.5", "look");

            Assert.Contains("Description box/Name: text \"Estatua\"", looks[0]);
            Assert.Contains("Description box/Text: text \"Una estatua antigua.\"", looks[0]);
            Assert.Contains("Description box/Text: text \"Tiene algo escrito.\"", looks[1]);
            Assert.DoesNotContain("Description box", looks[2]);
            // Checking 0.2 seconds after L, the wall's alpha is part-way through its fade, from
            // 0.1 to 0.9.
            Assert.Matches(@"Muro: sprite muro colour RGBA\(1.000, 1.000, 1.000, 0\.[1-9]", looks[2]);
            Assert.DoesNotContain("Muro", looks[3]);
        }

        [Fact]
        public void ReturnDescribesTheWallOnlyWhileThePlayerFacesIt()
        {
            using var host = new HostRun();
            // The player walks left, then holds right and releases at once, which turns them
            // without time to move. Return shows nothing while facing right, but facing left
            // again, it describes the wall.
            string[] looks = InWorld(host, "hold Horizontal -1", "wait 0.6", "hold Horizontal 1", "hold Horizontal 0",
                "press Return", "wait 0.5", "look", "hold Horizontal -1", "hold Horizontal 0", "press Return", "wait 0.5", "look");

            Assert.DoesNotContain("Description box", looks[0]);
            Assert.Contains("Description box/Name: text \"Muro agrietado\"", looks[1]);
        }

        [Fact]
        public void TheEnemyChasesThePlayerInItsZoneAndTouchingItOpensTheBattle()
        {
            using var host = new HostRun();
            string[] looks = InWorld(host, "hold Horizontal 1", "hold Vertical 1", "wait 1.1", "hold Horizontal 0", "hold Vertical 0",
                "wait 0.5", "look", "wait 3", "look", "wait 2", "look");

            // After 1.1 seconds up and right, the player is inside the enemy's zone, and the enemy
            // walks towards them near (7, 7).
            Assert.Matches(@"Bandido: sprite bandido; at \(7\.\d+, 7\.\d+\); animator Walking=True", looks[0]);
            Assert.Contains("StartBattlePopUp: alpha 1", looks[1]);
            Assert.Contains("StartBattlePopUp/Player: text \"Alex\"", looks[1]);
            Assert.Contains("StartBattlePopUp/Enemy: text \"Bandido\"", looks[1]);
            Assert.Contains("Scene: Battle", looks[2]);
        }

        [Fact]
        public void LeavingTheChaseZoneStopsTheEnemy()
        {
            using var host = new HostRun();
            string[] looks = InWorld(host, "hold Horizontal 1", "hold Vertical 1", "wait 1", "hold Horizontal -1", "hold Vertical -1",
                "wait 0.5", "hold Horizontal 0", "hold Vertical 0", "look", "wait 1", "look");

            // After stepping back out of the zone, the enemy no longer walks, and a second later
            // its whole line, position included, is unchanged.
            Assert.Contains("animator Walking=False", looks[0].Split('\n').First(l => l.Contains("Bandido: sprite")));
            string enemy = looks[0].Split('\n').First(l => l.Contains("Bandido: sprite"));
            Assert.Contains(enemy, looks[1]);
        }

        [Fact]
        public void SaveThenMenuThenLoadingTheSlotRestoresThePositionAndTheEvents()
        {
            using var host = new HostRun();
            string[] looks = InWorld(host, "hold Horizontal 1", "wait 1.1", "press Space", "wait 0.5", "press Space", "wait 0.3",
                "press Space", "wait 0.2", "hold Horizontal 0", "wait 0.1", "look", "press Escape", "click Guardar", "click Menu", "wait 2",
                "look", "click Campaña", "wait 1.1", "click Cargar partida", "wait 1.1", "click Carga 1", "wait 3", "look");

            string position = looks[0].Split('\n').First(l => l.Contains("Player: sprite alex; at"));
            Assert.DoesNotContain("Charla", looks[0]);
            Assert.Contains("Scene: Main Menu", looks[1]);
            Assert.Contains("Scene: World", looks[2]);
            // Only the text before "; animator" is compared, so the restored position must match
            // but the animator state may differ.
            Assert.Contains(position.Substring(0, position.IndexOf("; animator")), looks[2]);
            // The finished dialogue does not start again after loading, so the event's state is
            // saved with the position.
            Assert.DoesNotContain("Charla", looks[2]);
        }

        [Fact]
        public void EscapePausesAndResumesAndMenuLeavesTheWorld()
        {
            using var host = new HostRun();
            string[] looks = InWorld(host, "press Escape", "hold Horizontal 1", "wait 0.5", "look", "press Escape", "wait 0.2", "look",
                "hold Horizontal 0", "press Escape", "click Continuar", "look", "press Escape", "click Menu", "wait 2", "look");

            Assert.Contains("time scale 0", looks[0]);
            Assert.Contains("Pause panel: alpha 1", looks[0]);
            // While paused, time scale is 0, and the held right input leaves the player at the
            // origin.
            Assert.Contains("Player: sprite alex; at (0.00, 0.00)", looks[0]);
            Assert.Contains("time scale 1", looks[1]);
            Assert.Contains("Pause panel: alpha 0", looks[1]);
            Assert.DoesNotContain("at (0.00, 0.00)", looks[1]);
            // "Continuar" on the pause panel also closes it.
            Assert.Contains("Pause panel: alpha 0", looks[2]);
            Assert.Contains("Scene: Main Menu", looks[3]);
            // Leaving through Menu removes the player, the camera and the enemy.
            Assert.DoesNotContain("Player", looks[3]);
            Assert.DoesNotContain("WorldCamera", looks[3]);
            Assert.DoesNotContain("Bandido", looks[3]);
        }

        [Fact]
        public void TheUtilitiesBarButtonHidesAndShowsItsButtons()
        {
            using var host = new HostRun();
            // Each click on Expand flips the bar: the first hides its labelled buttons and the
            // second shows them again.
            string[] looks = InWorld(host, "look", "click Expand", "look", "click Expand", "look");

            Assert.Contains("Utilities bar/Inventario/Label: text \"Inventario\"", looks[0]);
            Assert.DoesNotContain("Inventario", looks[1]);
            Assert.DoesNotContain("Mapa", looks[1]);
            Assert.Contains("Utilities bar/Mapa/Label: text \"Mapa\"", looks[2]);
        }
    }
}
