/*
 * Prices one building assembly. A Grasshopper component takes a layer name and a list of material
 * names, reads a tab-separated cost table, and sorts each row into either an area cost or a unit
 * cost. It then adds up the costs of the listed materials and outputs two texts of the form
 * layer,total: one for area costs and one for unit costs. When the Materials input holds nothing,
 * three sample materials are written into it before it is read, so the solve goes on with them.
 * ProFormaObject is a holder of pro forma figures with no logic of its own.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
namespace WelsaTra {
    /// <summary>
    /// A property bag of scalar figures, percentages, totals and per-year arrays, with no
    /// calculations or checks; each array stays null until something assigns it.
    /// </summary>
    public class ProFormaObject {
        public double units { get; set; }
        public double squareFootPerUnit { get; set; }
        public double constructionCost { get; set; }
        public double salePrice { get; set; }
        public double propertyAcquisition { get; set; }

        public double constructionContingencyPercent { get; set; }
        public double planningDesignApprovalFeesPercent { get; set; }
        public double legalAccountingPercent { get; set; }
        public double marketingRealtorFeesPercent { get; set; }
        public double closingCostsPercent { get; set; }

        public double constructionCosts { get; set; }
        public double constructionContingency { get; set; }
        public double planningDesignApprovalFees { get; set; }
        public double legalAccounting { get; set; }
        public double marketingRealtorFees { get; set; }
        public double closingCosts { get; set; }

        public double projectCost { get; set; }
        public double totalSquareFeet { get; set; }
        public double unitSalePrice { get; set; }
        public double totalSalePrice { get; set; }
        public double cashOnCash { get; set; }
        public double ROI { get; set; }
        public double profitMultiple { get; set; }
        public double loanPeriod { get; set; }
        public double salePeriod { get; set; }

        public double LTC { get; set; }
        public double constructionLoanInterestRate { get; set; }
        public double constructionDraws { get; set; }
        public double marketingRealtorAndClosingFees { get; set; }

        public double financedAmount { get; set; }
        public double constructionLoan { get; set; }
        public double developerEquity { get; set; }
        public double accruedInterest { get; set; }
        public double totalFinancedProjectCost { get; set; }
        public double equityROI { get; set; }

        public double[] interestOnConstructionLoan { get; set; }
        public double[] constructionLoanBalance { get; set; }

        public double investorLenderRequiredEquityPercent { get; set; }
        public double investorPreferredReturnPercent { get; set; }
        public double developerLenderRequiredEquityPercent { get; set; }
        public double constructionLoanPayOff { get; set; }

        public double currentTaxLiability { get; set; }
        public double mezzanineDebt { get; set; }
        public double mezzanineProfit { get; set; }
        public double developerProfit { get; set; }

        public double taxLiability { get; set; }
        public double tax { get; set; }
        public double netCashOnCash { get; set; }
        public double afterTaxROI { get; set; }

        public double developmentCost { get; set; }
        public double propertyValueInput { get; set; }
        public double propertyValuePercent { get; set; }
        public double landAppraisal { get; set; }
        public double interestRate { get; set; }
        public double debtServiceInput { get; set; }
        public double propertyAppreciation { get; set; }
        public double rentStepUp { get; set; }
        public double vacancyRate { get; set; }
        public double grossRentInput { get; set; }

        public double expensesPercent { get; set; }

        public int years { get; set; }

        public double[] mortgageBeginningBalance { get; set; }
        public double[] amortizationOfPrincipal { get; set; }
        public double[] accruedInterestARR { get; set; }
        public double[] mortgageEndBalance { get; set; }

        public double[] grossRent { get; set; }
        public double[] expenses { get; set; }
        public double[] vacancy { get; set; }
        public double[] NOI { get; set; }
        public double[] propertyValue { get; set; }
        public double sell { get; set; }
        public double marketingRealtorClosingFees { get; set; }
        public double[] cashFlow { get; set; }

        public double IRR { get; set; }
        public double[] debtService { get; set; }
        public double[] mortgagePayoff { get; set; }
        public double[] beforeTaxCashFlow { get; set; }
        public double beforeTaxIRR { get; set; }
        public double[] depreciation { get; set; }
        public double[] taxableIncome { get; set; }
        public double[] incomeTax { get; set; }
        public double[] capitalGainsTax { get; set; }
        public double[] depreciationRecapture { get; set; }
        public double[] afterTaxCashFlow { get; set; }
        public double afterTaxIRR { get; set; }
    }
    public class Assembly : Grasshopper.Kernel.GH_Component {
        /// <summary>
        /// Field initializers run before the base constructor, which is where RegisterInputParams
        /// reads this value as the F default. Each solve then overwrites it from F, so the field
        /// ends up holding the last path this instance used.
        /// </summary>
        private string _tsv = @"C:\Users\jdoe\Documents\CostEstimate\Construction Cost Estimates - Costs.tsv";
        public Assembly()
          : base("Assembly", "Assembly", "Create Assembly definitions to create area and unit prices", "WelsaTra", "Real Estate") {
        }

        // Add Button
        public override void CreateAttributes() {
            m_attributes = new Attributes_Button(this, "Update");
        }

        protected override void AppendAdditionalComponentMenuItems(System.Windows.Forms.ToolStripDropDown menu) {
            // The base items are appended first, so the license option follows them in the menu.
            base.AppendAdditionalComponentMenuItems(menu);
            LicenseValidator.AddGetLicenseOption(menu);
        }

        /// Registers all the input parameters for this component.
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager) {

            // The registration order fixes the indices SolveInstance reads: 0 is the name, 1 the
            // materials and 2 the table path.
            pManager.AddTextParameter("Assembly Name", "N", "Names that represent assembly surfaces (these should match Rhino Layer names)", GH_ParamAccess.item);
            pManager.AddTextParameter("Materials", "M", "Materials for this assembly", GH_ParamAccess.list);
            pManager.AddTextParameter("TSV Material Costs", "F", "TSV File with Material Costs", GH_ParamAccess.item, _tsv);
            // Only the name is required: an empty Materials input is filled with samples, and the
            // path falls back on its default.
            pManager[1].Optional = true;
            pManager[2].Optional = true;
        }

        /// Registers all the output parameters for this component.
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // Both outputs are single text items, set as indices 0 and 1 at the end of
            // SolveInstance; after any early return they stay empty.
            pManager.AddTextParameter("Area Costs", "AC", "Comma separated line items that represents a Layer name and area cost (i.e. FLOOR,25)", GH_ParamAccess.item);
            pManager.AddTextParameter("Unit Costs", "UC", "Comma separated line items that represents a Layer name and unit cost (i.e. Window,40)", GH_ParamAccess.item);
        }

        /// This is the method that actually does the work.
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA) {

            // Input 1 is registered as a text parameter, so this cast gives the Materials
            // parameter itself, whose data is edited below.
            GH_PersistentParam<GH_String> materialInput = Params.Input[1] as GH_PersistentParam<GH_String>;

            var sampleMaterials = new List<string> {
                "Galvanized Metal Roof labor",
                "Galvanized Metal Roof materials",
                "Insulation, Walls and Roof, batt and blown"
            };

            // The sample materials stand in only when no materials are given.
            if (materialInput.VolatileData.DataCount == 0) {
                // After the clear there are no paths, so the first parameterless Append creates
                // {0} and the later ones join that last path; no earlier items mix with the
                // samples.
                materialInput.PersistentData.ClearData();

                var path = new Grasshopper.Kernel.Data.GH_Path(0);
                for (int i = 0; i < sampleMaterials.Count; i++) {
                    materialInput.PersistentData.Append(new GH_String(sampleMaterials[i]));
                    // The inputs have already collected their data before SolveInstance runs, so
                    // the samples must also go into the volatile data, at {0} indices 0 to 2, for
                    // GetDataList to see them in this solve. The persistent copy keeps them for
                    // later solves.
                    materialInput.AddVolatileData(path, i, new GH_String(sampleMaterials[i]));
                }
            }



            string layerName = "";
            List<string> materials = new List<string>();
            // Get input data
            if (!DA.GetData(0, ref layerName)) {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "No layer name input.");
                return;
            }
            if (string.IsNullOrEmpty(layerName)) {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "layer name empty.");
                return;
            }
            if (!this.LayerExists(layerName)) {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "The layer - " + layerName + " - does the exist.");
                return;
            }
            // The return value is ignored; the count check below also catches items that failed to
            // convert.
            DA.GetDataList(1, materials);
            if (materials.Count == 0) {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "No input materials found");
                return;
            }

            // When F holds no item, GetData returns false and leaves _tsv unchanged, so the
            // previous path is used again.
            DA.GetData(2, ref _tsv);
            var materialUnitCosts = new Dictionary<string, double>();
            var materialAreaCosts = new Dictionary<string, double>();

            // Read the file and load the data
            if (!File.Exists(_tsv)) {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "TSV file not found: " + _tsv);
                return;
            }

            // The whole file is read on every solve, so edits to the table take effect on the next
            // solve.
            string[] lines = File.ReadAllLines(_tsv);

            // Assuming the first line of the file contains headers, we start from the second line
            // We also assume that the first column contains the material names
            for (int i = 1; i < lines.Length; i++) {
                // Row 0 is treated as a header; each later row gives the name in column 0, the
                // cost in column 1 and the unit flag in column 2.
                var fields = lines[i].Split("\t".ToCharArray());
                var materialName = fields[0];
                try {
                    var costString = fields[1].Replace("$", "");
                    costString = costString.Replace(",", "");
                    // "$1,250.50" becomes "1250.50" and parses as 1250.5. The invariant culture
                    // makes '.' the decimal point whatever the machine's locale, and since commas
                    // are stripped they can only serve as thousands separators.
                    double cost = double.Parse(costString, CultureInfo.InvariantCulture);
                    bool isUnitCost = false;
                    // Only an exact capital X marks a unit cost; any other text makes the row an
                    // area cost. A row with fewer than three columns, blank lines included, throws
                    // on this line or the cost line above and ends in the warning below.
                    if (fields[2] == "X")
                    {
                        isUnitCost = true;
                    }
                    // In each table the first row for a name wins and later duplicates are dropped
                    // without a message. A name can still hold one area cost and one unit cost
                    // taken from separate rows.
                    if (!materialAreaCosts.ContainsKey(materialName) && !isUnitCost)
                        materialAreaCosts.Add(materialName, cost);
                    if (!materialUnitCosts.ContainsKey(materialName) && isUnitCost)
                        materialUnitCosts.Add(materialName, cost);
                } catch {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Cost not read on line " + (i + 1) + ": " + lines[i]);
                }

            }

            double areaCosts = 0;
            double unitCosts = 0;
            // Sum the costs of the selected materials
            foreach (var material in materials) {
  
                // A material found in neither table adds nothing and gives no message. A material
                // listed twice is counted twice: A given twice with an area cost of 25 adds 50.
                if (materialAreaCosts.ContainsKey(material))
                    areaCosts += materialAreaCosts[material];

                if (materialUnitCosts.ContainsKey(material))
                    unitCosts += materialUnitCosts[material];

            }
            // Layer FLOOR with an area total of 1250.5 gives "FLOOR,1250.5"; invariant formatting
            // keeps '.' as the decimal point, so the comma only separates the two fields. Unknown
            // materials alone give "FLOOR,0".
            DA.SetData(0, layerName + "," + areaCosts.ToString(CultureInfo.InvariantCulture));
            DA.SetData(1, layerName + "," + unitCosts.ToString(CultureInfo.InvariantCulture));
        }
        /// <summary>
        /// Compares each layer's Name exactly and case-sensitively. With no active document every
        /// name fails, and SolveInstance stops with its layer error.
        /// </summary>
        public bool LayerExists(string layerName) {
            // Get the active Rhino document
            var doc = Rhino.RhinoDoc.ActiveDoc;

            // If there is no active document, return false
            if (doc == null) {
                return false;
            }

            // Check if the layer exists in the document
            foreach (var layer in doc.Layers) {
                if (layer.Name == layerName) {
                    return true;
                }
            }

            // If we looped through all the layers and didn't find a match, return false
            return false;
        }

        /// Provides an Exposure setting for placement on the toolbar.
        public override GH_Exposure Exposure {
            get { return GH_Exposure.primary; }
        }
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        protected override System.Drawing.Bitmap Icon {
            get { return Resource.Assembly; }
        }
        /// Each component must have a unique Guid to identify it. It is vital this Guid doesn't change otherwise old ghx files that use the old ID will partially fail during loading.
        public override Guid ComponentGuid {
            // The example host creates the component by matching this value in EmitObject.
            get { return new Guid("A791CDC0-87AE-4FED-BF52-AE56F0A0828D"); }
        }
    }
}
