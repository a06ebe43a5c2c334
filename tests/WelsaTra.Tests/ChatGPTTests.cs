/*
 * Runs the ChatGPT component against an HTTP chat server on this machine and checks the reply text
 * and the runtime errors it reports. The constructor picks a free port and starts the server with
 * the expected key. It then points the base-URL environment variable at that server and writes a
 * twelve-byte notes file. Each test solves the component through Host and reads the first item of
 * its first output.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Xunit;

namespace WelsaTra.Tests
{
    /// <summary>The ChatGPT component against the chat-completions stand-in on this machine.</summary>
    public class ChatGPTTests : IDisposable
    {
        const string Key = "sk-test-key";
        readonly HttpListener server;
        readonly string notes = Path.GetTempFileName();

        public ChatGPTTests()
        {
            // Binding to port 0 lets the operating system choose a free port. The probe is stopped
            // at once so the chat server can bind that same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = ChatServer.ChatServer.Start(port, Key);
            // The variable is process-wide, so it is set before any test solves the component, and
            // every later solve in the process sees it.
            Environment.SetEnvironmentVariable("OPENAI_BASE_URL", $"http://127.0.0.1:{port}/v1");
            // These characters are 12 bytes in UTF-8, the size the attachment line is expected to
            // report.
            File.WriteAllText(notes, "twelve bytes");
        }

        public void Dispose() => server.Stop();

        static string Reply(GH_Component c)
        {
            var data = c.Params.Output[0].VolatileData;
            // Returns null when the output holds no data, which is how the tests tell that no
            // reply was produced. Otherwise it returns the first item of the first branch.
            return data.DataCount == 0 ? null : ((GH_String)data.get_Branch(data.Paths[0])[0]).Value;
        }

        [Fact]
        public void ReplyCarriesThePromptAndTheAttachment()
        {
            var c = Host.Solve("ChatGPT", ("K", Key), ("P", "Summarise the notes"), ("A", notes));
            string reply = Reply(c);
            Assert.Contains("for gpt-4o", reply);
            Assert.Contains("user: Summarise the notes", reply);
            Assert.Contains($"Attachment {Path.GetFileName(notes)}: 12 bytes.", reply);
        }

        [Fact]
        public void ServiceErrorsMissingInputsAndMissingFilesAreReported()
        {
            Assert.Equal("$$$ERROR: Incorrect API key provided.", Reply(Host.Solve("ChatGPT", ("K", "sk-wrong"), ("P", "Hi"))));

            string missing = notes + ".gone";
            // One missing and one existing path: the missing one raises a single error, and the
            // existing one is still attached to the reply.
            var partly = Host.Solve("ChatGPT", ("K", Key), ("P", "Hi"), ("A", new object[] { missing, notes }));
            Assert.Equal("File Doesn't Exist: " + missing, Assert.Single(partly.RuntimeMessages(GH_RuntimeMessageLevel.Error)));
            Assert.Contains($"Attachment {Path.GetFileName(notes)}: 12 bytes.", Reply(partly));
            Assert.DoesNotContain(".gone", Reply(partly));

            // Leaving P out, or giving K an empty list, must each yield exactly one error and no
            // reply.
            foreach (var (component, message) in new[] { (Host.Solve("ChatGPT", ("K", Key)), "No input text supplied."), (Host.Solve("ChatGPT", ("K", new object[0]), ("P", "Hi")), "No API Key supplied.") })
            {
                Assert.Equal(message, Assert.Single(component.RuntimeMessages(GH_RuntimeMessageLevel.Error)));
                Assert.Null(Reply(component));
            }
        }
    }
}
