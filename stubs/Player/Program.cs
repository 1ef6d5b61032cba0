// The host's part (stands in for the Unity player and for the person holding the phone): settings, the game server
// stand-in in-process, the start level, frames in real time, a text screen (show) and typed commands from stdin.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

namespace Player
{
    static class Program
    {
        const float FrameSeconds = 1f / 30f;
        const float SettleSeconds = 0.3f;
        const int DragFrames = 5;
        const string Commands = "commands: show [NAME|PATH], click NAME|PATH, drag NAME|PATH DX DY, pinch NAME|PATH FACTOR, type NAME|PATH TEXT, slide NAME|PATH VALUE, wait SECONDS, back, pause SECONDS, quit";
        const string Usage = "usage: Player [--server HOST:PORT] [--assets HOST:PORT] [--free-ports] [--beginners] [--veterans] [--prefs FILE] [--system-language English|Korean] [--signed-in NAME] [--game-master EMAIL]\n"
            + "  Without --server/--assets the game server stand-in runs in-process on 127.0.0.1 (ports 9933 and 8080, or free ports\n"
            + "  with --free-ports; --beginners: its new characters start at level 1, before the tutorial; --veterans: at level 70 with every feature open; --game-master: that account is a game master).\n"
            + "  --signed-in NAME: the device's Google and Facebook account NAME is signed in. Commands are read from stdin, one a line; " + Commands + ".";

        static readonly Stopwatch clock = Stopwatch.StartNew();
        static int errorsSeen;

        static int Main(string[] args)
        {
            string login = null, assetServer = null, prefs = null, language = null, gameMaster = null;
            bool freePorts = false, beginners = false, veterans = false;
            for (int i = 0; i < args.Length; i++)
            {
                string Next() => i + 1 < args.Length ? args[++i] : throw new ArgumentException(args[i] + " needs a value");
                try
                {
                    switch (args[i])
                    {
                        case "--server": login = HostPort(Next()); break;
                        case "--assets": assetServer = HostPort(Next()); break;
                        case "--free-ports": freePorts = true; break;
                        case "--beginners": beginners = true; break;
                        case "--veterans": veterans = true; break;
                        case "--prefs": prefs = Next(); break;
                        case "--system-language": language = Next(); break;
                        case "--signed-in": DeviceAccount.Name = Next(); break;
                        case "--game-master": gameMaster = Next(); break;
                        case "-h": case "--help": Console.WriteLine(Usage); return 0;
                        default: throw new ArgumentException("unknown setting " + args[i]);
                    }
                }
                catch (ArgumentException e) { Console.Error.WriteLine(e.Message + "\n" + Usage); return 2; }
            }

            string assets = FindAssets();
            if (assets == null) { Console.Error.WriteLine("no Assets folder (with Views/start.layout) above " + AppContext.BaseDirectory + " or the current folder"); return 2; }
            if (language != null)
            {
                if (!Enum.TryParse(language, true, out SystemLanguage lang)) { Console.Error.WriteLine("unknown system language " + language + "\n" + Usage); return 2; }
                EngineHost.SystemLanguage = lang;
            }

            GameServer.Server server = null;
            if (login == null || assetServer == null)
            {
                server = new GameServer.Server(assets) { Beginners = beginners, Veterans = veterans, GameMaster = gameMaster };
                server.Start(freePorts ? 0 : 9933, freePorts ? 0 : 8080);
                login ??= "127.0.0.1:" + server.Port;
                assetServer ??= "127.0.0.1:" + server.HttpPort;
                Console.WriteLine("game server stand-in started in-process");
            }

            int colon = login.LastIndexOf(':');
            Config.LoginServerName = login.Substring(0, colon);
            Config.LoginServerPort = int.Parse(login.Substring(colon + 1), CultureInfo.InvariantCulture);
            Config.ABServerName = assetServer;
            EngineHost.AssetsRoot = assets;
            EngineHost.PrefsFile = Path.GetFullPath(prefs ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GamePlayer", "prefs.txt"));
            Console.WriteLine("login server " + login + ", asset server " + assetServer + ", prefs " + EngineHost.PrefsFile);

            EngineHost.LoadLevel("start");
            Console.WriteLine("level start built; " + Commands);
            ReportErrors();

            // EngineHost.Frame is called only from Run, that is only inside commands, so no frames
            // pass while a line is awaited on stdin. A Unity player's frames keep running.
            for (string line; !EngineHost.QuitRequested && (line = Console.In.ReadLine()) != null;)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                if (line == "quit") break;
                try { Command(line); }
                catch (Exception e) { Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message); }
                ReportErrors();
                if (EngineHost.QuitRequested) Console.WriteLine("the game quit (Application.Quit)");
            }

