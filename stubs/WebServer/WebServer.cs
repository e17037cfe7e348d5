// Replacement for the maker's web services that the game calls: the more-games list and its images
// (init.moreGameURL) and the support reward (init.velrovoGameID_URL), served on 127.0.0.1:18080.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Web;

public static class WebServer
{
    public const string Address = "http://127.0.0.1:18080/";

    static HttpListener listener;
    static byte[] moreGames;
    static readonly Dictionary<string, int> rewards = new Dictionary<string, int>();
    static readonly byte[] blankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");

    // Starts the server once per process. A port held by another process is reported, not retried.
    public static void Start()
    {
        lock (rewards)
        {
            if (listener != null)
                return;
            string folder = Path.Combine(AppContext.BaseDirectory, "WebServer");
            moreGames = File.ReadAllBytes(Path.Combine(folder, "moregame.json"));
            foreach (KeyValuePair<string, int> r in JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(Path.Combine(folder, "supportreward.json"))))
                rewards[r.Key] = r.Value;
            listener = new HttpListener();
            listener.Prefixes.Add(Address);
            try
            {
                listener.Start();
            }
            catch (HttpListenerException e)
            {
                Console.Error.WriteLine("Web server: cannot listen on " + Address + ": " + e.Message);
                return;
            }
            Task.Run(Serve);
        }
    }

    // Puts a support reward for a player id (the id the settings show); it is paid once.
    public static void SetReward(string id, int cash)
    {
        lock (rewards)
            rewards[id] = cash;
    }

    static async Task Serve()
    {
        while (true)
        {
            HttpListenerContext c = await listener.GetContextAsync();
            try
            {
                Answer(c);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Web server: " + e.Message);
            }
        }
    }

    static void Answer(HttpListenerContext c)
    {
        string path = c.Request.Url.AbsolutePath;
        byte[] body = new byte[0];
        if (path == "/moregame")
            body = moreGames;
        else if (path.StartsWith("/images/") && path.EndsWith(".png"))
            body = blankPng;
        else if (path == "/supportreward" && c.Request.HttpMethod == "POST")
            body = Encoding.UTF8.GetBytes(Claim(HttpUtility.ParseQueryString(new StreamReader(c.Request.InputStream).ReadToEnd())["idx"]).ToString());
        else
            c.Response.StatusCode = 404;
        c.Response.OutputStream.Write(body, 0, body.Length);
        c.Response.Close();
    }

    // The reward held for the id, then none (0) for that id.
    static int Claim(string id)
    {
        int cash;
        lock (rewards)
            if (id != null && rewards.Remove(id, out cash))
                return cash;
        return 0;
    }
}
