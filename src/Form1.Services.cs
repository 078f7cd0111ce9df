/*
 * Form1's network side: each get method sends one text to one web service and returns the
 * translation, or, for the word lookup, an HTML snippet. All of them go through 请求 and read their
 * URLs and keys from the 设置 snapshot, and getYouDao also reads ClassMain.isjiekounum to pick the
 * direction. Baidu and Tencent turn a service error into a WebException that carries the service's
 * message. isLogin writes its answer into ClassMain.isLogin.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Newtonsoft.Json.Linq;

namespace pdf
{
    public partial class Form1
    {
        // The settings, read once before any request: under Mono, HttpUtility's first call swaps in
        // the web configuration, whose appSettings are empty.
        private static readonly NameValueCollection 设置 = new NameValueCollection(ConfigurationManager.AppSettings);

        // Tiers 3 and 6 use Tencent's engine instead of the biomedical one when this is set.
        private bool 是否使用腾讯翻译 = bool.Parse(设置["是否使用腾讯翻译"]);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetCurrentProcess();

        [DllImport("kernel32.dll")]
        private static extern bool SetProcessWorkingSetSize(IntPtr process, int minimumSize, int maximumSize);

        // GET when data is null, else POST data as a form. The answer is read as UTF-8.
        private static string 请求(string url, NameValueCollection data)
        {
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                // Encoding only governs the string that DownloadString returns, so the bytes that
                // UploadValues returns (from a form-encoded POST) are decoded as UTF-8 here.
                return data == null ? client.DownloadString(url) : Encoding.UTF8.GetString(client.UploadValues(url, data));
            }
        }

        // Asks the sign-in service; a service that cannot be reached leaves the user signed out.
        private void isLogin()
        {
            // Any failure, whether in the request, the JSON or the cast of "login", is caught, so
            // the flag ends false and the caller sees no exception.
            try
            {
                ClassMain.isLogin = (bool)JObject.Parse(请求(设置["LoginUrl"], null))["login"];
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                ClassMain.isLogin = false;
            }
        }

        private string getBaiDu(string text)
        {
            return baiDu(设置["BaiDuUrl"], text, "");
        }

        // The biomedical engine: Baidu's domain translation for medicine.
        private string getShengWu(string text)
        {
            return baiDu(设置["BaiDuFieldUrl"], text, "medicine");
        }

        private static string baiDu(string url, string text, string domain)
        {
            string appid = 设置["BaiDuAppId"];
            string salt = new Random().Next(10000, 100000).ToString();
            NameValueCollection data = new NameValueCollection { { "q", text }, { "from", "auto" }, { "to", "zh" }, { "appid", appid }, { "salt", salt } };
            // Only the domain endpoint gets this parameter; with an empty domain the sign below
            // reduces to the MD5 of appid + text + salt + key.
            if (domain != "")
            {
                data.Add("domain", domain);
            }
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(appid + text + salt + domain + 设置["BaiDuKey"]));
                // Lowercase hex, two digits per byte, so the sign is 32 characters.
                data.Add("sign", string.Concat(hash.Select(b => b.ToString("x2"))));
            }
            JObject jo = JObject.Parse(请求(url, data));
            // A failed call carries error_code and error_msg instead of trans_result.
            if (jo["error_code"] != null)
            {
                throw new WebException((string)jo["error_msg"]);
            }
            // One trans_result entry per line of the text, so "hello\nworld" comes back as two
            // entries, joined again into two lines.
            return string.Join("\n", jo["trans_result"].Select(t => (string)t["dst"]));
        }

        private string getGoogle(string text)
        {
            // The first item of the answer lists the segments, and each segment's first item is
            // its translation; they are joined with nothing between them, so line breaks come only
            // from the segment text.
            JArray ja = JArray.Parse(请求(设置["GoogleUrl"] + "?client=gtx&sl=auto&tl=zh-CN&dt=t&q=" + HttpUtility.UrlEncode(text), null));
            return string.Concat(ja[0].Select(t => (string)t[0]));
        }

        // Tencent's TextTranslate, signed with HmacSHA1 over the sorted parameters.
        private string gettengxun(string text)
        {
            Uri uri = new Uri(设置["TengXunUrl"]);
            SortedDictionary<string, string> parameters = new SortedDictionary<string, string>(StringComparer.Ordinal)
            {
                { "Action", "TextTranslate" }, { "Nonce", new Random().Next(1, 100000).ToString() }, { "ProjectId", "0" },
                { "Region", "ap-guangzhou" }, { "SecretId", 设置["TengXunSecretId"] }, { "Source", "auto" }, { "SourceText", text },
                { "Target", "zh" }, { "Timestamp", ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString() }, { "Version", "2018-03-21" }
            };
            // The values go into the signed string unencoded, in ordinal key order (GET + host +
            // path + "?Action=TextTranslate&Nonce=..."), and are URL-encoded only when sent.
            string signed = "GET" + uri.Host + uri.AbsolutePath + "?" + string.Join("&", parameters.Select(p => p.Key + "=" + p.Value));
            using (HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes(设置["TengXunSecretKey"])))
            {
                // Signature is added after the hash, so it is sent but is never part of what is
                // signed.
                parameters.Add("Signature", Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(signed))));
            }
            JToken response = JObject.Parse(请求(uri + "?" + string.Join("&", parameters.Select(p => p.Key + "=" + HttpUtility.UrlEncode(p.Value))), null))["Response"];
            if (response["Error"] != null)
            {
                throw new WebException((string)response["Error"]["Message"]);
            }
            return (string)response["TargetText"];
        }

        // 7 is 有道翻译英译中, 8 is 有道翻译中译英.
        private string getYouDao(string text)
        {
            // Only state 8 asks for Chinese into English; every other state, 7 included, asks for
            // English into Chinese.
            NameValueCollection data = new NameValueCollection { { "doctype", "json" }, { "type", ClassMain.isjiekounum == 8 ? "ZH_CN2EN" : "EN2ZH_CN" }, { "i", text } };
            JObject jo = JObject.Parse(请求(设置["YouDaoUrl"], data));
            // translateResult holds one array of segments per line; a line's segments are joined
            // directly, and the lines with newlines.
            return string.Join("\n", jo["translateResult"].Select(line => string.Concat(line.Select(t => (string)t["tgt"]))));
        }

        // The word lookup: the page shows the word and its meanings.
        private string getBaiDudanci(string text)
        {
            // Only the first suggestion is used, and an empty data array throws here.
            JToken word = JObject.Parse(请求(设置["BaiDuSugUrl"], new NameValueCollection { { "kw", text } }))["data"][0];
            // The result is HTML, so both parts are encoded; in the tests "cancer" gives
            // <p>cancer</p><p>癌症</p>.
            return "<p>" + HttpUtility.HtmlEncode((string)word["k"]) + "</p><p>" + HttpUtility.HtmlEncode((string)word["v"]) + "</p>";
        }
    }
}
