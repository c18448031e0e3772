/*
 * Drives the main menu through HostRun scripts of player commands and checks the state printed at
 * each "look". Each test uses one HostRun for all its Play calls, so files that one run writes
 * under host.SavedFile, such as a profile from NewGame, are there for the next run to read.
 * Splitting a transcript on "> look" puts the output printed before the first look at index 0.
 * Index k then holds the k-th look's report plus whatever the commands after it print before the
 * next look.
 */
using System;
using System.IO;
using Xunit;

namespace Game.Tests
{
    public class MenuTests
    {
        /// <summary>Past the "press any key" panel to the campaign row, then the given commands.</summary>
        internal static string[] FromCampaign(params string[] commands) =>
            ["press Space", "wait 1", "click Campaña", "wait 1", .. commands];

        /// <summary>Starts a new game in a slot, as a player does; the run ends in "Intro".</summary>
        static string NewGame(HostRun host, int slot, string difficulty) =>
            host.Play(FromCampaign("click Nueva partida", "wait 1", $"click Perfil {slot}", "wait 1", $"click {difficulty}", "wait 5", "look"));

        /// <summary>
        /// The first look comes before any input, so looks[0] holds only start-up output such as
        /// the looping menu music. looks[2] still shows the pre-menu panel at alpha 1 after the
        /// mouse press, so a mouse button does not dismiss it. After Space and two seconds,
        /// looks[3] shows the swap to the menu panel.
        /// </summary>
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

        /// <summary>
        /// looks[0] ends at the first look, so the tick comes from the hover alone. looks[2] is the
        /// look right after the click, with the button disabled and no Pointer left from the leave.
        /// looks[6] ends with the output of "click Salir", which is where the quit line comes from.
        /// </summary>
        [Fact]
        public void MenuNavigatesBetweenItsPanelsAndQuits()
        {
            using var host = new HostRun();
            string output = host.Play(FromCampaign(
                "hover Nueva partida", "look", "leave Nueva partida",
                "click Nueva partida", "look", "wait 1", "look",
                "click Volver perfiles", "wait 1", "look",
                "click Cargar partida", "wait 1", "look", "click Volver cargas", "wait 1",
                "click Volver", "wait 1", "look", "click Salir", "look"));
            string[] looks = output.Split("> look");

            Assert.Contains("[sound] Effects plays \"tick\"", looks[0]);
            Assert.Contains("Second row/Nueva partida/Pointer: image pointer", looks[1]);
            // The button is disabled at once on click, a second before the profile panel is fully
            // shown in looks[3].
            Assert.Contains("Second row/Nueva partida: button disabled", looks[2]);
            Assert.DoesNotContain("Pointer", looks[2]);
            Assert.Contains("Canvas/ProfilePanel: alpha 1", looks[3]);
            Assert.Contains("Canvas/MenuPanel: alpha 0", looks[3]);
            Assert.Contains("Canvas/MenuPanel: alpha 1", looks[4]);
            // Returning with "Volver perfiles" re-enables the button that the click disabled.
            Assert.DoesNotContain("Nueva partida: button disabled", looks[4]);
            Assert.Contains("Canvas/LoadPanel: alpha 1", looks[5]);
            Assert.Contains("Canvas/MenuPanel/Main row: alpha 1", looks[6]);
            Assert.Contains("Canvas/MenuPanel/Second row: alpha 0", looks[6]);
            Assert.Contains("[application] quit", looks[6]);
        }

        /// <summary>
        /// Index 1 is the look after choosing a slot, 2 is the look during the hover and 3 is the
        /// look after leaving. Index 3 also carries the glitch sound and intro video printed by
        /// "click Facil". The five-second wait lets the scene reach Intro before looks[4].
        /// </summary>
        [Fact]
        public void ANewGameWritesTheProfileThenPlaysTheIntroVideoAndOpensIntro()
        {
            using var host = new HostRun();
            string output = host.Play(FromCampaign("click Nueva partida", "wait 1", "click Perfil 1", "wait 1", "look",
                "hover Facil", "look", "leave Facil", "look", "click Facil", "wait 5", "look"));
            string[] looks = output.Split("> look");

            Assert.Contains("Canvas/DifficultyPanel: alpha 1", looks[1]);
            Assert.Contains("DifficultyTooltip/Description: text \"Para disfrutar de la historia\"", looks[2]);
            Assert.Contains("DifficultyTooltip/Gold: text \"+50% a la obtencion de oro\"", looks[2]);
            Assert.Contains("DifficultyTooltip/Damage dealt: text \"Haras 150% de daño\"", looks[2]);
            Assert.DoesNotContain("Para disfrutar", looks[3]);
            Assert.Contains("[sound] Effects plays \"glitch\"", looks[3]);
            Assert.Contains("[video] plays \"intro\"", looks[3]);
            Assert.Contains("Scene: Intro", looks[4]);
            // Choosing a difficulty writes both the slot's profile file and continue.mau.
            Assert.True(File.Exists(host.SavedFile("profile1.mau")));
            Assert.True(File.Exists(host.SavedFile("continue.mau")));
        }

