using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class BattleTests
    {
        static string[] Battle(params string[] commands) => Battle([], commands);

        /// <summary>A new game in profile 1, loaded; the commands in the World, then the player walks into the bandit, "Battle" opens,
        /// then the commands. Returns what the host printed from the battle on, split at each look: a part is a look, then what the next commands print.</summary>
        static string[] Battle(string[] inWorld, params string[] commands)
        {
            using var host = new HostRun();
            host.Play(WorldTests.NewGame);
            string output = host.Play(WorldTests.LoadSlot1.Concat(inWorld).Concat(new[] { "hold Horizontal 1", "hold Vertical 1", "wait 1.1",
                "hold Horizontal 0", "hold Vertical 0", "wait 4" }).Concat(commands).ToArray());
            return output.Substring(output.IndexOf("> wait 4")).Split("> look");
        }

        static int Hp(string look, string companion) =>
            int.Parse(Regex.Match(look, companion + "/HP text: text \"(\\d+)/").Groups[1].Value);

        [Fact]
        public void WinningABattleAfterSavingReturnsToTheWorldWithTheEnemyDefeated()
        {
            string[] looks = Battle(["press Escape", "click Guardar", "press Escape"], "look", "click HabilitiesHolder/Disparo(Clone)", "mouse 5 -2", "mousedown 0", "look",
                "click HabilitiesHolder/Francotirador(Clone)", "mouse 3 -2", "mousedown 0", "wait 1.1", "look", "wait 3", "look");

            Assert.Contains("Scene: Battle", looks[1]);
            Assert.Contains("Player/Companions/Alex: sprite Alex at (-3.00, -2.00)", looks[1]);
            Assert.Contains("Player/Companions/Alex/Halo/Particles: particles playing", looks[1]);
            Assert.Contains("Player/Companions/Nora: sprite Nora at (-5.00, -2.00)", looks[1]);
            Assert.Contains("Bandido/Tropas/Bandido: sprite Bandido at (3.00, -2.00)", looks[1]);
            Assert.Contains("Bandido/Tropas/Secuaz: sprite Secuaz at (5.00, -2.00)", looks[1]);
            foreach (string stat in new[] { "ATK: text \"ATK 30\"", "DEF: text \"DEF 20\"", "FOR: text \"FOR 20\"", "AGI: text \"AGI 10\"" })
            {
                Assert.Contains("Stats panel/" + stat, looks[1]);
            }
            Assert.Contains("Party members/Alex/HP text: text \"100/100\"", looks[1]);
            Assert.Contains("Party members/Alex/OD text: text \"0/100\"", looks[1]);
            Assert.Contains("Party members/Alex/Selector: image selector", looks[1]);
            Assert.Contains("Party members/Nora/HP text: text \"90/90\"", looks[1]);
            Assert.Contains("Time text: text \"00:00\"", looks[1]);
            Assert.Contains("[sound] Effects plays \"gun\"", looks[1]);

            Assert.Contains("Secuaz/Damage popup(Clone): text \"25\"", looks[2]);
            Assert.DoesNotContain("Secuaz/Health bar", looks[2]);
            Assert.Contains("HabilitiesHolder/Disparo(Clone)/Cover/Timer text: text \"3\"", looks[2]);
            Assert.Contains("[sound] Effects plays \"sniper\"", looks[2]);

            Assert.Contains("EndBattlePopUp/Text: text \"¡Has ganado!\"", looks[3]);
            Assert.Contains("Time text: text \"00:01\"", looks[3]);

            Assert.Contains("Scene: World", looks[4]);
            Assert.Contains("Dialogue box/Text: text \"Esta bien, puedes pasar.\"", looks[4]);
            Assert.DoesNotContain("  Muro:", looks[4]);
            Assert.DoesNotContain("  Bandido:", looks[4]);
            Assert.DoesNotContain("Exception", string.Concat(looks));
        }

        [Fact]
        public void ShotsGoThroughDefenceTradeOverdriveAndKillTroopsWhileTroopsHitTheFrontSpotMost()
        {
            string[] looks = Battle("click HabilitiesHolder/Francotirador(Clone)", "look",
                "click HabilitiesHolder/Disparo(Clone)", "mouse 3 -2", "mousedown 0", "look",
                "click HabilitiesHolder/Francotirador(Clone)", "mousedown 0", "wait 1.2", "look",
                "press Tab", "click HabilitiesHolder/Rafaga(Clone)", "mousedown 0", "wait 12", "look");

            Assert.DoesNotContain("cursor hidden", looks[1]);
            Assert.Contains("HabilitiesHolder/Francotirador(Clone)/Cover: alpha 0", looks[1]);

            Assert.Contains("Bandido/Damage popup(Clone): text \"30\"", looks[2]);
            Assert.Contains("Bandido/Health bar/Bar: scale (0.42, 1.00)", looks[2]);
            Assert.Contains("Alex/OD text: text \"30/100\"", looks[2]);
            Assert.Contains("[sound] Effects plays \"sniper\"", looks[2]);

            Assert.Contains("Alex/OD text: text \"0/100\"", looks[3]);
            Assert.DoesNotContain("Bandido/Health bar", looks[3]);
            Assert.DoesNotContain("Bandido/attack bar", looks[3]);

            Assert.Contains("cursor hidden", looks[4]);
            Assert.Single(Regex.Matches(string.Concat(looks), "plays \"gun\""));
            Assert.Contains("Scene: Battle", looks[4]);
            Assert.True(100 - Hp(looks[4], "Alex") > 90 - Hp(looks[4], "Nora"));
        }

        [Fact]
        public void HabilitiesCoolDownAimingCancelsOnARightClickAndTabSwitchesCompanion()
        {
            string[] looks = Battle("click HabilitiesHolder/Disparo(Clone)", "look",
                "mousedown 1", "click HabilitiesHolder/Disparo(Clone)", "look",
                "press Tab", "look", "press Tab", "wait 3", "click HabilitiesHolder/Disparo(Clone)", "look");

            Assert.Contains("cursor hidden", looks[1]);
            Assert.Contains("BattleCanvas/Sniper look: image sniper look", looks[1]);

            Assert.DoesNotContain("cursor hidden", looks[2]);
            Assert.DoesNotContain("Sniper look", looks[2]);
            Assert.Contains("HabilitiesHolder/Disparo(Clone)/Cover/Timer text: text \"3\"", looks[2]);

            Assert.Contains("Party members/Nora/Selector: image selector", looks[3]);
            Assert.DoesNotContain("Party members/Alex/Selector", looks[3]);
            Assert.Contains("Player/Companions/Nora/Halo/Particles: particles playing", looks[3]);
            Assert.DoesNotContain("Alex/Halo", looks[3]);
            Assert.Contains("Stats panel/ATK: text \"ATK 20\"", looks[3]);
            Assert.Contains("HabilitiesHolder/Rafaga(Clone): image Rafaga", looks[3]);
            Assert.Contains("Player/Companions/Alex/Habilities/Disparo(Clone)/Cover: alpha 1", looks[3]);

            Assert.Contains("cursor hidden", looks[4]);
        }

        [Fact]
        public void TroopsKillTheWholePartyThenTheDeathPopupReturnsToTheMenu()
        {
            string[] looks = Battle("wait 10.3", "press Tab", "look", "wait 2.5", "look", "click Volver al menu", "wait 2.5", "look");

            Assert.Contains("Party members/Alex/HP text: text \"1/100\"", looks[1]);
            Assert.Contains("Party members/Nora/HP text: text \"1/90\"", looks[1]);
            Assert.Contains("EndBattlePopUp/Text: text \"¡Has perdido!\"", looks[1]);
            Assert.DoesNotContain("Exception", looks[0]);

            Assert.Contains("Scene: World", looks[2]);
            Assert.Contains("UICanvas/PopUps/PlayerDeathPopup: alpha 1", looks[2]);

            Assert.Contains("Scene: Main Menu", looks[3]);
        }
    }
}
