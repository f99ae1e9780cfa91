// Stands in for the QR web service, which can't be had here: a small working replacement on
// HttpListener. Its users and items are in data.json, its pictures and sounds in media/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

public static class QrService
{
    static readonly string folder = AppContext.BaseDirectory;
    static readonly JsonNode data = JsonNode.Parse(File.ReadAllText(Path.Combine(folder, "data.json")));
    static readonly HashSet<string> tokens = new HashSet<string>();

    public static void Main()
    {
        string root = Environment.GetEnvironmentVariable("QR_SERVER_ROOT") ?? "http://127.0.0.1:5080/";
        Start(root);
        Console.WriteLine("QR service listening on " + root);
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Listens on the root (a prefix ending in /) and answers in the background.</summary>
    public static HttpListener Start(string root)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add(root);
        listener.Start();
        Task.Run(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context.Request, context.Response);
                }
                finally
                {
                    context.Response.Close();
                }
            }
        });
        return listener;
    }

    static void Answer(HttpListenerRequest request, HttpListenerResponse response)
    {
        string path = request.Url.AbsolutePath;
        if (request.HttpMethod == "POST" && (path == "/api/login" || path == "/api/getqritem"))
        {
            var form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
            JsonNode answer = path == "/api/login" ? Login(form["email"], form["password"]) : GetQrItem(form["word"], form["country"], form["api_token"]);
            if (path == "/api/login" && answer == null)
            {
                response.StatusCode = 401;
                answer = new JsonObject { ["message"] = "Invalid email or password" };
            }
            Write(response, "application/json", Encoding.UTF8.GetBytes(answer?.ToJsonString() ?? "null"));
            return;
        }
        string file = Path.Combine(folder, "media", path.TrimStart('/'));
        if (request.HttpMethod == "GET" && File.Exists(file))
        {
            Write(response, "application/octet-stream", File.ReadAllBytes(file));
        }
        else
        {
            response.StatusCode = 404;
        }
    }

    /// <summary>The user without its password and with a new token; null when none matches.</summary>
    static JsonNode Login(string email, string password)
    {
        JsonNode user = data["users"].AsArray().FirstOrDefault(u => (string)u["email"] == email && (string)u["password"] == password);
        if (user == null)
        {
            return null;
        }
        JsonObject answer = user.DeepClone().AsObject();
        answer.Remove("password");
        string token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
        lock (tokens)
        {
            tokens.Add(token);
        }
        answer["api_token"] = token;
        return answer;
    }

    /// <summary>The item with picture and sound as paths under the root; null for an unknown token or item.</summary>
    static JsonNode GetQrItem(string word, string country, string token)
    {
        lock (tokens)
        {
            if (token == null || !tokens.Contains(token))
            {
                return null;
            }
        }
        JsonNode item = data["items"].AsArray().FirstOrDefault(i =>
            string.Equals((string)i["word"], word, StringComparison.OrdinalIgnoreCase) && string.Equals((string)i["country"], country, StringComparison.OrdinalIgnoreCase));
        if (item == null)
        {
            return null;
        }
        JsonNode answer = item.DeepClone();
        string picture = (string)item["picture"];
        answer["picture"] = picture == "" ? "" : $"image/{picture}.png";
        answer["sound"] = $"sound/{item["country"]}/{item["sound"]}.wav";
        return answer;
    }

    static void Write(HttpListenerResponse response, string contentType, byte[] body)
    {
        response.ContentType = contentType;
        response.OutputStream.Write(body, 0, body.Length);
    }
}
