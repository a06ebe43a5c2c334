using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Newtonsoft.Json;

namespace WelsaTra.Components;

/// <summary>
/// Grasshopper component that reads a key, a prompt and optional file paths, passes them to the
/// client's SubmitMessage, and outputs the returned text as Response.
/// </summary>
public class ChatGPT : GH_Component
{
    protected override System.Drawing.Bitmap Icon => Resource.ChatGPT;
    public ChatGPT() : base("ChatGPT", "CGPT", "Chat GPT Connection", "WelsaTra", "Real Estate") { }
    public override System.Guid ComponentGuid => new("BB1770FC-72EC-4532-B4BA-07FC8E1DE2AF");
    private const string _apiKey = "";
    protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
    {
        base.AppendAdditionalComponentMenuItems(menu);
        LicenseValidator.AddGetLicenseOption(menu);
    }
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
        pManager.AddTextParameter("API Key", "K", "ChatGPT API Key", GH_ParamAccess.item, _apiKey);
        pManager.AddTextParameter("Prompt", "P", "Text to send to ChatGPT", GH_ParamAccess.item);
        pManager.AddTextParameter("Attach", "A", "Files to attach to ChatGPT prompt", GH_ParamAccess.list);
        // Only the attachment list may be left unconnected, so SolveInstance stops with an error
        // when the key or the prompt is missing.
        pManager[2].Optional = true;
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
        pManager.AddTextParameter("Response", "R", "ChatGPT Response", GH_ParamAccess.item);
    }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
        string apiKey = "";
        string inputText = "";
        // The key is checked first and the prompt is read only if a key was found, so each solve
        // reports at most one missing-input error.
        if (!DA.GetData(0, ref apiKey))
            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "No API Key supplied.");
        else if (!DA.GetData(1, ref inputText))
            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "No input text supplied.");
        else
        {
            List<string> files = new List<string>();
            DA.GetDataList(2, files);
            // Walks the list backwards so RemoveAt(i) doesn't shift indexes still to be checked;
            // e.g. with paths [a, b, c] where b is missing, b is reported and dropped, leaving [a,
            // c].
            for (int i = files.Count - 1; i >= 0; i--) {
                if (File.Exists(files[i])) { continue; }
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "File Doesn't Exist: " + files[i]);
                files.RemoveAt(i);
            }
          
            var model = "gpt-4o";
            
            // Both MaxTokens and TextModel are set here, so the defaults in OpenAiApiSettings
            // don't apply to this component.
            var settings = new OpenAiApiSettings(apiKey)
            {
                MaxTokens = 1000,
                TextModel = model
            };
            
            var client = new OpenAiApiClient4(settings);
            string result = client.SubmitMessage(inputText, files);
          
            DA.SetData(0, result);
        }
    }
}


/// <summary>
/// Holds the values a client copies in its constructor; only ApiKey is fixed once the object is
/// built.
/// </summary>
public class OpenAiApiSettings
{
    public string ApiKey { get; }
    public int MaxTokens { get; set; } = 1000;
    public string TextModel { get; set; } = "gpt-3.5-turbo-instruct";

    public OpenAiApiSettings(string apiKey)
    {
        ApiKey = apiKey;
    }
}

public class OpenAiApiClient
{
    private readonly string _apiKey;
    public int MaxTokens { get; set; } = 1000;
    /// <summary>
    /// Each client creates its own HttpClient, and the constructor adds the bearer header to it
    /// once.
    /// </summary>
    private readonly HttpClient Client = new HttpClient();
    private readonly string textModel;
    
    private const string contentType = "application/json";
    private const string completionsEndPoint = "https://api.openai.com/v1/completions";
    public static string ErrorIndicator = "$$$ERROR: ";

    public OpenAiApiClient(OpenAiApiSettings settings)
    {
        _apiKey = settings.ApiKey;
        MaxTokens = settings.MaxTokens;
        textModel = settings.TextModel;
        Client.DefaultRequestHeaders.Add("Authorization", "Bearer " + _apiKey);
    }
    
    public string SubmitMessage(string prompt)
    {
        // The anonymous object serializes to JSON with the keys prompt, model and max_tokens.
        var request = new { prompt, model = textModel, max_tokens = MaxTokens };
        try
        {
            var response = Client
                .PostAsync(completionsEndPoint, new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, contentType))
                .Result;
            var resultJson = response.Content.ReadAsStringAsync().Result;
            dynamic obj = JsonConvert.DeserializeObject<dynamic>(resultJson);
            // If the reply has an error object, its message is returned with the ErrorIndicator
            // prefix; otherwise the first choice's text is returned. If choices is missing or
            // empty, the indexing throws and the catch below turns that into an ErrorIndicator
            // string.
            return obj.error != null ? $"{ErrorIndicator}{obj.error.message}" : obj.choices[0].text;
        }
        catch (Exception ex)
        {
            // Network, HTTP and JSON exceptions are not rethrown, so callers must check for the
            // ErrorIndicator prefix to tell a failure from an answer.
            return $"{ErrorIndicator}{ex.Message}";
        }

    }
}
