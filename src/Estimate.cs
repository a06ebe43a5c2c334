using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.DocObjects;
using Rhino.Geometry;

namespace WelsaTra{
    public class Estimate : Grasshopper.Kernel.GH_Component
    {
        /// Initializes a new instance of the Estimate class.
        /// Subcategory the panel. If you use non-existing tab or panel names, new tabs/panels will automatically be created.
        public Estimate()
          : base("Construction Estimate", "Estimate",
              "Caculate the construction estimate based on Unit and Area prices",
              "WelsaTra", "Real Estate")
        {
        }

        protected override void AppendAdditionalComponentMenuItems(System.Windows.Forms.ToolStripDropDown menu)
        {
            base.AppendAdditionalComponentMenuItems(menu);
            LicenseValidator.AddGetLicenseOption(menu);
        }

        /// Registers all the input parameters for this component.
        protected override void RegisterInputParams(Grasshopper.Kernel.GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Assembly GUIDs", "ID", "GUIDs that represent assembly surfaces", GH_ParamAccess.tree);
            pManager.AddTextParameter("Area Costs", "AC", "Comma separated line items that represents a Layer name and area cost (i.e. FLOOR,25)", GH_ParamAccess.list);
            pManager.AddTextParameter("Unit Costs", "UC", "Comma separated line items that represents a Layer name and unit cost (i.e. Window,40)", GH_ParamAccess.list);
            pManager[1].Optional = true;
            pManager[2].Optional = true;
        }

        /// Registers all the output parameters for this component.
        protected override void RegisterOutputParams(Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddNumberParameter("Cost Estimate", "CE", "Estimated cost of assemblies based on area and unit costs", GH_ParamAccess.tree);
        }

        /// This is the method that actually does the work.
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Structure<IGH_Goo> guids;
            List<string> areaCostsRaw = new List<string>();
            List<string> unitCostsRaw = new List<string>();
            if (!DA.GetDataTree(0, out guids))
                return;


            // An empty tree ends the solve without setting the output, so downstream components
            // receive no data.
            if (guids.DataCount == 0)
            {
            }
            else
            {
                DA.GetDataList(1, areaCostsRaw);
                DA.GetDataList(2, unitCostsRaw);
                // With neither cost list supplied there is nothing to price, so no output is set.
                if (areaCostsRaw.Count == 0 && unitCostsRaw.Count == 0)
                    return;

                Dictionary<string, double> areaCosts = ParseCostInputs(areaCostsRaw);
                Dictionary<string, double> unitCosts = ParseCostInputs(unitCostsRaw);

                DataTree<double> costEstimates = EstimateConstructionCost(guids, areaCosts, unitCosts);
                // The limit is checked against the sum of every value in the estimate tree. When
                // the limit is reached, no estimate is output at all.
                double squareFootage = ProFormaBase.SumDataTreeValues(costEstimates);
                string message;
                if (WelsaTraInfo.IsMaxSQFTReached(squareFootage, out message))
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, message + "\r\nMaximum square footage exceeded, please right-click component and select 'Get License' to request a license upgrade.");
                    return;
                }

