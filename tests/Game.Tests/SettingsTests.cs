/*
 * Checks the Settings scene through HostRun. ToSettings is the path from start-up to Settings, and
 * settings.mau is read as text and matched by its tags. The first run writes the defaults, and the
 * later runs check which changes are applied, saved, reset and restored.
 */
using System.IO;
using Xunit;

namespace Game.Tests
{
    public class SettingsTests
    {
        static readonly string[] ToSettings = ["press Space", "wait 1", "click Ajustes", "wait 2"];

        [Fact]
        public void SettingsSavesItsControlsAppliesChangesRestoresDefaultsAndReturns()
        {
            using var host = new HostRun();
            string first = host.Play([.. ToSettings, "click Boton Graficos", "look"]);
            Assert.Contains("Scene: Settings | screen 1920x1080 full screen", first);
            Assert.Contains("Canvas/Graficos/Resolucion: dropdown \"1920x1080\"", first);
            // Opening Settings on a fresh folder already writes settings.mau, with resolution
            // index 2 for 1920x1080.
            Assert.Contains("<resolutionIndex>2</resolutionIndex>", File.ReadAllText(host.SavedFile("settings.mau")));

            string output = host.Play([.. ToSettings, "look",
                "set Musica 0.3", "click Boton Graficos", "set Calidad Ultra", "set Resolucion 1600x900",
                "set Pantalla completa off", "set Postprocesado off", "look", "click Aplicar",
                "click Por defecto", "look", "click Volver", "wait 2", "look"]);
            string[] looks = output.Split("> look");
            string saved = File.ReadAllText(host.SavedFile("settings.mau"));

            Assert.Contains("Scene: Settings", looks[1]);
            Assert.Contains("Canvas/Sonido/Musica: slider 1/1", looks[1]);
            Assert.Contains("Canvas/Graficos: alpha 0", looks[1]);
            Assert.Contains("Canvas/Sonido: alpha 0", looks[2]);
            Assert.Contains("Canvas/Graficos/Calidad: dropdown \"Ultra\"", looks[2]);
            // looks[2] reflects the changed controls before "click Aplicar", which follows this
            // look.
            Assert.Contains("screen 1600x900 windowed | quality 5", looks[2]);
            Assert.Contains("Managers/Music: volume 0.3", looks[2]);
            Assert.Contains("Managers/Post Processing: post-processing off", looks[2]);
            // The file keeps the values from Aplicar even though "Por defecto" came after it, so
            // restoring defaults is not saved by itself.
            Assert.Contains("<musicVolume>0.3</musicVolume>", saved);
            Assert.Contains("<qualityIndex>5</qualityIndex>", saved);
            // The defaults shown after "Por defecto" are 1920x1080 full screen, quality 3 and
            // music 0.5.
            Assert.Contains("screen 1920x1080 full screen | quality 3", looks[3]);
            Assert.Contains("Canvas/Graficos/Resolucion: dropdown \"1920x1080\"", looks[3]);
            Assert.Contains("Managers/Music: volume 0.5", looks[3]);
            // Back in the menu, the applied values from before "Por defecto" are in force again.
            Assert.Contains("Scene: Main Menu | screen 1600x900 windowed | quality 5", looks[4]);
            Assert.Contains("Managers/Music: volume 0.3", looks[4]);
        }

        [Fact]
        public void SavedSettingsAreAppliedAtTheMenusStartAndShownInSettings()
        {
            using var host = new HostRun();
            host.Play([.. ToSettings, "set Voz 0.2", "click Boton Graficos", "set Resolucion 1280x720",
                "set Pantalla completa off", "click Aplicar"]);
            string output = host.Play(["look", .. ToSettings, "look", "click Boton Graficos", "look"]);
            string[] looks = output.Split("> look");

            // A new run reaches the menu with the saved resolution, window mode and voice volume
            // already applied, before Settings is opened.
            Assert.Contains("Scene: Main Menu | screen 1280x720 windowed", looks[1]);
            Assert.Contains("Managers/Voice: volume 0.2", looks[1]);
            Assert.Contains("Canvas/Sonido/Voz: slider 0.2/1", looks[2]);
            Assert.Contains("Canvas/Graficos/Resolucion: dropdown \"1280x720\"", looks[3]);
            Assert.Contains("Canvas/Graficos/Pantalla completa: toggle off", looks[3]);

            string saved = File.ReadAllText(host.SavedFile("settings.mau"));
            // Once saved, 1280x720 is stored as index 0. Rewriting that to 5 must not throw; the
            // screen falls back to 1920x1080 and stays windowed.
            File.WriteAllText(host.SavedFile("settings.mau"), saved.Replace("<resolutionIndex>0<", "<resolutionIndex>5<"));
            string otherDisplay = host.Play("look");
            Assert.DoesNotContain("Exception", otherDisplay);
            Assert.Contains("Scene: Main Menu | screen 1920x1080 windowed", otherDisplay);
        }
    }
}
