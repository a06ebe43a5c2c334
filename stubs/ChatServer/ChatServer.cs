// Stand-in for the chat-completions service (outside, not reachable here) that the ChatGPT
// component calls through OpenAiApiClient4. It is not that service: it listens on 127.0.0.1,
// accepts the one API key it was started with, and answers POST /v1/chat/completions with a
// reply worked out from the request (model, messages, attachments' names and decoded sizes,
// prompt). Any other key gets 401 with an error body, as the service answers.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ChatServer
{
    public static class ChatServer
    {
        static readonly Regex Attachment = new Regex(@"^Here is the file (.+) in base64 format: (.*)$", RegexOptions.Singleline);

        /// <summary>
        /// chat-server --port N --key KEY [--seconds S] [--parent PID]: serves until S seconds
        /// (600 by default) have passed or the process PID has ended.
        /// </summary>
        static int Main(string[] args)
        {
            string Option(string name, string fallback)
            {
                int index = Array.IndexOf(args, name);
                return index >= 0 && index + 1 < args.Length ? args[index + 1] : fallback;
            }
            string key = Option("--key", null);
            if (key == null)
            {
                Console.Error.WriteLine("usage: ChatServer --port N --key KEY [--seconds S] [--parent PID]");
                return 2;
            }
            int port = int.Parse(Option("--port", "8089"));
            var deadline = DateTime.UtcNow.AddSeconds(double.Parse(Option("--seconds", "600")));
            string parent = Option("--parent", null);
            var listener = Start(port, key);
            Console.WriteLine($"Chat-completions stand-in on http://127.0.0.1:{port}/v1 until {deadline:HH:mm:ss} UTC");
            while (DateTime.UtcNow < deadline && (parent == null || IsRunning(int.Parse(parent)))) Thread.Sleep(500);
            listener.Stop();
            return 0;
        }

        static bool IsRunning(int id)
        {
            try { return !Process.GetProcessById(id).HasExited; }
            catch (ArgumentException) { return false; }
        }

        /// <summary>Starts serving on a background thread; Stop the listener to end it.</summary>
        public static HttpListener Start(int port, string key)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    Answer(context, key);
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        static void Answer(HttpListenerContext context, string key)
        {
            var (status, body) = Reply(context.Request, key);
            var bytes = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        static JObject Error(string message) => new JObject { ["error"] = new JObject { ["message"] = message } };

        static (int, JObject) Reply(HttpListenerRequest request, string key)
        {
            if (request.HttpMethod != "POST" || request.Url.AbsolutePath != "/v1/chat/completions")
                return (404, Error($"Unknown request {request.HttpMethod} {request.Url.AbsolutePath}"));
            if (request.Headers["Authorization"] != "Bearer " + key)
                return (401, Error("Incorrect API key provided."));
            JObject chat;
            try
            {
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) chat = JObject.Parse(reader.ReadToEnd());
            }
            catch (JsonReaderException e)
            {
                return (400, Error("The body is not JSON: " + e.Message));
            }

            var messages = chat["messages"] as JArray ?? new JArray();
            var text = new StringBuilder($"{messages.Count} messages for {chat["model"]} (max_tokens {chat["max_tokens"]}).");
            foreach (var message in messages)
            {
                string content = (string)message["content"] ?? "";
                var file = Attachment.Match(content);
                if (file.Success)
                {
                    text.Append($"\nAttachment {file.Groups[1].Value}: {Convert.FromBase64String(file.Groups[2].Value).Length} bytes.");
                }
                else
                {
                    text.Append($"\n{message["role"]}: {content}");
                }
            }
            var reply = new JObject { ["role"] = "assistant", ["content"] = text.ToString() };
            return (200, new JObject
            {
                ["object"] = "chat.completion",
                ["model"] = chat["model"],
                ["choices"] = new JArray(new JObject { ["index"] = 0, ["message"] = reply, ["finish_reason"] = "stop" }),
            });
        }
    }
}
