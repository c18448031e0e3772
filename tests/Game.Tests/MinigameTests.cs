/*
 * Checks the attack minigame: pressing the keys shown on its four slots colours each slot, and the
 * end of the round shows a score. The slot keys are random, so the first test starts a separate
 * Host process and talks to it over redirected standard input and output. That lets it read the
 * keys before choosing what to press; the second test only needs HostRun.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class MinigameTests
    {
        /// <summary>
        /// Expected colour endings of a slot line: Yellow for a right key, Red for a wrong one.
        /// </summary>
        const string Yellow = "colour RGBA(1.000, 0.922, 0.016, 1.000)";
        const string Red = "colour RGBA(1.000, 0.000, 0.000, 1.000)";

        [Fact]
        public void RightKeysTurnSlotsYellowAWrongOneRedAndTheEndShowsTheScore()
        {
            // The slots' keys are random: read them as a player does, then press them.
            using var host = new HostRun();
            using Process game = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                Environment = { ["GAME_DATA_PATH"] = host.SaveFolder },
            });
            // Sends the commands followed by "sync", which the host answers as an unknown command.
            // Reading up to that answer returns just the output of these commands without blocking
            // on a read after the host has gone quiet; a null line (end of output) also stops the
            // loop.
            string Send(params string[] commands)
            {
                game.StandardInput.WriteLine(string.Join("\n", commands) + "\nsync");
                var output = new StringBuilder();
                for (string line; (line = game.StandardOutput.ReadLine()) != null && line != "unknown command: sync";)
                {
                    output.AppendLine(line);
                }
                return output.ToString();
            }

            string start = Send("load Minigame", "mousedown 0", "look");
            // Each slot's key is part of its object name, "Slots/<key> Slot", and the matches come
            // back in printed order.
            string[] keys = Regex.Matches(start, @"Slots/(\w+) Slot").Select(m => m.Groups[1].Value).ToArray();
            // Chooses a key that differs from the fourth slot's: DownArrow when that slot wants
            // UpArrow, otherwise UpArrow.
            string wrong = keys[3] == "UpArrow" ? "DownArrow" : "UpArrow";
            string[] looks = Send("press " + keys[0], "press " + keys[1], "press " + keys[2], "press " + wrong, "look", "wait 5", "look")
                .Split("> look");
            // Closing standard input gives the host no further commands.
            game.StandardInput.Close();
            string[] slots = looks[1].Split('\n').Where(line => line.Contains("/Slots/")).ToArray();

            Assert.Equal(4, keys.Length);
            Assert.Contains("Canvas/AttackPanel/Countdown: slider 4.98/5", start);
            // The countdown went down from 4.98 to 4.88 while the four keys were pressed, and the
            // round was not over yet.
            Assert.Contains("Canvas/AttackPanel/Countdown: slider 4.88/5", looks[1]);
            Assert.All(slots.Take(3), slot => Assert.EndsWith(Yellow, slot.Trim()));
            Assert.EndsWith(Red, slots[3].Trim());
            Assert.Contains("Canvas/AttackPanel: alpha 0", looks[2]);
            Assert.DoesNotContain("/Slots/", looks[2]);
            Assert.Contains("Canvas/Points: text \"Puntuacion: 300\"", looks[2]);
        }

        /// <summary>
        /// Extra left and right clicks during a round start no second round ("Ataque empezado"
        /// once) and colour no slot, so the score stays 0.
        /// </summary>
        [Fact]
        public void MouseClicksDuringARoundNeitherStartAnotherNorMissASlot()
        {
            using var host = new HostRun();
            string[] looks = host.Play("load Minigame", "mousedown 0", "mousedown 0", "mousedown 1", "look", "wait 5", "look").Split("> look");

            Assert.Single(Regex.Matches(looks[0], "Ataque empezado"));
            Assert.Equal(4, Regex.Matches(looks[1], "/Slots/").Count);
            Assert.DoesNotContain("colour", looks[1]);
            Assert.Contains("Canvas/Points: text \"Puntuacion: 0\"", looks[2]);
        }
    }
}
