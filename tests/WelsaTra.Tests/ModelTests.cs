/*
 * Tests the Program, Construction Estimate and Assembly components on a Rhino document built in
 * memory. Each test adds geometry to named layers, passes the object IDs to Host.Solve as trees,
 * and reads text or number outputs by parameter name. Costs arrive as Layer,value strings, the
 * same form Assembly emits, so its output can feed the estimate directly.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using Xunit;

namespace WelsaTra.Tests
{
    /// <summary>Program, Estimate and Assembly on a Rhino document built here (one class: one active document at a time).</summary>
    public class ModelTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts on an empty document that
        /// has been made active.
        /// </summary>
        readonly RhinoDoc doc = RhinoDoc.ActiveDoc = new RhinoDoc();

        Guid Add(string layer, GeometryBase geometry)
        {
            // Reuses a layer with that name when present and otherwise adds one, so several
            // objects can share a layer.
            int index = doc.Layers.ToList().FindIndex(l => l.Name == layer);
            if (index < 0) index = doc.Layers.Add(new Layer { Name = layer });
            return doc.Objects.Add(geometry, new ObjectAttributes { LayerIndex = index });
        }

        static Point3d P(double x, double y, double z) => new Point3d(x, y, z);

        /// <summary>
        /// A block standing on a side x side square with its corner at (x, y), height tall.
        /// </summary>
        static Extrusion Block(double x, double y, double side, double height) => new Extrusion(new[] { P(x, y, 0), P(x + side, y, 0), P(x + side, y + side, 0), P(x, y + side, 0) }, height);

        /// <summary>
        /// Reads branch {0} only, as strings. Outputs with several branches are read through
        /// Host.Numbers with a branch index.
        /// </summary>
        static string[] Texts(GH_Component c, string name) => c.Params.Output.Single(p => p.Name == name).VolatileData.get_Branch(new Grasshopper.Kernel.Data.GH_Path(0)).Cast<GH_String>().Select(s => s.Value).ToArray();

        [Fact]
        public void ProgramGivesLayerAndBottomAreaPerMassing()
        {
            // A 10 x 10 block whose base is split in two coplanar 5 x 10 faces (normals down).
            var split = new Brep(new[]
            {
                new[] { P(0, 10, 0), P(5, 10, 0), P(5, 0, 0), P(0, 0, 0) },
                new[] { P(5, 10, 0), P(10, 10, 0), P(10, 0, 0), P(5, 0, 0) },
                new[] { P(0, 0, 3), P(10, 0, 3), P(10, 10, 3), P(0, 10, 3) },
            });
            // Tower's bottom is 20 x 20 = 400, and the Podium's two bottom faces add up to 50 + 50
            // = 100. The Site triangle counts as 0.
            var ids = new[] { Add("Tower", Block(0, 0, 20, 30)), Add("Podium", split), Add("Site", new Mesh(new[] { new[] { P(0, 0, 0), P(9, 0, 0), P(9, 9, 0) } })) };

            // Two branches, Tower and Podium in the first and Site in the second; the outputs keep
            // that branching.
            var c = Host.Solve("Program", ("ID", new[] { new object[] { ids[0], ids[1] }, new object[] { ids[2] } }));
            Assert.Equal(new[] { "Tower", "Podium" }, Texts(c, "Program Name"));
            Assert.Equal(new[] { 400.0, 100 }, Host.Numbers(c, "Program Area", 0));
            Assert.Equal(new[] { 0.0 }, Host.Numbers(c, "Program Area", 1));
        }

        [Fact]
        public void EstimatePricesEachBranchUnitsFirst()
        {
            // A 20 x 10 roof at z = 6, 200 square units in area.
            var roof = Add("Roof", new Surface(new[] { P(0, 0, 6), P(20, 0, 6), P(20, 10, 6), P(0, 10, 6) }));
            var door = Add("Door", new Surface(new[] { P(0, 0, 0), P(1, 0, 0), P(1, 0, 2), P(0, 0, 2) }));
            var block = Add("Block", Block(0, 0, 2, 1));
            // AC holds area prices and UC holds unit prices. Door appears in both, and the unit
            // price of 400 is used rather than 2 x 99 = 198. A $ before a price is accepted.
            var c = Host.Solve("Construction Estimate",
                ("ID", new[] { new object[] { roof, door }, new object[] { block } }),
                ("AC", new object[] { "Roof,$25", "Door,99", "Block,10" }),
                ("UC", new object[] { "Door,400" }));
            // 200 x 25 for the roof and one door at its unit price; the block's 2 x 4 + 4 x 2 sides.
            Assert.Equal(5400, Host.Numbers(c, "Cost Estimate", 0).Single(), 9);
            Assert.Equal(160, Host.Numbers(c, "Cost Estimate", 1).Single(), 9);
            // Every layer has a price, so no error is raised.
            Assert.Empty(c.RuntimeMessages(GH_RuntimeMessageLevel.Error));
        }

        [Fact]
        public void AssemblySumsMaterialCostsFromTheTsv()
        {
            // A triangle of area 0.5, which at 4.5 per unit area costs 2.25 below.
            var roof = Add("Roof", new Surface(new[] { P(0, 0, 0), P(1, 0, 0), P(1, 1, 0) }));
            string tsv = Path.GetTempFileName();
            // A header row, then tab-separated rows of name, dollar cost with thousands commas,
            // and unit. X in the unit column puts the cost under Unit Costs.
            File.WriteAllLines(tsv, new[] { "Material\tCost\tUnit", "Galvanized Metal Roof labor\t$4.50\t", "Galvanized Metal Roof materials\t$6.25\t",
                "Insulation, Walls and Roof, batt and blown\t$1.75\t", "Skylight\t$1,200.00\tX" });
            // Only the chosen materials count; the other rows in the file are ignored.
            var c = Host.Solve("Assembly", ("N", "Roof"), ("M", new object[] { "Galvanized Metal Roof labor", "Skylight" }), ("F", tsv));
            // Costs are written with a point decimal and without the $ or thousands comma.
            Assert.Equal(new[] { "Roof,4.5" }, Texts(c, "Area Costs"));
            Assert.Equal(new[] { "Roof,1200" }, Texts(c, "Unit Costs"));

            // With a comma decimal, the TSV's costs and the Layer,cost lines still read with a point.
            var culture = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                var german = Host.Solve("Assembly", ("N", "Roof"), ("M", "Galvanized Metal Roof labor"), ("F", tsv));
                Assert.Equal(new[] { "Roof,4.5" }, Texts(german, "Area Costs"));
                // Assembly's output goes straight into the estimate: 0.5 x 4.5 = 2.25.
                var estimate = Host.Solve("Construction Estimate", ("ID", roof), ("AC", Texts(german, "Area Costs")));
                Assert.Equal(2.25, Host.Number(estimate, "Cost Estimate"), 9);
            }
            finally { CultureInfo.CurrentCulture = culture; }
        }

        [Fact]
        public void ModelErrorsAndTheAreaThresholdReportAndWithholdOutputs()
        {
            var floor = Add("Floor", new Surface(new[] { P(0, 0, 0), P(10, 0, 0), P(10, 10, 0), P(0, 10, 0) }));
            var huge = Add("Mass", Block(0, 0, 1000, 10));

            // An unknown Guid and a layer with no price each add an error, and the total stays 0.
            var estimate = Host.Solve("Construction Estimate", ("ID", new object[] { floor, Guid.NewGuid() }), ("AC", "Wall,10"));
            Assert.Equal(new[] { "Floor cost information not found.", "Guid(s) not found." }, estimate.RuntimeMessages(GH_RuntimeMessageLevel.Error));
            Assert.Equal(0, Host.Number(estimate, "Cost Estimate"));

            // 100 square units at 10,000 totals 1,000,000. With no licence file this is reported
            // as one error and no output is set.
            var overBudget = Host.Solve("Construction Estimate", ("ID", floor), ("AC", "Floor,10000"));
            Assert.StartsWith("License file not found\r\nMaximum square footage exceeded", Assert.Single(overBudget.RuntimeMessages(GH_RuntimeMessageLevel.Error)));
            Assert.True(Host.NoOutputs(overBudget));

            // Program reports the unknown Guid but still returns the layer of the object it found.
            var missing = Host.Solve("Program", ("ID", new object[] { floor, Guid.NewGuid() }));
            Assert.Equal("Guid(s) not found.", Assert.Single(missing.RuntimeMessages(GH_RuntimeMessageLevel.Error)));
            Assert.Equal(new[] { "Floor" }, Texts(missing, "Program Name"));

            // A 1000 x 1000 base is 1,000,000 square units, the area threshold. Program reports it
            // as a warning, not an error.
            var program = Host.Solve("Program", ("ID", huge));
            Assert.StartsWith("License file not found\r\nMaximum square footage exceeded", Assert.Single(program.RuntimeMessages(GH_RuntimeMessageLevel.Warning)));
            Assert.True(Host.NoOutputs(program));

            // Three bad layer inputs: none, an empty string, and a layer absent from the document.
            // Each gives one error and no outputs.
            foreach (var (layer, message) in new[] { ((object)new object[0], "No layer name input."), ("", "layer name empty."), ("Roof", "The layer - Roof - does the exist.") })
            {
                var assembly = Host.Solve("Assembly", ("N", layer));
                Assert.Equal(message, Assert.Single(assembly.RuntimeMessages(GH_RuntimeMessageLevel.Error)));
                Assert.True(Host.NoOutputs(assembly));
            }
        }
    }
}
