/*
 * Sends one chat request to a chat-completions endpoint and returns the reply text. The
 * constructor copies the key, token limit and model from settings. SubmitMessage builds a system
 * prompt, the user's message and one extra user message per readable non-empty file, then posts
 * them with a bearer key. Failures come back as strings that start with ErrorIndicator rather than
 * as exceptions, so callers must check that prefix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;

namespace WelsaTra.Components
{
    public class OpenAiApiClient4
    {
        /// <summary>
        /// Callers tell failures from replies by this prefix, so changing it changes what every
        /// caller must match.
        /// </summary>
        public static string ErrorIndicator = "$$$ERROR: ";

        private readonly string _apiKey;
        private readonly HttpClient Client = new HttpClient();
        private readonly string textModel;
        public int MaxTokens { get; set; } = 1000;

        private const string contentType = "application/json";

        private readonly string chatEndPoint = (Environment.GetEnvironmentVariable("OPENAI_BASE_URL") ?? "https://api.openai.com/v1") + "/chat/completions";

        public OpenAiApiClient4(OpenAiApiSettings settings)
        {
            _apiKey = settings.ApiKey;
            // This replaces the default of 1000 with whatever the settings hold.
            MaxTokens = settings.MaxTokens;
            textModel = settings.TextModel;
        }

        public string SubmitMessage(string message, List<string> filePaths = null)
        {
            var messages = new List<object>
            {
                new { role = "system", content = "You are a helpful assistant." },
                new { role = "user", content = message }
            };

            if (filePaths != null)
            {
                foreach (var filePath in filePaths) {
                    var fileBase64 = EncodeFileToBase64(filePath);
                    // A file that cannot be read ends the call with an error text rather than a
                    // request without it; an empty file adds nothing.
                    if (fileBase64 == null)
                        return ErrorIndicator + "File could not be read: " + filePath;
                    if (!string.IsNullOrEmpty(fileBase64)) {
                        var fileName = Path.GetFileName(filePath);
                        messages.Add(new {
                            role = "user",
                            content = $"Here is the file {fileName} in base64 format: {fileBase64}"
                        });
                    }
                }
            }

            // The anonymous property names become the JSON keys model, messages and max_tokens, so
            // renaming them changes the request.
            var requestBody = new {
                model = textModel,
                messages,
                max_tokens = MaxTokens
            };
            try
            {
                var request = new HttpRequestMessage(HttpMethod.Post, chatEndPoint);
                request.Headers.Add("Authorization", $"Bearer {_apiKey}");
                request.Content = new StringContent(JsonConvert.SerializeObject(requestBody),
                    Encoding.UTF8, contentType);

                // An HTTP error status does not throw here; the body is parsed either way and
                // checked for an error object below.
                var response = Client.SendAsync(request).Result;
                var responseContent = response.Content.ReadAsStringAsync().Result;

                dynamic jsonResponse = JsonConvert.DeserializeObject(responseContent);

                // A body with no choices, or one that is not JSON, fails inside this expression
                // and is returned through the catch as an error text.
                return jsonResponse.error != null
                    ? ErrorIndicator + jsonResponse.error.message
                    : jsonResponse.choices[0].message.content;
            }
            catch (Exception e)
            {
                return ErrorIndicator + e.Message;
            }
        }

        private string EncodeFileToBase64(string filePath) {
            try {
                var fileBytes = File.ReadAllBytes(filePath);
                return Convert.ToBase64String(fileBytes);
            }
            catch (Exception ex) {
                // Returning null lets SubmitMessage report which path failed.
                Console.WriteLine("Error encoding file to base64: " + ex.Message);
                return null;
            }
        }
    }
}
