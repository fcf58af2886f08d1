// Stand-in for the YouTube Data API v3 videos endpoint (GET .../youtube/v3/videos), which can't be
// reached here. Start: mono YouTubeApi.exe <listen prefix> <data file>
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace YouTubeApi
{
    static class Program
    {
        static readonly string[] Parts = { "id", "status", "snippet", "contentDetails", "statistics" };

        static void Main(string[] args)
        {
            JArray clips = JArray.Parse(File.ReadAllText(args[1]));
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(args[0]);
            listener.Start();
            Console.WriteLine("Listening on " + args[0]);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context, clips);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    context.Response.Abort();
                }
            }
        }

        static void Answer(HttpListenerContext context, JArray clips)
        {
            var query = context.Request.QueryString;
            if (!context.Request.Url.AbsolutePath.TrimEnd('/').EndsWith("/youtube/v3/videos"))
            {
                Send(context.Response, 404, Error(404, "Not found"));
            }
            else if (string.IsNullOrEmpty(query["key"]) || string.IsNullOrEmpty(query["part"]))
            {
                // This stub refuses only a missing or empty key and accepts any non-empty one,
                // while the YouTube Data API rejects a key it does not recognize.
                Send(context.Response, 400, Error(400, "Required parameter: " + (string.IsNullOrEmpty(query["key"]) ? "key" : "part")));
            }
            else
            {
                string[] ids = (query["id"] ?? "").Split(',');
                // Unknown part names are dropped silently here, while the YouTube Data API answers
                // a request with an unexpected part with an error.
                string[] parts = query["part"].Split(',').Where(p => Parts.Contains(p)).ToArray();
                JArray items = new JArray();
                foreach (JObject clip in clips.Where(c => ids.Contains((string)c["id"])))
                {
                    JObject item = new JObject();
                    foreach (string part in parts)
                        if (clip[part] != null) item[part] = clip[part];
                    items.Add(item);
                }
                Send(context.Response, 200, new JObject { ["kind"] = "youtube#videoListResponse", ["items"] = items });
            }
        }

        static JObject Error(int code, string message)
        {
            return new JObject { ["error"] = new JObject { ["code"] = code, ["message"] = message } };
        }

        static void Send(HttpListenerResponse response, int status, JObject body)
        {
            byte[] data = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
            response.StatusCode = status;
            response.ContentType = "application/json; charset=UTF-8";
            response.ContentLength64 = data.Length;
            response.OutputStream.Write(data, 0, data.Length);
            response.Close();
        }
    }
}
