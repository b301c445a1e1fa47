/*
 * Starts Player.dll from the test's output folder under dotnet, sends it a command script and
 * returns everything it printed, standard output then standard error. Each run gets its own fresh
 * data folder unless one is passed in.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Game.Tests
{
    // Starts the console player as the README does, feeds it commands, and returns what it printed.
    public static class PlayerRun
    {
        public static string NewDataFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "program-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Run(string commands, string data = null, params string[] options)
        {
            var psi = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
            psi.ArgumentList.Add("--data");
            psi.ArgumentList.Add(data ?? NewDataFolder());
            foreach (string option in options) psi.ArgumentList.Add(option);
            using Process p = Process.Start(psi);
            // Reading standard error in the background keeps either pipe from filling up while the
            // other is read.
            var error = p.StandardError.ReadToEndAsync();
            // For example "wait 0.1; show" becomes "wait 0.1\nshow\n". Only a semicolon followed
            // by a space separates commands.
            p.StandardInput.Write(commands.Replace("; ", "\n") + "\n");
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            // The player gets two minutes, in milliseconds, before it is killed.
            if (!p.WaitForExit(120000)) p.Kill();
            return output + error.Result;
        }
    }
}
