/*
 * Tests the licence side of the plug-in. It covers the context-menu items every component appends
 * and the reason LicenseValidator gives for each refused licence file. It also covers the area and
 * cost thresholds that apply when no licence file sits beside the .gha.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Grasshopper;
using Xunit;

namespace WelsaTra.Tests
{
    public class LicenceTests
    {
        [Fact]
        public void EveryComponentMenuEndsWithTheLicenceItems()
        {
            Assert.True(File.Exists(Host.GhaPath)); // Host loads WelsaTra.gha before its components are read
            var components = Instances.ComponentServer.ObjectProxies;
            // Eight components are expected, the same set LoadTests names.
            Assert.Equal(8, components.Count);
            foreach (var offered in components)
            {
                var menu = new ToolStripDropDown();
                Host.Create(offered.Name).AppendMenuItems(menu);
                // Order matters: the component name and Enabled come first, then the four licence
                // entries.
                Assert.Equal(new[] { offered.Name, "Enabled", "Sample Files", "Get License Default", "Get License Gmail", "Open License Location" },
                    menu.Items.Cast<ToolStripItem>().Select(item => item.Text));
            }
        }

        /// <summary>
        /// Base64 of the UTF-8 bytes; the licence cases build their first field this way.
        /// </summary>
        static string Encoded(string data) => Convert.ToBase64String(Encoding.UTF8.GetBytes(data));

        [Fact]
        public void LicenceFilesThatDoNotValidateAreRefusedWithTheirReason()
        {
            // The machine list holds one ID, the dashless form of AA-BB-CC-DD-EE-FF, which the
            // matching cases use.
            var thisMachine = new List<string> { "AABBCCDDEEFF" };
            // Each case passes every check before its own and fails one later: no separator, a
            // malformed date, another machine's ID, a past date, and finally a signature that does
            // not verify.
            var refused = new[]
            {
                ("no separator", "License formatted incorrectly"),
                (Encoded("AA-BB-CC-DD-EE-FF") + "|c2ln", "License Date formatted incorrectly"),
                (Encoded("11-22-33-44-55-66|2099-01-01") + "|c2ln", "Unlicensed User"),
                (Encoded("AA-BB-CC-DD-EE-FF|2020-01-01") + "|c2ln", "License out of Date"),
                (Encoded("AA-BB-CC-DD-EE-FF|2099-01-01") + "|bm90IHRoZSBzaWduYXR1cmU=", "Expected Hash not found."),
            };
            foreach (var (text, reason) in refused)
            {
                string file = Path.GetTempFileName();
                File.WriteAllText(file, text);
                // The licence text doubles as the assertion message, so a failure names its case.
                Assert.False(LicenseValidator.ValidateLicenseFile(file, thisMachine, out string message), text);
                Assert.Equal(reason, message);
            }
            // A path that was never written yields the not-found reason.
            Assert.False(LicenseValidator.ValidateLicenseFile(Path.GetTempFileName() + ".lic", thisMachine, out string missing));
            Assert.Equal("License file not found", missing);
        }

        [Fact]
        public void ThresholdsNeedTheLicenceFileBesideTheGha()
        {
            // Precondition: with no .lic file beside the .gha, each threshold check reports the
            // missing file.
            Assert.False(File.Exists(Path.ChangeExtension(Host.GhaPath, ".lic")));
            Assert.False(WelsaTraInfo.IsMaxSQFTReached(999999.9, out string below));
            Assert.Equal("", below);
            // The area limit is inclusive: 1,000,000 counts as reached, while 999,999.9 does not
            // and leaves the message empty.
            Assert.True(WelsaTraInfo.IsMaxSQFTReached(1000000, out string atArea));
            Assert.Equal("License file not found", atArea);
            Assert.False(WelsaTraInfo.IsMaxCostReached(9999999.99, out _));
            // The cost limit is likewise reached at exactly 10,000,000.
            Assert.True(WelsaTraInfo.IsMaxCostReached(10000000, out string atCost));
            Assert.Equal("License file not found", atCost);
        }
    }
}
