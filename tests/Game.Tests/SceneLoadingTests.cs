/*
 * Checks scene changes. The first test runs the engine in-process, with Console redirected to
 * capture what SceneManager and VideoManager print. The second uses HostRun to check that the
 * Loading scene opens the scene the menu asked for.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class SceneLoadingTests
    {
        [Fact]
        public void EndOfSceneVideoPlaysWhileTheNextSceneLoads()
        {
            using var host = new HostRun();
            // Points the in-process game at this HostRun's save folder, the same variable the Host
            // process gets in MinigameTests.
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", host.SaveFolder);
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            Scenes.Register();
            SceneManager.LoadScene("Main Menu");
            Engine.Frame();

            VideoManager.MyInstance.PlayEndOfSceneVideo("Intro", 0);
            Engine.Frame();
            // Console is restored before the asserts, so a failing assert does not leave later
            // output going into the StringWriter.
            Console.SetOut(console);

            Assert.Equal("Intro", SceneManager.GetActiveScene().name);
            string printed = output.ToString();
            Assert.Contains("[video] plays \"intro\" (2 s)", printed);
            // The video line is printed before the Intro scene's first voice line, so the video
            // starts while the next scene loads.
            Assert.True(printed.IndexOf("[video] plays") < printed.IndexOf("[sound] Voice plays \"intro voice 1\""));
        }

        [Fact]
        public void TheLoadingSceneLoadsTheSceneThatSceneChangerWasAskedFor()
        {
            using var host = new HostRun();
            // "load Loading" comes straight after the click, so the Loading scene must pick up the
            // target that the click requested.
            string output = host.Play("press Space", "wait 1", "click Ajustes", "load Loading", "look");

            Assert.Contains("Scene: Settings", output.Split("> look")[1]);
        }
    }
}
