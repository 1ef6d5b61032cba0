using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

// Runs the Player (stubs/Player) as a child process, a fresh game each time, with the game server stand-in in-process on
// free ports: types the commands on its stdin and returns what it printed for each command (its echo "> command" first).
sealed class PlayerRun : IDisposable
{
    public readonly string Prefs = Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid().ToString("N") + ".prefs");

    public List<string> Run(string[] settings, params string[] commands)
    {
        var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        foreach (var a in new[] { Path.Combine(AppContext.BaseDirectory, "Player.dll"), "--free-ports", "--prefs", Prefs }) start.ArgumentList.Add(a);
        foreach (var a in settings) start.ArgumentList.Add(a);
        using var p = Process.Start(start);
        p.ErrorDataReceived += (_, _) => { };
        p.BeginErrorReadLine();
        var output = p.StandardOutput.ReadToEndAsync();
        foreach (var c in commands) p.StandardInput.WriteLine(c);
        p.StandardInput.Close();
        if (!p.WaitForExit(120_000)) { p.Kill(true); throw new TimeoutException("the Player did not end:\n" + output.Result); }
        var blocks = new List<string>();
        foreach (var line in output.Result.Split('\n'))
            if (line.StartsWith("> ")) blocks.Add(line + "\n");
            else if (blocks.Count > 0) blocks[^1] += line + "\n";
        return blocks;
    }

    public List<string> Run(params string[] commands) => Run(new string[0], commands);

    public void Dispose() => File.Delete(Prefs);
}
