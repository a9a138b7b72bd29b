// Stand-in for the game's score and version server: the ranking PHP pages and version.html, scores kept in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

class Program
{
    const string Prefix = "/islandkingdom/";

    class Entry
    {
        public string UserID;
        public string UserName;
        public int Level;
        public double Score;
    }

    static readonly List<Entry> scores = new List<Entry>();

    static void Main(string[] args)
    {
        string port = args.Length > 0 ? args[0] : "8080";
        string version = args.Length > 1 ? args[1] : "2";
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + Prefix);
        listener.Start();
        Console.WriteLine("GameServer on http://127.0.0.1:" + port + Prefix + " version " + version);
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            string reply;
            int status = 200;
            lock (scores)
            {
                Dictionary<string, string> form = ReadForm(context.Request);
                switch (context.Request.Url.AbsolutePath.Substring(Prefix.Length))
                {
                    case "updatescore.php": reply = UpdateScore(form); break;
                    case "loadselfscorerank.php": reply = LoadSelfScoreRank(form); break;
                    case "loadscorerank.php": reply = LoadScoreRank(); break;
                    case "version.html": reply = version; break;
                    default: reply = "not found"; status = 404; break;
                }
            }
            Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " -> " + reply);
            byte[] body = Encoding.UTF8.GetBytes(reply);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    static string UpdateScore(Dictionary<string, string> form)
    {
        string id, name, levelText, scoreText;
        int level;
        double score;
        if (!form.TryGetValue("UserID", out id) || !form.TryGetValue("UserName", out name)
            || !form.TryGetValue("Level", out levelText) || !form.TryGetValue("Score", out scoreText)
            || !int.TryParse(levelText, out level)
            || !double.TryParse(scoreText.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out score))
        {
            return "0";
        }
        if (name.IndexOfAny(new[] { ',', '|' }) >= 0)
        {
            return "-1";
        }
        if (scores.Any(e => e.UserName == name && e.UserID != id))
        {
            return "-2";
        }
        Entry entry = scores.Find(e => e.UserID == id);
        if (entry == null)
        {
            entry = new Entry { UserID = id };
            scores.Add(entry);
        }
        entry.UserName = name;
        entry.Level = level;
        entry.Score = score;
        scores.Sort((a, b) => b.Score.CompareTo(a.Score));
        return "1";
    }

    static string LoadSelfScoreRank(Dictionary<string, string> form)
    {
        string id;
        form.TryGetValue("UserID", out id);
        int index = scores.FindIndex(e => e.UserID == id);
        return index < 0 ? "" : Row(index);
    }

    static string LoadScoreRank()
    {
        return string.Join("|", Enumerable.Range(0, Math.Min(100, scores.Count)).Select(Row));
    }

    static string Row(int index)
    {
        Entry e = scores[index];
        return string.Join(",", index + 1, e.UserID, e.UserName, e.Level, e.Score.ToString("0.0", CultureInfo.InvariantCulture));
    }

    static Dictionary<string, string> ReadForm(HttpListenerRequest request)
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
        string type = request.ContentType ?? "";
        if (type.StartsWith("multipart/form-data"))
        {
            string boundary = "--" + type.Substring(type.IndexOf("boundary=") + 9).Trim('"');
            foreach (string part in body.Split(boundary))
            {
                int nameAt = part.IndexOf("name=");
                int valueAt = part.IndexOf("\r\n\r\n");
                if (nameAt < 0 || valueAt < 0)
                {
                    continue;
                }
                string name = part.Substring(nameAt + 5).Split(';', '\r')[0].Trim('"');
                form[name] = part.Substring(valueAt + 4).TrimEnd('\r', '\n');
            }
        }
        else
        {
            foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0)
                {
                    form[WebUtility.UrlDecode(pair.Substring(0, eq))] = WebUtility.UrlDecode(pair.Substring(eq + 1));
                }
            }
        }
        return form;
    }
}
