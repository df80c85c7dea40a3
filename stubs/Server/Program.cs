// Stand-in for the game's server (ServerExamination.BaseURL): serves the files under www/ on 127.0.0.1 and logs posts.
// Port: env GAME_SERVER_PORT (default 8765). A path is served from www/ as is, else by its file name, so the
// "/kenkyujo/" prefix (and any other folder) of the game's URLs is ignored; query strings are ignored.
// A POST prints "post: <path> <body>" on standard output and answers 200 OK.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public static class Program
{
    public static void Main()
    {
        string port = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
        Start(string.IsNullOrEmpty(port) ? "8765" : port, Console.Out);
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Serves on 127.0.0.1:port in the background; posts are logged to the writer. Stop the listener to end.</summary>
    public static HttpListener Start(string port, TextWriter log)
    {
        string root = Path.Combine(AppContext.BaseDirectory, "www");
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        log.WriteLine("server: http://127.0.0.1:" + port + "/ serving " + root);
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                try
                {
                    Answer(listener.GetContext(), root, log);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("server error: " + e.Message);
                }
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    static void Answer(HttpListenerContext context, string root, TextWriter log)
    {
        HttpListenerRequest request = context.Request;
        HttpListenerResponse response = context.Response;
        string path = request.Url.AbsolutePath;
        byte[] body;

        if (request.HttpMethod == "POST")
        {
            string posted;
            using (StreamReader reader = new StreamReader(request.InputStream, request.ContentEncoding))
            {
                posted = reader.ReadToEnd();
            }
            log.WriteLine("post: " + path + " " + posted);
            body = Encoding.UTF8.GetBytes("ok");
            response.ContentType = "text/plain; charset=utf-8";
        }
        else
        {
            string file = Find(root, path);
            if (file == null)
            {
                Console.Error.WriteLine("not found: " + path);
                response.StatusCode = 404;
                body = Encoding.UTF8.GetBytes("not found");
            }
            else
            {
                body = File.ReadAllBytes(file);
                string text = Encoding.UTF8.GetString(body);
                response.ContentType = text.StartsWith("<?xml") ? "text/xml; charset=utf-8" : "text/html; charset=utf-8";
            }
        }

        response.ContentLength64 = body.Length;
        response.OutputStream.Write(body, 0, body.Length);
        response.OutputStream.Close();
    }

    /// <summary>The file for a URL path: www/PATH if it exists, else www/NAME (the last segment), else null.</summary>
    static string Find(string root, string path)
    {
        string relative = path.TrimStart('/');
        if (relative.Length == 0 || relative.Contains("..")) return null;
        string full = Path.Combine(root, relative);
        if (File.Exists(full)) return full;
        string name = Path.Combine(root, Path.GetFileName(relative));
        return File.Exists(name) ? name : null;
    }
}
