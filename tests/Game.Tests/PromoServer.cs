/*
 * A background loop answers each request from files and logs its path in requested; tests fill
 * files before Play, and Dispose closes the listener, after which waiting for a request fails and
 * the loop returns.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

/// <summary>The ad server of a test, on this machine's port 80: serves its files, 404 otherwise.</summary>
public sealed class PromoServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    public readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
    public readonly List<string> requested = new List<string>();

    public PromoServer()
    {
        listener.Prefixes.Add("http://localhost:80/");
        listener.Start();
        Task.Run(Serve);
    }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); } catch (Exception) { return; }
            string path = context.Request.Url.AbsolutePath;
            // Locked because the loop runs on a pool thread while the test reads the list.
            lock (requested) requested.Add(path);
            byte[] body;
            // A path not in files leaves body null, so the 404 goes out empty.
            context.Response.StatusCode = files.TryGetValue(path, out body) ? 200 : 404;
            if (body != null)
                await context.Response.OutputStream.WriteAsync(body);
            context.Response.Close();
        }
    }

    public void Dispose()
    {
        listener.Close();
    }
}
