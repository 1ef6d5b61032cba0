using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

// Runs the Player (stubs/Player) as a child process, a fresh game each time, against one game server stand-in started here
// in-process on free ports for the whole test (an account signed up in one run is there in the next, as the prefs file is):
// types the commands on its stdin and returns what it printed for each command (its echo "> command" first).
sealed class PlayerRun : IDisposable
{
    // Each run holds pool threads while they block (reading a Player's output, holding its commands, a test's second Player); on a
    // two-core machine the pool's few threads then kept the asset server's requests and the output readers waiting up to a second.
    static PlayerRun() => System.Threading.ThreadPool.SetMinThreads(64, 64);

    public readonly string Prefs = Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid().ToString("N") + ".prefs");
    readonly GameServer.Server server = new GameServer.Server(Assets());
    public readonly System.Text.StringBuilder Log = new();   // what the Players wrote on stderr (debug output, URLs opened)

    // beginners: the server's new characters start as the game makes them (level 1, before the tutorial: Server.Beginners).
    // veterans: they start far on (seed.json's "Veteran": level 70, every feature open).
    // gameMaster: the account (e-mail) that logs in as a game master (Server.GameMaster).
    // The server's event clock starts at 12:00 UTC, hours away from the events' moments, so that the time of day a test runs at
    // opens or closes no event in it (a test moves that clock on with Clock).
    public PlayerRun(bool beginners = false, bool veterans = false, string gameMaster = null)
    {
        server.Beginners = beginners; server.Veterans = veterans; server.GameMaster = gameMaster; server.Start(0, 0);
        ClockIs(TimeSpan.FromHours(12));
    }

    public List<string> Run(string[] settings, params string[] commands) => Run(settings, commands, null);

    // The Players of one test line up with two lines of their commands: "signal NAME", typed as a show of an object that is not
    // there, is seen once that Player has done the commands before it; "await NAME", not typed, holds the next commands (and so the
    // Player's frames) until some Player's "signal NAME" is seen. Neither leaves a block in what Run returns.
    readonly Dictionary<string, System.Threading.ManualResetEventSlim> signals = new();
    System.Threading.ManualResetEventSlim Signal(string name) { lock (signals) return signals.TryGetValue(name, out var s) ? s : signals[name] = new(); }
    const string SignalShow = "show signal:";

    // onLine sees each line the Player prints as it prints it (the Player does the commands in turn: what follows has not run yet).
    List<string> Run(string[] settings, string[] commands, Action<string> onLine)
    {
        var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        foreach (var a in new[] { Path.Combine(AppContext.BaseDirectory, "Player.dll"), "--server", "127.0.0.1:" + server.Port,
            "--assets", "127.0.0.1:" + server.HttpPort, "--prefs", Prefs }) start.ArgumentList.Add(a);
        foreach (var a in settings) start.ArgumentList.Add(a);
        using var p = Process.Start(start);
        p.ErrorDataReceived += (_, e) => { lock (Log) Log.AppendLine(e.Data); };
        p.BeginErrorReadLine();
        var output = System.Threading.Tasks.Task.Run(() =>
        {
            var all = new System.Text.StringBuilder();
            for (string line; (line = p.StandardOutput.ReadLine()) != null;)
            {
                all.Append(line).Append('\n');
                if (line.StartsWith("> " + SignalShow)) Signal(line.Substring(2 + SignalShow.Length)).Set();
                onLine?.Invoke(line);
                if (line.StartsWith("no active object clock-is-")) ClockIs(TimeSpan.Parse(line["no active object clock-is-".Length..]));
            }
            return all.ToString();
        });
        System.Threading.Tasks.Task.Run(() =>
        {
            try
            {
                foreach (var c in commands)
                    if (c.StartsWith("await ")) Signal(c.Substring(6)).Wait(90_000);
                    else p.StandardInput.WriteLine(c.StartsWith("signal ") ? SignalShow + c.Substring(7) : c);
                p.StandardInput.Close();
            }
            catch (Exception e) when (e is IOException or ObjectDisposedException) { }   // the Player quit before its last commands
        });
        if (!p.WaitForExit(180_000)) { p.Kill(true); throw new TimeoutException("the Player did not end:\n" + output.Result); }
        p.WaitForExit();
        var blocks = new List<string>();
        foreach (var line in output.Result.Split('\n'))
            if (line.StartsWith("> ")) blocks.Add(line + "\n");
            else if (blocks.Count > 0) blocks[^1] += line + "\n";
        blocks.RemoveAll(b => b.StartsWith("> " + SignalShow));
        return blocks;
    }

    public List<string> Run(params string[] commands) => Run(new string[0], commands);

    // As Run, for another person on a device of their own (a prefs file of its own), against the same server.
    public List<string> RunOnAnotherDevice(params string[] commands)
    {
        string prefs = Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid().ToString("N") + ".prefs");
        try { return Run(new[] { "--prefs", prefs }, commands); } finally { File.Delete(prefs); }
    }

    // As Run, but the game server stand-in goes away (stops) once the Player has done the commands `before`; then `after` are typed.
    public List<string> RunThenStopServer(string[] before, params string[] after)
    {
        const string mark = "show server-stops-here";
        var o = Run(new string[0], [.. before, mark, .. after], line => { if (line.StartsWith("no active object server-stops-here")) server.Dispose(); });
        o.RemoveAt(before.Length);
        return o;
    }

    public void Dispose()
    {
        server.Dispose();
        File.Delete(Prefs);
    }

    // The repository's Assets folder, above the test's output folder.
    static string Assets()
    {
        for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            if (File.Exists(Path.Combine(dir.FullName, "Assets", "Views", "start.layout"))) return Path.Combine(dir.FullName, "Assets");
        throw new DirectoryNotFoundException("no Assets folder above " + AppContext.BaseDirectory);
    }

    // A day passes for the server's characters: their last log-in moves a day back (the next one is a later day's, LoginBonus).
    public void DayPasses() { lock (server.Gate) foreach (var st in ((GameServer.GameZone)server.Zones["RomeExtension"]).States) st.LastLoginDay--; }

    // The push ids the server's characters last logged in with (Player.LOGIN pid).
    public string PushIds() { lock (server.Gate) return string.Join(",", ((GameServer.GameZone)server.Zones["RomeExtension"]).States.Select(st => st.PushId)); }

    // A command: once the Player has done the ones before it, the server's event clock moves on to the next time of day hh:mm (UTC),
    // for the events' timed moments (SEventGroup.Tick).
    public static string Clock(string hhmm) => "show clock-is-" + hhmm;

    void ClockIs(TimeSpan time)
    {
        lock (server.Gate)
        {
            var events = (GameServer.SEventGroup)((GameServer.GameZone)server.Zones["RomeExtension"]).GroupOf("SEvent");
            var now = DateTimeOffset.FromUnixTimeMilliseconds(events.Clock);
            var at = new DateTimeOffset(now.Date + time, TimeSpan.Zero);
            if (at <= now) at = at.AddDays(1);
            events.Shift += (long)(at - now).TotalMilliseconds;
            events.Tick();
        }
    }

    // The season turns (eseason 1-4) for the server's characters; the client takes it from the next PLAYER_INFO.
    public void SeasonIs(int season) { lock (server.Gate) foreach (var st in ((GameServer.GameZone)server.Zones["RomeExtension"]).States) st.ESeasonID = season; }
}

// The start of the city jobs: a new account and character through the sign-up and nickname screens, then the city, with the
// season notice and the Facebook invitation it opens on closed.
static class City
{
    public static string[] SignUpAndEnter(string email, string nickname) =>
        Start.SignUp(email).Then(Start.NewCharacter("ServerBtn1", nickname)).Then("wait 2", "click SeasonPopup/CloseBtn", "click FacebookPopup(Clone)/Button/CloseBtn");
}
