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
                        // The game sends none of the row's other fields: they answer as they always are.
                        CLV = 0, CHID = 0, PID = 0, PNDT = 0, PUSH = 0, IMGURL = ""
                    });
                    return Json(new { RC = 0, rank_list = list.ToList() });
                }
            case "1004.gy":
                {
                    int score;
                    if (id == "" || !int.TryParse(form["score"], out score)) return Json(new { RC = 1 });
                    best[id] = best.TryGetValue(id, out int old) ? Math.Max(old, score) : score;
                    return Json(new { RC = 0 });
                }
            case "1005.gy":
                if (id == "" || form["nickname"] == null) return Json(new { RC = 1 });
                nickname[id] = form["nickname"];
                return Json(new { RC = 0 });
        }
        return null;
    }

    static string Nick(string id) { return nickname.TryGetValue(id, out var n) ? n : ""; }

    static string Json(object value) { return JsonSerializer.Serialize(value); }
}
