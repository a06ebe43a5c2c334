/*
 * Grasshopper component that turns ten numeric real-estate inputs into thirteen pro forma figures
 * and a text report. SolveInstance reads the inputs and runs limit checks from WelsaTraInfo on
 * total area and on cost and sale totals. It passes the inputs to WelsaTra.CalculateProForma1 and
 * checks the calculated totals again. It then copies the thirteen results to the outputs in index
 * order. Inputs and results are packed into a ProFormaObject held on the component, and
 * FormatProFormaData later reads that object to build separator-delimited report rows, so the
 * report reflects the latest solve that ran to the end.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;

namespace WelsaTra
{
    /// <summary>
    /// Supplies the name, inputs, outputs, solve logic and report layout on top of ProFormaBase;
    /// the ProFormaObject property written and read here is not declared in this class, so it comes
    /// from that base.
    /// </summary>
    public class ProForma1 : ProFormaBase
    {
        /// <summary>
        /// Initializes a new instance of the ProForma1 class.
        /// </summary>
        public ProForma1()
          : base("Pro Forma 1", "ProForma1",
              "Create a pro forma")
        {
        }

        /// <summary>
        /// Registers ten item-access number inputs whose order fixes the indices 0 to 9 that
        /// SolveInstance passes to DA.GetData, so reordering them means changing those indices too.
        /// Each input carries a default, so the component solves with sample values before anything
        /// is wired in.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddNumberParameter("Units", "UN", "Number of units in the real estate project. It represents the total count of residential or commercial units available.", GH_ParamAccess.item, 2);
            pManager.AddNumberParameter("Square Foot Per Unit", "US", "Average square footage per unit in the real estate project. It represents the size of each residential or commercial unit.", GH_ParamAccess.item, 2000);
            pManager.AddNumberParameter("Construction Cost (PSF)", "CC", "The cost of construction per square foot. It represents the expense incurred for constructing each square foot of the real estate project.", GH_ParamAccess.item, 120);
            pManager.AddNumberParameter("Sale Price (PSF)", "SP", "The price at which each square foot of the real estate project is sold. It represents the selling price per square foot of the completed project.", GH_ParamAccess.item, 200);
            pManager.AddNumberParameter("Property Acquisition", "PA", "The cost of acquiring the property on which the real estate project is developed. It includes the purchase price and any associated acquisition costs.", GH_ParamAccess.item, 60000);
            // The five percent inputs are fractions, not whole percents: 0.05 means 5%, which is
            // how FormatProFormaData shows it after multiplying by 100.
            pManager.AddNumberParameter("Construction Contingency Percent", "C%", "The contingency percentage allocated for potential construction cost overruns. It represents an additional amount set aside as a buffer to cover unforeseen expenses during construction.", GH_ParamAccess.item, 0.05);
            pManager.AddNumberParameter("Planning Design & Approval Fees Percent", "D%", "The percentage of the total project cost allocated for planning, design, and approval fees. It represents the expenses associated with obtaining necessary permits, architectural and engineering services, and other design-related costs.", GH_ParamAccess.item, 0.175);
            pManager.AddNumberParameter("Legal & Accounting Percent", "L%", "The percentage of the total project cost allocated for legal and accounting services. It represents the expenses related to legal consultations, contract drafting, and accounting services during the project.", GH_ParamAccess.item, 0.011);
            pManager.AddNumberParameter("Marketing & Realtor Fees Percent", "M%", "The percentage of the total project cost allocated for marketing and realtor fees. It represents the expenses associated with advertising, marketing the project, and paying realtor commissions upon sale.", GH_ParamAccess.item, 0.06);
            pManager.AddNumberParameter("Closing Costs Percent", "E%", "The percentage of the total project cost allocated for closing costs. It represents the expenses incurred during the transfer of property ownership, such as title insurance, attorney fees, and recording fees.", GH_ParamAccess.item, 0.01);
        }

        /// <summary>
        /// Registers thirteen outputs whose order must match the layout of the array returned by
        /// WelsaTra.CalculateProForma1 and the DA.SetData indices 0 to 12 in SolveInstance.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddNumberParameter("Construction Costs", "CC", "The total cost of construction for the real estate project. It includes the expenses for materials, labor, subcontractors, and other construction-related costs.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Construction Contingency", "CO", "The amount set aside as a contingency to cover potential construction cost overruns. It serves as a buffer for unforeseen expenses during the construction phase.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Planning Design & Approval Fees", "DF", "The total amount allocated for planning, design, and approval fees. It includes expenses for architectural and engineering services, permit fees, and other costs associated with the design phase.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Legal & Accounting Fees", "LA", "The total amount allocated for legal and accounting services. It includes expenses for legal consultations, contract drafting, accounting services, and other related costs.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Marketing & Realtor Fees", "MR", "The total amount allocated for marketing and realtor fees. It includes expenses for advertising, marketing the project, and paying realtor commissions upon sale.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Closing Costs", "CL", "The total amount allocated for closing costs. It includes expenses incurred during the transfer of property ownership, such as title insurance, attorney fees, and recording fees.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Project Cost", "P$", "The total cost of the real estate development project. It represents the sum of all expenses, including construction costs, contingency, fees, and acquisition costs.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Total Square Feet", "T$", "The total square footage of the real estate project. It represents the overall size of the completed development, considering all residential or commercial units.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Unit Sale Price", "U$", "The sale price per unit in the real estate project. It represents the price at which each residential or commercial unit is sold.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Total Sale Price", "S$", "The total sale price of the real estate project. It represents the overall revenue generated from selling all residential or commercial units.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Cash On Cash", "C$", "The cash-on-cash return on investment for the real estate project. It measures the annual cash flow generated from the project relative to the initial cash investment.", GH_ParamAccess.item);
            pManager.AddNumberParameter("ROI", "R$", "The return on investment for the real estate project. It measures the profitability of the investment, taking into account the initial cash investment and the total return generated.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Profit Multiple", "PM", "The profit multiple for the real estate project. It represents the ratio of the total return generated from the investment to the initial cash investment.", GH_ParamAccess.item);
        }

        /// <summary>
        /// Any input that can't be read ends the solve with no outputs set and ProFormaObject left
        /// as it was. Limit checks run twice, once on estimates made here and once on the
        /// calculated totals, and either one can stop the solve before any output is written.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Grasshopper recieved data
            double units = 2;
            // These starting values mirror the registered defaults; GetData overwrites each one
            // when it succeeds, and a failed read returns before the value is used.
            double squareFootPerUnit = 2000;
            double constructionCost = 120;
            double salePrice = 200;
            double propertyAcquisition = 60000;
            double constructionContingencyPercent = .05;
            double planningDesignApprovalFeesPercent = .175;
            double legalAccountingPercent = .011;
            double marketingRealtorFeesPercent = .06;
            double closingCostsPercent = .01;

            // Save grasshopper data to variable
            if (!DA.GetData(0, ref units)) return;
            if (!DA.GetData(1, ref squareFootPerUnit)) return;
            if (!DA.GetData(2, ref constructionCost)) return;
            if (!DA.GetData(3, ref salePrice)) return;
            if (!DA.GetData(4, ref propertyAcquisition)) return;
            if (!DA.GetData(5, ref constructionContingencyPercent)) return;
            if (!DA.GetData(6, ref planningDesignApprovalFeesPercent)) return;
            if (!DA.GetData(7, ref legalAccountingPercent)) return;
            if (!DA.GetData(8, ref marketingRealtorFeesPercent)) return;
            if (!DA.GetData(9, ref closingCostsPercent)) return;

            string message;

            // Area used only for the pre-calculation limit checks; with the defaults, 2 units ×
            // 2000 sq ft gives 4000.
            double totalSquareFeetCalc = units * squareFootPerUnit;

            // Check if reaches threshold
            if (WelsaTraInfo.IsMaxCostReached(totalSquareFeetCalc * constructionCost, out message) || WelsaTraInfo.IsMaxCostReached(totalSquareFeetCalc * salePrice, out message))
            {
                // Because || short-circuits, message comes from the construction-cost check when
                // that one trips and from the sale-price check otherwise. With the defaults the
                // checked amounts are 4000 × 120 = 480,000 and 4000 × 200 = 800,000. Returning
                // after the warning leaves the outputs unset.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, message + "\r\n" + "Maximum price exceeded, please right-click component and select 'Get License' to request a license upgrade.");
                return;
            }
            else if (WelsaTraInfo.IsMaxSQFTReached(totalSquareFeetCalc, out message))
            {
                // The area limit is checked only when neither cost check tripped, so a project
                // over both kinds of limit reports just the price warning.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, message + "\r\n" + "Maximum square footage exceeded, please right-click component and select 'Get License' to request a license upgrade.");
                return;
            }

            // Run Calculations
            double[] results = WelsaTra.CalculateProForma1(
                units,
                squareFootPerUnit,
                constructionCost,
                salePrice,
                propertyAcquisition,
                constructionContingencyPercent,
                planningDesignApprovalFeesPercent,
                legalAccountingPercent,
                marketingRealtorFeesPercent,
                closingCostsPercent);

            // Results are unpacked by fixed position; indices 0 to 12 here, in the SetData calls
            // and in the ProFormaObject copy below must stay aligned with the result layout of
            // CalculateProForma1.
            double constructionCosts = results[0];
            double constructionContingency = results[1];
            double planningDesignApprovalFees = results[2];
            double legalAccounting = results[3];
            double marketingRealtorFees = results[4];
            double closingCosts = results[5];
            double projectCost = results[6];
            double totalSquareFeet = results[7];
            double unitSalePrice = results[8];
            double totalSalePrice = results[9];
            double cashOnCash = results[10];
            double ROI = results[11];
            double profitMultiple = results[12];

            // check if reaches threshold
            if (WelsaTraInfo.IsMaxCostReached(constructionCosts, out message) || WelsaTraInfo.IsMaxCostReached(totalSalePrice, out message))
            {
                // This second check uses the calculated construction-cost and sale totals rather
                // than the local estimates. A result over the limit is therefore caught even if it
                // differs from units × square feet × rate. The warning and return come before any
                // SetData, so a blocked solve produces no partial outputs.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, message + "\r\n" + "Maximum price exceeded, please right-click component and select 'Get License' to request a license upgrade.");
                return;
            }

            // save to output params
            DA.SetData(0, constructionCosts);
            DA.SetData(1, constructionContingency);
            DA.SetData(2, planningDesignApprovalFees);
            DA.SetData(3, legalAccounting);
            DA.SetData(4, marketingRealtorFees);
            DA.SetData(5, closingCosts);
            DA.SetData(6, projectCost);
            DA.SetData(7, totalSquareFeet);
            DA.SetData(8, unitSalePrice);
            DA.SetData(9, totalSalePrice);
            DA.SetData(10, cashOnCash);
            DA.SetData(11, ROI);
            DA.SetData(12, profitMultiple);


            // Store to a ProFormaObject
            ProFormaObject proFormaObject = new ProFormaObject();
            // The object keeps both the raw inputs and every result, so FormatProFormaData can
            // print each percentage beside its dollar amount without recomputing anything.
            proFormaObject.units = units;
            proFormaObject.squareFootPerUnit = squareFootPerUnit;
            proFormaObject.constructionCost = constructionCost;
            proFormaObject.salePrice = salePrice;
            proFormaObject.propertyAcquisition = propertyAcquisition;
            proFormaObject.constructionContingencyPercent = constructionContingencyPercent;
            proFormaObject.planningDesignApprovalFeesPercent = planningDesignApprovalFeesPercent;
            proFormaObject.legalAccountingPercent = legalAccountingPercent;
            proFormaObject.marketingRealtorFeesPercent = marketingRealtorFeesPercent;
            proFormaObject.closingCostsPercent = closingCostsPercent;
            // Reads the results array directly; it holds the same values as the locals unpacked
            // above.
            proFormaObject.constructionCosts = results[0];
            proFormaObject.constructionContingency = results[1];
            proFormaObject.planningDesignApprovalFees = results[2];
            proFormaObject.legalAccounting = results[3];
            proFormaObject.marketingRealtorFees = results[4];
            proFormaObject.closingCosts = results[5];
            proFormaObject.projectCost = results[6];
            proFormaObject.totalSquareFeet = results[7];
            proFormaObject.unitSalePrice = results[8];
            proFormaObject.totalSalePrice = results[9];
            proFormaObject.cashOnCash = results[10];
            proFormaObject.ROI = results[11];
            proFormaObject.profitMultiple = results[12];

            // Set to this object
            this.ProFormaObject = proFormaObject;
        }

        /// <summary>
        /// Places the component in the primary section of its Grasshopper toolbar panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.primary;

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon => Resource.ProForma1;
        /// <summary>
        /// Grasshopper identifies the component in saved documents by this GUID, so it has to stay
        /// fixed for existing files to keep loading it.
        /// </summary>
        public override Guid ComponentGuid => new Guid("13AEAF99-9975-42FB-99A0-0E850298276D");


        /// <summary>
        /// Builds one report row per string, with the cells of a row joined by separator. Most data
        /// rows start with an empty cell so their labels sit one column in. Section titles and
        /// blank rows are single strings with no separator. Every value comes from ProFormaObject,
        /// so this reflects the latest solve that reached its end. Numbers use ToString with the
        /// current culture, so decimal separators follow the machine's settings.
        /// </summary>
        public override List<string> FormatProFormaData(string separator)
        {
            List<string> lines = new List<string>();
            lines.Add("Pro Forma Stage 1");
            lines.Add("");

            // Input rows: money amounts get a leading "$" and counts are printed bare, so the
            // defaults read 2, 2000, $120 and $200.
            lines.Add(string.Join(separator, new List<string>() { "", "Units", ProFormaObject.units.ToString() }));
            lines.Add(string.Join(separator, new List<string>() { "", "Square Foot Per Unit", ProFormaObject.squareFootPerUnit.ToString() }));
            lines.Add(string.Join(separator, new List<string>() { "", "Construction Cost", "$" + ProFormaObject.constructionCost.ToString() }));
            lines.Add(string.Join(separator, new List<string>() { "", "Sale Price", "$" + ProFormaObject.salePrice.ToString() }));
            lines.Add("");

            lines.Add("Expenses");
            lines.Add(string.Join(separator, new List<string>() { "", "Property Acquisition", "$" + ProFormaObject.propertyAcquisition.ToString() }));
            lines.Add(string.Join(separator, new List<string>() { "", "Construction Costs", "$" + ProFormaObject.constructionCosts.ToString() }));

            lines.Add("");
            // Percent rows add an empty spacer cell and then the fraction scaled to a percent, so
            // a contingency of 0.05 appears as "5%" in the fifth cell of its row.
            lines.Add(string.Join(separator, new List<string>() { "", "Construction Contengency", "$" + ProFormaObject.constructionContingency.ToString(), "", (ProFormaObject.constructionContingencyPercent * 100).ToString() + "%" }));
            lines.Add(string.Join(separator, new List<string>() { "", "Planning, Design, & Approvals Fees", "$" + ProFormaObject.planningDesignApprovalFees.ToString(), "", (ProFormaObject.planningDesignApprovalFeesPercent * 100).ToString() + "%" }));
            lines.Add(string.Join(separator, new List<string>() { "", "Legal & Accounting", "$" + ProFormaObject.legalAccounting.ToString(), "", (ProFormaObject.legalAccountingPercent * 100).ToString() + "%" }));
            lines.Add(string.Join(separator, new List<string>() { "", "Marketing & Realtor fees", "$" + ProFormaObject.marketingRealtorFees.ToString(), "", (ProFormaObject.marketingRealtorFeesPercent * 100).ToString() + "%" }));
            lines.Add(string.Join(separator, new List<string>() { "", "Closing Costs", "$" + ProFormaObject.closingCosts.ToString(), "", (ProFormaObject.closingCostsPercent * 100).ToString() + "%" }));
            lines.Add(string.Join(separator, new List<string>() { "", "Project Cost", "$" + ProFormaObject.projectCost.ToString()}));
            lines.Add("");

            lines.Add("Revenue");
            // Revenue rows append a unit-label cell after the value, such as "sf", "psf" or "per
            // unit". The Sale Price row repeats the input rate rather than a calculated figure.
            lines.Add(string.Join(separator, new List<string>() { "", "Total Square Feet", ProFormaObject.totalSquareFeet.ToString(), "sf"}));
            lines.Add(string.Join(separator, new List<string>() { "", "Sale Price", "$" + ProFormaObject.salePrice.ToString(), "psf" }));
            lines.Add(string.Join(separator, new List<string>() { "", "Unit Sale Price", "$" + ProFormaObject.unitSalePrice.ToString(), "per unit" }));
            lines.Add(string.Join(separator, new List<string>() { "", "Total Sale Price", "$" + ProFormaObject.totalSalePrice.ToString() }));


            lines.Add("");
            // Cash On Cash is printed with a "$" prefix, ROI as its stored value multiplied by 100
            // with "%", and Profit Multiple as a bare number.
            lines.Add(string.Join(separator, new List<string>() { "", "Cash On Cash", "$" + ProFormaObject.cashOnCash.ToString() }));
            lines.Add(string.Join(separator, new List<string>() { "", "ROI", (ProFormaObject.ROI * 100).ToString() +"%" }));
            lines.Add(string.Join(separator, new List<string>() { "", "Profit Multiple", ProFormaObject.profitMultiple.ToString()}));

            // The rows carry no line endings, so whatever writes them out must supply its own.
            return lines;
        }
    }
}
