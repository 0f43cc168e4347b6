// Stands in for the game's server: login (1002.gy), rank list (1003.gy), score (1004.gy), nickname (1005.gy) and dataControl.php, kept in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Web;

public static class Program
{
    static readonly Dictionary<string, string> idByMac = new Dictionary<string, string>();
    static readonly Dictionary<string, string> nickname = new Dictionary<string, string>();
    static readonly Dictionary<string, int> best = new Dictionary<string, int>();
    static readonly Dictionary<string, Dictionary<string, string>> extra = new Dictionary<string, Dictionary<string, string>>();
    static readonly string[] extraKeys = { "CLV", "CHID", "PID", "PNDT", "PUSH", "IMGURL" };

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("listening on http://127.0.0.1:" + port + "/");
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
            string path = ctx.Request.RawUrl.Split('?')[0];
            int status = 200;
            string reply;
            try { reply = Answer(path, HttpUtility.ParseQueryString(body)); }
            catch (Exception e) { status = 500; reply = e.Message; }
            if (reply == null) { status = 404; reply = "not found"; }
            Console.WriteLine(ctx.Request.HttpMethod + " " + ctx.Request.RawUrl + " " + body + " -> " + status + " " + reply);
            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = reply.StartsWith("{") ? "application/json; charset=utf-8" : "text/plain; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }

    static string Answer(string path, NameValueCollection form)
    {
        if (path.EndsWith("dataControl.php")) return "ok";
        int at = path.LastIndexOf("kungfu_rank/app/");
        string id = form["id"] ?? "";
        switch (at < 0 ? "" : path.Substring(at + 16))
        {
            case "1002.gy":
                {
                    string mac = form["mac"] ?? "";
                    if (!idByMac.TryGetValue(mac, out id))
                        idByMac[mac] = id = (idByMac.Count + 1).ToString();
                    return Json(new { RC = 0, id = int.Parse(id), nickname = Nick(id) });
                }
            case "1003.gy":
                {
                    var list = best.OrderByDescending(p => p.Value).Select(p => new
                    {
                        user_account_id = p.Key,
                        nickname = Nick(p.Key),
                        score = p.Value,
                        CLV = Extra(p.Key, "CLV"),
                        CHID = Extra(p.Key, "CHID"),
                        PID = Extra(p.Key, "PID"),
                        PNDT = Extra(p.Key, "PNDT"),
                        PUSH = Extra(p.Key, "PUSH"),
                        IMGURL = extra.TryGetValue(p.Key, out var e) && e.TryGetValue("IMGURL", out var u) ? u : ""
                    });
                    return Json(new { RC = 0, rank_list = list.ToList() });
                }
            case "1004.gy":
                {
                    int score;
                    if (id == "" || !int.TryParse(form["score"], out score)) return Json(new { RC = 1 });
                    best[id] = best.TryGetValue(id, out int old) ? Math.Max(old, score) : score;
                    Keep(id, form);
                    return Json(new { RC = 0 });
                }
            case "1005.gy":
                if (id == "" || form["nickname"] == null) return Json(new { RC = 1 });
                nickname[id] = form["nickname"];
                Keep(id, form);
                return Json(new { RC = 0 });
        }
        return null;
    }

    // Keeps the rank row fields (CLV, CHID, PID, PNDT, PUSH, IMGURL) that a post carries.
    static void Keep(string id, NameValueCollection form)
    {
        foreach (string key in extraKeys)
        {
            if (form[key] == null) continue;
            if (!extra.ContainsKey(id)) extra[id] = new Dictionary<string, string>();
            extra[id][key] = form[key];
        }
    }

    static int Extra(string id, string key)
    {
        return extra.TryGetValue(id, out var e) && e.TryGetValue(key, out var v) && int.TryParse(v, out int n) ? n : 0;
    }

    static string Nick(string id) { return nickname.TryGetValue(id, out var n) ? n : ""; }

    static string Json(object value) { return JsonSerializer.Serialize(value); }
}