        [Fact]
        public void ASavedSlotShowsItsGameAsksBeforeReplacingAndDeletesOnConfirmation()
        {
            using var host = new HostRun();
            NewGame(host, 2, "Dificil");
            // The copy fills slot 1 with the same saved game, so slot 1 will also ask before being
            // replaced.
            File.Copy(host.SavedFile("profile2.mau"), host.SavedFile("profile1.mau"));
            // The expected date is taken from the clock after the save, in day/month/year order
            // without padding.
            DateTime today = DateTime.Now;
            string output = host.Play(FromCampaign("click Nueva partida", "wait 1", "look",
                "click Perfil 2", "wait 1", "look", "click No", "wait 1", "look",
                "click Borrar 2", "wait 1", "look", "click Si", "wait 1", "look",
                "click Perfil 1", "wait 1", "click Si", "wait 1", "look"));
            string[] looks = output.Split("> look");

            Assert.Contains("Perfil 2/Existent/Title: text \"Partida 2\"", looks[1]);
            Assert.Contains($"Perfil 2/Existent/Date: text \"Ultima vez guardado: {today.Day}/{today.Month}/{today.Year}\"", looks[1]);
            Assert.Contains("Perfil 2/Existent/Difficulty: text \"Dificultad: Dificil\"", looks[1]);
            Assert.Contains("ConfirmProfilePanel/Title: text \"¿Estas seguro que quieres reemplazar la partida 2?\"", looks[2]);
            // Answering No hides the confirmation and leaves slot 2's saved game and every button
            // as they were.
            Assert.Contains("Canvas/ConfirmProfilePanel: alpha 0", looks[3]);
            Assert.Contains("Perfil 2/Existent/Title: text \"Partida 2\"", looks[3]);
            Assert.DoesNotContain("button disabled", looks[3]);
            Assert.Contains("¿Estas seguro que quieres borrar la partida 2?", looks[4]);
            Assert.Contains("Perfil 2/Existent: alpha 0", looks[5]);
            // The deletion message comes from "click Perfil 1" then "Si" after the fifth look:
            // confirming a replacement deletes the old file before the difficulty panel opens.
            Assert.Contains("Borrada la ruta " + host.SavedFile("profile1.mau"), looks[5]);
            Assert.Contains("Canvas/DifficultyPanel: alpha 1", looks[6]);
            // Neither file is back, because no difficulty was chosen after the replacement.
            Assert.False(File.Exists(host.SavedFile("profile1.mau")));
            Assert.False(File.Exists(host.SavedFile("profile2.mau")));

            // An empty profile file must not break the slot list; the slot is shown as a new one.
            File.WriteAllBytes(host.SavedFile("profile3.mau"), []);
            string cutShort = host.Play(FromCampaign("click Nueva partida", "wait 1", "look"));
            Assert.DoesNotContain("Exception", cutShort);
            Assert.Contains("Perfil 3/New: alpha 1", cutShort);
        }

        [Fact]
        public void ContinueIsEnabledOnlyWhileAProfileIsSavedAndXDeletesIt()
        {
            using var host = new HostRun();
            // A fresh save folder has no profile, so Continue starts disabled.
            Assert.Contains("Second row/Continuar: button disabled", host.Play(FromCampaign("look")));
            NewGame(host, 1, "Normal");
            string output = host.Play(FromCampaign("look", "click Nueva partida", "wait 1", "press X", "look",
                "click Volver perfiles", "wait 1", "look"));
            string[] looks = output.Split("> look");

            // looks[1] is the first look of this run, after NewGame has saved slot 1.
            Assert.DoesNotContain("Continuar: button disabled", looks[1]);
            // "press X" with the profile panel open removes slot 1's file, so the slot shows as
            // new again.
            Assert.Contains("Perfil 1/New: alpha 1", looks[2]);
            Assert.False(File.Exists(host.SavedFile("profile1.mau")));
            Assert.Contains("Second row/Continuar: button disabled", looks[3]);
        }

        /// <summary>
        /// Clicking the empty "Carga 1" prints nothing, so looks[0] has no video and looks[1] is
        /// still the menu. looks[1] also holds the intro video printed by "click Carga 3", the
        /// saved slot.
        /// </summary>
        [Fact]
        public void ASavedLoadSlotOrContinueOpensTheWorldAndAnEmptySlotDoesNothing()
        {
            using var host = new HostRun();
            NewGame(host, 3, "Normal");
            string loads = host.Play(FromCampaign("click Cargar partida", "wait 1", "click Carga 1", "wait 3", "look",
                "click Carga 3", "wait 3", "look"));
            string[] looks = loads.Split("> look");
            string continued = host.Play(FromCampaign("click Continuar", "wait 3", "look"));

            Assert.DoesNotContain("[video]", looks[0]);
            Assert.Contains("Scene: Main Menu", looks[1]);
            Assert.Contains("[video] plays \"intro\"", looks[1]);
            Assert.Contains("Scene: World", looks[2]);
            Assert.Contains("[video] plays \"intro\"", continued);
            Assert.Contains("Scene: World", continued.Split("> look")[1]);

            // Slot 2 is saved then deleted, and Continue is used afterwards. It still reaches the
            // World without an exception, and saving there writes profile2.mau again.
            NewGame(host, 2, "Facil");
            string lastDeleted = host.Play(FromCampaign("click Nueva partida", "wait 1", "click Borrar 2", "wait 1", "click Si", "wait 1",
                "click Volver perfiles", "wait 1", "click Continuar", "wait 3", "look", "press Escape", "click Guardar"));
            Assert.Contains("Scene: World", lastDeleted);
            Assert.DoesNotContain("Exception", lastDeleted);
            Assert.True(File.Exists(host.SavedFile("profile2.mau")));
        }
    }
}
