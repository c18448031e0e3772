using System;
using System.Diagnostics;
using System.IO;

namespace Game.Tests
{
    /// <summary>Drives the host as a player does: commands on standard input, in a temporary save folder.</summary>
    public sealed class HostRun : IDisposable
    {
        /// <summary>
        /// Its own folder per run keeps saves apart between tests; Dispose deletes it with its
        /// contents.
        /// </summary>
        public string SaveFolder { get; } = Directory.CreateTempSubdirectory("game-test-").FullName;

        public string Play(params string[] commands)
        {
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            start.Environment["GAME_DATA_PATH"] = SaveFolder;
            using Process host = Process.Start(start);
            host.StandardInput.Write(string.Join("\n", commands) + "\n");
            // Closing input ends the commands, and reading all output before waiting keeps a full
            // pipe from stalling the host.
            host.StandardInput.Close();
            string output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            return output;
        }

        public string SavedFile(string name) => Path.Combine(SaveFolder, name);

        public void Dispose() => Directory.Delete(SaveFolder, true);
    }
}
