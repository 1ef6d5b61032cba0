using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;

// The start level in this process, its data downloaded from the asset-server stand-in as the game does it
// (VMStartController: version, data, lang, battlemap), until the log-in screen is up.
static class Download
{
    public static void StartLevel()
    {
        string root = Path.GetFullPath(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(root, "Assets")))
            root = Path.GetDirectoryName(root);
        EngineHost.Reset();
        EngineHost.AssetsRoot = Path.Combine(root, "Assets");
        using var server = new GameServer.Server(EngineHost.AssetsRoot);
        server.Start(0, 0);
        Config.ABServerName = "127.0.0.1:" + server.HttpPort;
        EngineHost.LoadLevel("start");
        var clock = Stopwatch.StartNew();
        while (GameObject.Find("LoginPanel(Clone)") == null && clock.Elapsed.TotalSeconds < 30)
        {
            EngineHost.Frame(1 / 30f);
            Thread.Sleep(2);
        }
    }
}
