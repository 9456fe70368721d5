// In-process helpers: one scene built by the game's own start, frames run on the stand-in's
// player, a local HTTP server on 127.0.0.1 and captured log lines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// These static helpers keep their state for the whole process. Test parallelization is turned off
/// for the assembly, so tests never use them at the same time.
/// </summary>
static class Engine
{
    static bool started;

    public static void Start()
    {
        // Later calls return at once, so every test shares the one scene built by the first call.
        if (started) return;
        started = true;
        // The data folder is set before the scene is built and the player starts, so anything they
        // read or write under PERSISTENT_DATA_PATH uses the new folder.
        FreshPrefs();
        Scene.Build();
        Player.Start();
        Player.Frame();
    }

    /// <summary>Points PlayerPrefs and FileCache at a new empty folder.</summary>
    public static void FreshPrefs()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", GameRun.NewDataDir());
    }

    public static void Frames(float seconds) { Player.Wait(seconds); }

    /// <summary>
    /// This returns all the text the action writes to Console.Out, but not to Console.Error. If the
    /// action throws, the old writer is restored and the exception propagates, so the captured text
    /// is lost.
    /// </summary>
    public static string Log(Action action)
    {
        var old = Console.Out;
        var sw = new StringWriter();
        Console.SetOut(sw);
        try { action(); }
        finally { Console.SetOut(old); }
        return sw.ToString();
    }

    /// <summary>
    /// The object gets a RectTransform and is deactivated right after it is created.
    /// </summary>
    public static GameObject Inactive(string name)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.SetActive(false);
        return go;
    }
}

sealed class LocalServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    public readonly List<KeyValuePair<string, string>> Requests = new List<KeyValuePair<string, string>>();
    public readonly string Url;

    public LocalServer(byte[] answer)
    {
        // Binding port 0 makes the OS choose a free loopback port. That port is read back and
        // released, and HttpListener then takes it.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Url = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(Url);
        listener.Start();
        // Requests are served one at a time on a background task, and each one's path and body are
        // added under a lock on the Requests list.
        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                // GetContextAsync throws once the listener is stopped, and that ends the loop.
                try { ctx = await listener.GetContextAsync(); } catch { return; }
                var body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                lock (Requests) Requests.Add(new KeyValuePair<string, string>(ctx.Request.Url.AbsolutePath, body));
                // Every request gets the same answer bytes with the default status, whatever its
                // path or method.
                ctx.Response.OutputStream.Write(answer, 0, answer.Length);
                ctx.Response.Close();
            }
        });
    }

    public void Dispose() { listener.Stop(); }
}