            EngineHost.Quit();
            ReportErrors();
            server?.Dispose();
            Console.Out.Flush();
            Environment.Exit(0);
            return 0;
        }

        static void Command(string line)
        {
            int sp = line.IndexOf(' ');
            string verb = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            switch (verb)
            {
                case "show":
                    if (rest.Length == 0) { Screen.Print(Console.Out, null); return; }
                    var shown = Screen.Find(rest);
                    if (shown == null) Console.WriteLine("no active object " + rest);
                    else Screen.Print(Console.Out, shown);
                    return;
                case "click":
                    var go = Screen.Find(rest);
                    // Only a collider on the object itself is checked and nothing is raycast, so
                    // the tap reaches the object even when it lies off screen or under another
                    // collider. NGUI's UICamera sends these events only to what its raycast from
                    // the touch hits.
                    var col = go == null ? null : go.GetComponent<Collider>();
                    if (go == null) Console.WriteLine("no active object " + rest);
                    else if (col == null) Console.WriteLine(Screen.PathOf(go) + " has no collider (NGUI clicks colliders only): not clicked");
                    else if (!col.enabled) Console.WriteLine(Screen.PathOf(go) + " has its collider disabled (NGUI clicks enabled colliders only): not clicked");
                    else
                    {
                        // A tap, as NGUI sends it: press, release, then click.
                        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                        Console.WriteLine("clicked " + Screen.PathOf(go));
                    }
                    Run(SettleSeconds);
                    return;
                case "drag":
                    // A finger pressed on the object, moved by DX DY screen pixels over DragFrames frames, and lifted: NGUI sends
                    // OnPress(true), an OnDrag(delta) a frame and OnPress(false), and no click after a drag.
                    var parts = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length != 3 || !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float dx)
                        || !float.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float dy))
                    { Console.WriteLine("drag needs an object and DX DY in screen pixels"); return; }
                    var held = Screen.Find(parts[0]);
                    var hit = held == null ? null : held.GetComponent<Collider>();
                    if (held == null) Console.WriteLine("no active object " + parts[0]);
                    else if (hit == null || !hit.enabled) Console.WriteLine(Screen.PathOf(held) + " has no enabled collider (NGUI drags colliders only): not dragged");
                    else
                    {
                        held.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                        for (int i = 0; i < DragFrames; i++)
                        {
                            Run(FrameSeconds);
                            held.SendMessage("OnDrag", new Vector2(dx / DragFrames, dy / DragFrames), SendMessageOptions.DontRequireReceiver);
                        }
                        held.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                        Run(SettleSeconds);
                        Console.WriteLine("dragged " + Screen.PathOf(held) + " by " + parts[1] + " " + parts[2] + "; " + Screen.Placed(held));
                    }
                    return;
                case "pinch":
                    // Two fingers 200 pixels apart about the screen's centre, moved over DragFrames frames to FACTOR times that apart
                    // and lifted: the engine's Input touches (no NGUI message). The object is the one whose place is told after.
                    int sp4 = rest.LastIndexOf(' ');
                    var pinched = sp4 < 0 ? null : Screen.Find(rest.Substring(0, sp4));
                    if (sp4 < 0 || !float.TryParse(rest.Substring(sp4 + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float factor) || factor <= 0)
                    { Console.WriteLine("pinch needs an object and a factor above 0 (below 1 pinches in, above 1 spreads)"); return; }
                    if (pinched == null) { Console.WriteLine("no active object " + rest.Substring(0, sp4)); return; }
                    var centre = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
                    for (int i = 0; i <= DragFrames; i++)
                    {
                        float half = 100f * (1f + (factor - 1f) * i / DragFrames);
                        EngineHost.SetTouches(centre - new Vector2(half, 0f), centre + new Vector2(half, 0f));
                        Run(FrameSeconds);
                    }
                    EngineHost.SetTouches();
                    Run(SettleSeconds);
                    Console.WriteLine("pinched " + Screen.PathOf(pinched) + " by " + rest.Substring(sp4 + 1) + "; " + Screen.Placed(pinched));
                    return;
                case "type":
                    int sp2 = rest.IndexOf(' ');
                    string target = sp2 < 0 ? rest : rest.Substring(0, sp2), text = sp2 < 0 ? "" : rest.Substring(sp2 + 1);
                    var field = Screen.Find(target);
                    var input = field == null ? null : field.GetComponent<UIInput>();
                    if (field == null) Console.WriteLine("no active object " + target);
                    else if (input == null) Console.WriteLine(Screen.PathOf(field) + " is not an input (no UIInput)");
                    else
                    {
                        // The whole text is set in one step, with no selection of the field, no
                        // keystrokes and no submit, unlike typing on a device.
                        input.text = text;
                        Console.WriteLine("typed \"" + text + "\" into " + Screen.PathOf(field));
                    }
                    Run(SettleSeconds);
                    return;
                case "slide":
                    // A drag of the slider's thumb to VALUE (0..1): NGUI sets sliderValue, which tells its listeners.
                    int sp3 = rest.LastIndexOf(' ');
                    var bar = sp3 < 0 ? null : Screen.Find(rest.Substring(0, sp3));
                    var slider = bar == null ? null : bar.GetComponent<UISlider>();
                    if (sp3 < 0 || !float.TryParse(rest.Substring(sp3 + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float to) || to < 0 || to > 1)
                    { Console.WriteLine("slide needs a slider and a value from 0 to 1"); return; }
                    if (bar == null) Console.WriteLine("no active object " + rest.Substring(0, sp3));
                    else if (slider == null) Console.WriteLine(Screen.PathOf(bar) + " is not a slider (no UISlider)");
                    else if (!slider.enabled) Console.WriteLine(Screen.PathOf(bar) + " has its slider disabled (NGUI drags enabled sliders only): not slid");
                    else
                    {
                        slider.sliderValue = to;
                        Console.WriteLine("slid " + Screen.PathOf(bar) + " to " + rest.Substring(sp3 + 1));
                    }
                    Run(SettleSeconds);
                    return;
                case "wait":
                    if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) || seconds < 0)
                    { Console.WriteLine("wait needs a number of seconds"); return; }
                    Run(seconds);
                    Console.WriteLine("waited " + rest + " s");
                    return;
                case "pause":
                    // The app goes to the background (home button, a call) for that many seconds, then comes back.
                    if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float away) || away < 0)
                    { Console.WriteLine("pause needs a number of seconds"); return; }
                    EngineHost.Background(away);
                    Console.WriteLine("paused " + rest + " s in the background, resumed");
                    Run(SettleSeconds);
                    return;
                case "back":
                    // The device's back button: the game reads Escape on Android and the right mouse button elsewhere.
                    EngineHost.PressKey(KeyCode.Escape);
                    // Pressed along with Escape on every back, whereas a phone's back button
                    // reaches Unity as Escape alone.
                    EngineHost.PressMouseButton(1);
                    Console.WriteLine("pressed back (Escape / right mouse button)");
                    Run(SettleSeconds);
                    return;
                default:
                    Console.WriteLine("unknown command " + verb + "; " + Commands);
                    return;
            }
        }

        // Frames of 1/30 s of game time, paced in real time so that network replies arrive as they would.
        static void Run(float seconds)
        {
            // Every frame is the same 1/30 s step: wait 0.3 runs Math.Round(0.3 / (1/30)) = 9
            // frames, and wait 0 still runs 1. A Unity player's frame times vary with the device.
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameSeconds));
            double due = clock.Elapsed.TotalSeconds;
            for (int i = 0; i < frames && !EngineHost.QuitRequested; i++)
            {
                double ahead = due - clock.Elapsed.TotalSeconds;
                if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
                due += FrameSeconds;
                EngineHost.Frame(FrameSeconds);
            }
        }

        static void ReportErrors()
        {
            var errors = EngineHost.Errors;
            for (; errorsSeen < errors.Count; errorsSeen++)
            {
                var e = errors[errorsSeen];
                var frame = new StackTrace(e, false).GetFrames().Select(f => f.GetMethod())
                    .FirstOrDefault(m => m?.DeclaringType != null && m.DeclaringType.Namespace?.StartsWith("System") != true);
                string at = frame == null ? "" : " (at " + Where(frame) + ")";
                Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message + at);
            }
        }

        // Class.Method, and a coroutine or lambda under the method that holds it.
        static string Where(System.Reflection.MethodBase m)
        {
            Type t = m.DeclaringType;
            string name = m.Name;
            if (t.Name.StartsWith("<") && t.DeclaringType != null) { name = t.Name.Substring(1, Math.Max(0, t.Name.IndexOf('>') - 1)); t = t.DeclaringType; }
            return t.Name + "." + (name.Length > 0 ? name : m.Name);
        }

        static string HostPort(string s)
        {
            int c = s.LastIndexOf(':');
            if (c <= 0 || !int.TryParse(s.Substring(c + 1), NumberStyles.None, CultureInfo.InvariantCulture, out _)) throw new ArgumentException("not HOST:PORT: " + s);
            return s;
        }

        // The repository's Assets folder: the first one with Views/start.layout above the program or the current folder.
        static string FindAssets()
        {
            foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    var candidate = Path.Combine(dir.FullName, "Assets");
                    if (File.Exists(Path.Combine(candidate, "Views", "start.layout"))) return candidate;
                }
            return null;
        }
    }
}
