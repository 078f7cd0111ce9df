// Stand-in for the web services that the program calls: the sign-in service (always signed in) and
// the Baidu, Google, Tencent and Youdao translation APIs, which cannot be reached here. It listens
// wherever the program's settings point, checks Baidu's sign and Tencent's signature against the
// keys there, and answers in each service's JSON shape, translating word by word from glossary.txt.
// Each request is printed (path and text) and kept in Requests.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Newtonsoft.Json.Linq;

namespace TranslateServer
{
    public static class Server
    {
        // "path text" for each request, in order.
        public static readonly List<string> Requests = new List<string>();
        // The keys that signatures are checked against, read at Start: under Mono, HttpUtility's
        // first call swaps in the web configuration, whose appSettings are empty.
        public static string BaiDuKey;
        public static string TengXunSecretKey;

        private static readonly Dictionary<string, string> toChinese = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "glossary.txt"))
            .Select(line => line.Split('\t')).ToDictionary(pair => pair[0], pair => pair[1]);
        // Chinese to English, longest Chinese first; the first of two English words for one Chinese wins.
        private static readonly List<KeyValuePair<string, string>> toEnglish = toChinese.GroupBy(e => e.Value)
            .Select(g => new KeyValuePair<string, string>(g.Key, g.First().Key)).OrderByDescending(e => e.Key.Length).ToList();

        static void Main()
        {
            Start();
            Thread.Sleep(Timeout.Infinite);
        }

        public static void Start()
        {
            BaiDuKey = ConfigurationManager.AppSettings["BaiDuKey"];
            TengXunSecretKey = ConfigurationManager.AppSettings["TengXunSecretKey"];
            HttpListener listener = new HttpListener();
            foreach (string prefix in ConfigurationManager.AppSettings.AllKeys.Select(k => ConfigurationManager.AppSettings[k])
                .Where(v => v.StartsWith("http://")).Select(v => new Uri(v).GetLeftPart(UriPartial.Authority) + "/").Distinct())
            {
                listener.Prefixes.Add(prefix);
                Console.WriteLine("listening at " + prefix);
            }
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context = listener.GetContext();
                    try
                    {
                        Answer(context);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                        context.Response.StatusCode = 500;
                        context.Response.Close();
                    }
                }
            }) { IsBackground = true }.Start();
        }

        private static void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            NameValueCollection p = HttpUtility.ParseQueryString(context.Request.Url.Query);
            using (StreamReader body = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                p.Add(HttpUtility.ParseQueryString(body.ReadToEnd()));
            }
            string text = p["q"] ?? p["kw"] ?? p["i"] ?? p["SourceText"] ?? "";
            lock (Requests)
            {
                Requests.Add(path + " " + text);
            }
            Console.WriteLine(path + " " + text);

            JToken answer;
            if (path == "/login")
            {
                answer = new JObject { ["login"] = true };
            }
            else if (path == "/api/trans/vip/translate" || path == "/api/trans/vip/fieldtranslate")
            {
                // Only the sign is checked, so any appid passes; the real Baidu API also rejects
                // an appid that it does not know, with an error of its own.
                if (p["sign"] != Md5(p["appid"] + text + p["salt"] + p["domain"] + BaiDuKey))
                {
                    answer = new JObject { ["error_code"] = "54001", ["error_msg"] = "Invalid Sign" };
                }
                else
                {
                    answer = new JObject
                    {
                        ["from"] = p["from"], ["to"] = p["to"],
                        ["trans_result"] = new JArray(text.Split('\n').Select(line => new JObject { ["src"] = line, ["dst"] = Translate(line, p["to"] != "en") }))
                    };
                }
            }
            else if (path == "/translate_a/single")
            {
                string[] lines = text.Split('\n');
                answer = new JArray(new JArray(lines.Select((line, i) =>
                    new JArray(Translate(line, p["tl"].StartsWith("zh")) + (i < lines.Length - 1 ? "\n" : ""), line, null, null, 1))), null, "auto");
            }
            else if (path == "/translate")
            {
                answer = new JObject
                {
                    ["type"] = p["type"], ["errorCode"] = 0,
                    ["translateResult"] = new JArray(text.Split('\n').Select(line =>
                        new JArray(new JObject { ["src"] = line, ["tgt"] = Translate(line, p["type"] != "ZH_CN2EN") })))
                };
            }
            else if (path == "/sug")
            {
                answer = new JObject
                {
                    ["errno"] = 0,
                    ["data"] = new JArray(toChinese.Where(e => e.Key.StartsWith(text.ToLower())).Select(e => new JObject { ["k"] = e.Key, ["v"] = e.Value }))
                };
            }
            else if (path == "/" && p["Action"] == "TextTranslate")
            {
                string signed = "GET" + context.Request.Url.Host + path + "?" + string.Join("&", p.AllKeys.Where(k => k != "Signature")
                    .OrderBy(k => k, StringComparer.Ordinal).Select(k => k + "=" + p[k]));
                string requestId = Guid.NewGuid().ToString();
                using (HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes(TengXunSecretKey)))
                {
                    // Timestamp and Nonce are only signed, never checked, whereas Tencent Cloud
                    // rejects a request whose Timestamp is too far from its own clock.
                    answer = p["Signature"] != Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(signed)))
                        ? new JObject { ["Response"] = new JObject { ["Error"] = new JObject { ["Code"] = "AuthFailure.SignatureFailure", ["Message"] = "The provided credentials could not be validated." }, ["RequestId"] = requestId } }
                        : new JObject { ["Response"] = new JObject { ["TargetText"] = Translate(text, p["Target"] != "en"), ["Source"] = p["Source"], ["Target"] = p["Target"], ["RequestId"] = requestId } };
                }
            }
            else
            {
                context.Response.StatusCode = 404;
                context.Response.Close();
                return;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer.ToString());
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static string Md5(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }

        // Word by word: English words to Chinese, or Chinese to English longest match first. Unknown
        // words stay as they are.
        private static string Translate(string text, bool intoChinese)
        {
            if (intoChinese)
            {
                return Regex.Replace(text, "[A-Za-z]+", m => toChinese.TryGetValue(m.Value.ToLower(), out string zh) ? zh : m.Value);
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < text.Length;)
            {
                KeyValuePair<string, string> hit = toEnglish.FirstOrDefault(e => string.CompareOrdinal(text, i, e.Key, 0, e.Key.Length) == 0);
                if (hit.Key == null)
                {
                    sb.Append(text[i++]);
                    continue;
                }
                if (sb.Length > 0 && char.IsLetter(sb[sb.Length - 1]))
                {
                    sb.Append(' ');
                }
                sb.Append(hit.Value);
                i += hit.Key.Length;
            }
            return sb.ToString();
        }
    }
}
