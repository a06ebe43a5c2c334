/*
 * Checks that loading WelsaTra.gha registers its assembly under WelsaTraInfo.ID, along with the
 * WelsaTra category icon and symbol. It also checks for exactly eight components, all under
 * WelsaTra / Real Estate with 24-pixel icons.
 */
using System.Drawing;
using System.Linq;
using Grasshopper;
using Xunit;

namespace WelsaTra.Tests
{
    public class LoadTests
    {
        [Fact]
        public void LoadingTheGhaRegistersCategoryInfoAndEightComponents()
        {
            var server = Instances.ComponentServer;
            // The assembly found by ID must be the very file Host loaded.
            Assert.Equal(Host.GhaPath, server.FindAssembly(WelsaTraInfo.ID).Location);
            Assert.NotNull(server.GetCategoryIcon("WelsaTra"));
            Assert.Equal('¥', server.GetCategorySymbolName("WelsaTra"));

            var offered = server.ObjectProxies;
            // Names are sorted before comparing, so registration order does not matter.
            Assert.Equal(new[] { "Assembly", "ChatGPT", "Construction Estimate", "Pro Forma 1", "Pro Forma 2", "Pro Forma 3", "Pro Forma 4", "Program" },
                offered.Select(c => c.Name).OrderBy(n => n));
            Assert.All(offered, c => Assert.Equal(("WelsaTra", "Real Estate"), (c.Category, c.SubCategory)));
            Assert.All(offered, c => Assert.Equal(new Size(24, 24), c.Icon_24x24.Size));
        }
    }
}