                DA.SetDataTree(0, costEstimates);
            }

        }

        private DataTree<double> EstimateConstructionCost(GH_Structure<IGH_Goo> guids, Dictionary<string, double> areaCosts, Dictionary<string, double> unitCosts)
        {
            DataTree<double> costEst = new DataTree<double>();
            for (int i = 0; i < guids.PathCount; i++)
            {
                var path = guids.get_Path(i);
                // Each item is converted to a GUID below, so text ids are read too.
                var branch = guids.get_Branch(i).Cast<IGH_Goo>().ToList();
                double sum = 0;
                for (int j = 0; j < branch.Count; j++)
                {
                    var guid = new Guid();
                    GH_Convert.ToGUID_Primary(branch[j], ref guid);
                    RhinoObject obj = null;
                    // Find returns null for an unknown id, and the "is" test is false for null. A
                    // missing object is reported and skipped, and its branch total stays partial.
                    if (Rhino.RhinoDoc.ActiveDoc.Objects.Find(guid) is RhinoObject){
                        obj = Rhino.RhinoDoc.ActiveDoc.Objects.Find(guid);
                    }
                    else{
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Guid(s) not found.");
                        continue;
                    }

                    int layerIndex = obj.Attributes.LayerIndex;
                    // The layer is looked up by the object's layer index, so the match is on the
                    // layer's short name only.
                    var layer = Rhino.RhinoDoc.ActiveDoc.Layers.FindIndex(layerIndex);
                    string layerKey = layer.Name;
                    // Unit prices are checked first. A layer listed in both inputs is charged once
                    // per object at its unit price, and its area price is never used.
                    if (unitCosts.ContainsKey(layerKey))
                    {
                        sum += (unitCosts[layerKey]);
                        continue;
                    }
                    if (areaCosts.ContainsKey(layerKey))
                    {
                        double measurement = 0;
                        // Geometry of any type other than those tested here leaves measurement at
                        // 0, so the object adds nothing to the total.
                        if (obj.Geometry is Extrusion extrusion)
                        {
                            var ext = extrusion.ToBrep();
                            measurement = ext.GetArea();
                        }
                        else if (obj.Geometry is Brep brep)
                        {
                            measurement = brep.GetArea();
                        }
                        else if (obj.Geometry is Surface surface)
                        {
                            var surfaceBrep = surface.ToBrep();
                            measurement = surfaceBrep.GetArea();
                        }
                        else if (obj.Geometry is Mesh mesh)
                        {
                            AreaMassProperties amp = AreaMassProperties.Compute(mesh);
                            measurement = amp.Area;
                        }
                        // For example, 12.5 of area on a layer priced at 25 adds 312.5.
                        sum += (measurement * areaCosts[layerKey]);
                        continue;
                    }
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, layerKey + " cost information not found.");

                }
                // Each input path gets exactly one sum. A branch whose objects are all missing or
                // unpriced still outputs 0.
                costEst.Add(sum, path);

            }
            return costEst;
        }

        Dictionary<string, double> ParseCostInputs(List<string> costs)
        {
            Dictionary<string, double> parsedCosts = new Dictionary<string, double>();
            foreach (var cost in costs)
            {
                // Text is split on every comma. "FLOOR,25" yields key FLOOR and cost 25.
                // "FLOOR,1,200" yields cost 1, and fields after the second are ignored.
                var values = cost.Split(',');

                if (values.Length < 2)
                {
                    //Ignore Single values
                    continue;
                }

                // The first entry for a name wins, and later duplicates are dropped.
                if (parsedCosts.ContainsKey(values[0]))
                {
                    //Skip Dup names
                    continue;
                }

                double val;
                // If the Parse fails..Remove all but numbers
                if (!double.TryParse(values[1], NumberStyles.Float, CultureInfo.InvariantCulture, out val))
                {
                    //Preparse incase costs include $ 
                    string successfulParse = RemoveNonNumeric(values[1]);
                    //Do another try 
                    if (!double.TryParse(successfulParse, NumberStyles.Float, CultureInfo.InvariantCulture, out val))
                    {
                        // An entry whose cost cannot be read even after stripping is left out, so
                        // that layer is reported as missing its cost information.
                        continue;
                    }


                }

                parsedCosts.Add(values[0], val);
            }

            return parsedCosts;
        }
        /// <summary>
        /// This keeps only digits and the first decimal point. "$25.50" becomes "25.50" and "1.2.3"
        /// becomes "1.23". Minus signs are dropped, so a negative cost comes back positive.
        /// </summary>
        public static string RemoveNonNumeric(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                // Empty input returns an empty string, which the caller's TryParse then rejects.
                return string.Empty;
            }

            StringBuilder output = new StringBuilder();
            bool pointFound = false;


            foreach (char c in input)
            {
                // Check if the current character is a digit
                if (char.IsDigit(c))
                {
                    output.Append(c);
                }
                // Check if the current character is a decimal point and hasn't been found before
                else if (c == '.' && !pointFound)
                {
                    output.Append(c);
                    pointFound = true;
                }
            }

            return output.ToString();
        }


        /// Provides an Exposure setting for placement on the toolbar.
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.primary; }
        }

        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        protected override System.Drawing.Bitmap Icon
        {
            get { return Resource.ConstructionEstimate; }
        }

        /// Each component must have a unique Guid to identify it. It is vital this Guid doesn't change otherwise old ghx files that use the old ID will partially fail during loading.
        public override Guid ComponentGuid
        {
            get { return new Guid("B1D8D058-1BB4-43BD-8134-5117BCA8C743"); }
        }
    }
}
