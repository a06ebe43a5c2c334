/*
 * Runs the second pro forma stage as a Grasshopper component. SolveInstance reads fourteen numeric
 * inputs, each with a default, and checks them against the licence limits in WelsaTraInfo. It then
 * passes them to WelsaTra.CalculateProForma2, whose lists at indexes 0 to 20 feed the outputs in
 * the same order and a calculated cost and size check. Their first items, the two monthly lists
 * and the inputs are copied into a ProFormaObject held by the base class, which FormatProFormaData
 * reads to build a text report. A solve that fails any check writes no outputs and does not
 * replace that stored object.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;

namespace WelsaTra
{
    /// <summary>
    /// Grasshopper component for the second pro forma stage. It reads fourteen project inputs,
    /// checks them against licence limits and computes the figures with WelsaTra.CalculateProForma2.
    /// It then publishes the results and keeps a ProFormaObject that FormatProFormaData turns into
    /// a report.
    /// </summary>
    public class ProForma2 : ProFormaBase
    {
        /// <summary>
        /// Each implementation of GH_Component must provide a public 
        /// constructor without any arguments.
        /// </summary>
        public ProForma2()
          : base("Pro Forma 2", "ProForma2", "Create a pro forma")
        {
        }

        /// <summary>
        /// Registers inputs in the order SolveInstance reads them: index 0 is Units through index
        /// 13 the loan rate. Reordering or inserting a parameter shifts every GetData index that
        /// follows, and each default here is repeated as the local initial value in SolveInstance.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Units is a number, not an integer, so fractional counts are accepted and multiply
            // straight into the square footage used by the licence pre-check.
            pManager.AddNumberParameter("Units", "UN", "Number of units in the real estate project. It represents the total count of residential or commercial units available.", GH_ParamAccess.item, 2);
            pManager.AddNumberParameter("Square Foot Per Unit", "US", "Average square footage per unit in the real estate project. It represents the size of each residential or commercial unit.", GH_ParamAccess.item, 2000);
            // Per square foot; SolveInstance multiplies it by units times square feet per unit
            // before the first licence check, giving 2 x 2000 x 120 = 480000 with the defaults.
            pManager.AddNumberParameter("Construction Cost (PSF)", "CC", "The cost of construction per square foot. It represents the expense incurred for constructing each square foot of the real estate project.", GH_ParamAccess.item, 120);
            // With the defaults the gross sale figure checked against the licence limit is 2 x
            // 2000 x 200 = 800000.
            pManager.AddNumberParameter("Sale Price (PSF)", "SP", "The price at which each square foot of the real estate project is sold. It represents the selling price per square foot of the completed project.", GH_ParamAccess.item, 200);
            // The report lists this unchanged as a dollar amount under Expenses.
            pManager.AddNumberParameter("Property Acquisition", "PA", "The cost of acquiring the property on which the real estate project is developed. It includes the purchase price and any associated acquisition costs.", GH_ParamAccess.item, 60000);
            // The percent inputs from here to index 9 are fractions, not whole percents: 0.05
            // means five percent, and the report multiplies each by 100 when printing.
            pManager.AddNumberParameter("Construction Contingency Percent", "C%", "The contingency percentage allocated for potential construction cost overruns. It represents an additional amount set aside as a buffer to cover unforeseen expenses during construction.", GH_ParamAccess.item, 0.05);
            pManager.AddNumberParameter("Planning Design & Approval Fees Percent", "D%", "The percentage of the total project cost allocated for planning, design, and approval fees. It represents the expenses associated with obtaining necessary permits, architectural and engineering services, and other design-related costs.", GH_ParamAccess.item, 0.175);
            pManager.AddNumberParameter("Legal & Accounting Percent", "L%", "The percentage of the total project cost allocated for legal and accounting services. It represents the expenses related to legal consultations, contract drafting, and accounting services during the project.", GH_ParamAccess.item, 0.011);
            pManager.AddNumberParameter("Marketing & Realtor Fees Percent", "M%", "The percentage of the total project cost allocated for marketing and realtor fees. It represents the expenses associated with advertising, marketing the project, and paying realtor commissions upon sale.", GH_ParamAccess.item, 0.06);
            pManager.AddNumberParameter("Closing Costs Percent", "E%", "The percentage of the total project cost allocated for closing costs. It represents the expenses incurred during the transfer of property ownership, such as title insurance, attorney fees, and recording fees.", GH_ParamAccess.item, 0.01);
            // The report prints this and the sale period with a months suffix.
            pManager.AddNumberParameter("Loan Period", "LP", "The duration of the loan taken for the real estate project. It represents the number of months or years over which the loan is repaid.", GH_ParamAccess.item, 12);
            pManager.AddNumberParameter("Sale Period", "SP", "The intended period over which the real estate project will be sold. It represents the estimated timeframe for completing the sales of all units.", GH_ParamAccess.item, 3);
            // Also a fraction; the report shows the default 0.7 as 70%.
            pManager.AddNumberParameter("LTC", "LT", "The loan-to-cost ratio for the real estate project. It represents the percentage of the total project cost that is financed through a loan.", GH_ParamAccess.item, 0.7);
            pManager.AddNumberParameter("Construction Loan Interest Rate", "CI", "The interest rate charged on the construction loan. It represents the cost of borrowing money for financing the construction phase.", GH_ParamAccess.item, 0.06);
        }

        /// <summary>
        /// Output order is tied to the calculation's indexes: SolveInstance sets output i from
        /// priceDict[i] for i from 0 to 20, so adding or moving an output here without matching the
        /// calculation mislabels every later result.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddNumberParameter("Construction Costs", "CC", "The total cost of construction for the real estate project. It includes the expenses for materials, labor, subcontractors, and other construction-related costs.");
            pManager.AddNumberParameter("Construction Contingency", "CO", "The amount set aside as a contingency to cover potential construction cost overruns. It serves as a buffer for unforeseen expenses during the construction phase.");
            pManager.AddNumberParameter("Planning Design & Approval Fees", "DF", "The total amount allocated for planning, design, and approval fees. It includes expenses for architectural and engineering services, permit fees, and other costs associated with the design phase.");
            pManager.AddNumberParameter("Legal & Accounting Fees", "LA", "The total amount allocated for legal and accounting services. It includes expenses for legal consultations, contract drafting, accounting services, and other related costs.");
            pManager.AddNumberParameter("Marketing & Realtor Fees", "MR", "The total amount allocated for marketing and realtor fees. It includes expenses for advertising, marketing the project, and paying realtor commissions upon sale.");
            pManager.AddNumberParameter("Closing Costs", "CL", "The total amount allocated for closing costs. It includes expenses incurred during the transfer of property ownership, such as title insurance, attorney fees, and recording fees.");
            pManager.AddNumberParameter("Project Cost", "P$", "The total cost of the real estate development project. It represents the sum of all expenses, including construction costs, contingency, fees, and acquisition costs.");
            pManager.AddNumberParameter("Total Square Feet", "T$", "The total square footage of the real estate project. It represents the overall size of the completed development, considering all residential or commercial units.");
            pManager.AddNumberParameter("Unit Sale Price", "U$", "The sale price per unit in the real estate project. It represents the price at which each residential or commercial unit is sold.");
            pManager.AddNumberParameter("Total Sale Price", "S$", "The total sale price of the real estate project. It represents the overall revenue generated from selling all residential or commercial units.");
            pManager.AddNumberParameter("Cash On Cash", "C$", "The cash-on-cash return on investment for the real estate project. It measures the annual cash flow generated from the project relative to the initial cash investment.");
            pManager.AddNumberParameter("Construction Draws", "CD", "The scheduled disbursements of funds from the construction loan. It represents the periodic payments made to cover the construction expenses.");
            pManager.AddNumberParameter("Marketing Realtor & Closing Fees", "MC", "The total amount allocated for marketing, realtor fees, and closing costs. It includes expenses related to advertising, paying realtor commissions, and costs incurred during property transfer.");
            pManager.AddNumberParameter("Financed Amount", "FA", "The total amount financed for the real estate project. It represents the sum of the construction loan and any other borrowed funds.");
            pManager.AddNumberParameter("Construction Loan", "LO", "The amount borrowed through a construction loan for financing the construction phase of the real estate project.");
            pManager.AddNumberParameter("Developer Equity", "DE", "The equity contribution by the developer for the real estate project. It represents the cash investment made by the developer.");
            pManager.AddNumberParameter("Accrued Interest", "AI", "The accumulated interest on the construction loan. It represents the total interest expense incurred during the construction phase.");
            pManager.AddNumberParameter("Total Financed Project Cost", "TC", "The total cost of the real estate project financed through loans. It represents the sum of the financed amount and any accrued interest.");
            pManager.AddNumberParameter("Equity ROI", "ER", "The return on investment (ROI) for the developer's equity. It measures the profitability of the developer's cash investment in the project.");
            // For this output and the next, the whole list is kept in the ProFormaObject and
            // printed in the report as one row of monthly columns, unlike the other outputs.
            pManager.AddNumberParameter("Interest on Construction Loan", "IL", "The total interest paid on the construction loan. It represents the interest expense incurred during the loan period.");
            pManager.AddNumberParameter("Construction Loan Balance", "CB", "The remaining balance on the construction loan. It represents the outstanding amount that needs to be repaid.");
        }

        /// <summary>
        /// Reads all inputs, runs one round of licence checks on the raw inputs and a second on the
        /// calculated totals, and only then writes outputs and replaces the stored ProFormaObject.
        /// Any failed check adds an error message and ends the solve with no outputs set.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Each of these values is overwritten by the GetData call that reads it, and a failed
            // read returns before any is used.
            double units = 2;
            double squareFootPerUnit = 2000;
            double constructionCost = 120;
            double salePrice = 200;
            double propertyAcquisition = 60000;
            double constructionContingencyPercent = 0.05;
            double planningDesignApprovalFeesPercent = 0.175;
            double legalAccountingPercent = 0.011;
            double marketingRealtorFeesPercent = 0.06;
            double closingCostsPercent = 0.01;
            double loanPeriod = 12;
            double salePeriod = 3;
            double LTC = 0.7;
            double constructionLoanInterestRate = 0.06;

            // GetData returns false when an input has no usable data; the method then returns at
            // once, skipping the later reads and leaving all outputs empty.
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
            if (!DA.GetData(10, ref loanPeriod)) return;
            if (!DA.GetData(11, ref salePeriod)) return;
            if (!DA.GetData(12, ref LTC)) return;
            if (!DA.GetData(13, ref constructionLoanInterestRate)) return;


            //Maximum Output Check
            double SQFT = units * squareFootPerUnit;
            // msg receives the text of the check that reported a limit; because || stops at the
            // first true result, a failing construction check keeps its own message and the sale
            // check is not run.
            string msg;
            // Pre-check on inputs: the two products are gross construction and sale totals, 4000 x
            // 120 = 480000 and 4000 x 200 = 800000 with the defaults, and either one over the
            // licensed cost limit stops the solve before the calculation runs.
            if (WelsaTraInfo.IsMaxCostReached(SQFT * constructionCost, out msg) || WelsaTraInfo.IsMaxCostReached(SQFT * salePrice, out msg))
            {
                // The licence message is put above the fixed upgrade instruction, on its own line
                // via CR LF.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, msg + "\r\n" + "Maximum price exceeded, please right-click component and select 'Get License' to request a license upgrade.");
            }
            else if (WelsaTraInfo.IsMaxSQFTReached(SQFT, out msg))
            {
                // Square footage is tested only after both cost checks pass, so a run over both
                // limits reports the cost error alone.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, msg + "\r\n" + "Maximum square footage exceeded, please right-click component and select 'Get License' to request a license upgrade.");
            }
            else
            {
                ////Business Logic
                var priceDict = WelsaTra.CalculateProForma2(units, squareFootPerUnit, constructionCost, salePrice, propertyAcquisition, constructionContingencyPercent, planningDesignApprovalFeesPercent, legalAccountingPercent, marketingRealtorFeesPercent, closingCostsPercent, loanPeriod, salePeriod, LTC, constructionLoanInterestRate);

                //Maximum Output Check
                if (WelsaTraInfo.IsMaxCostReached(priceDict[0][0], out msg) || WelsaTraInfo.IsMaxCostReached(priceDict[6][0], out msg) || WelsaTraInfo.IsMaxCostReached(priceDict[9][0], out msg) || WelsaTraInfo.IsMaxCostReached(priceDict[17][0], out msg))
                {
                    // Reached when the first item of construction costs (0), project cost (6),
                    // total sale price (9) or total financed project cost (17) is over the cost
                    // limit; they are tested in that order and stop at the first hit, whose
                    // message is shown.
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, msg + "\r\n" + "Maximum price exceeded, please right-click component and select 'Get License' to request a license upgrade.");
                }
                else if (WelsaTraInfo.IsMaxSQFTReached(priceDict[7][0], out msg))
                {
                    // Reached when calculated total square feet, the first item at index 7, is
                    // over the square-footage limit; this is tested only after all four calculated
                    // cost checks pass.
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, msg + "\r\n" + "Maximum square footage exceeded, please right-click component and select 'Get License' to request a license upgrade.");
                }
                else
                {
                    //Output
                    DA.SetDataList(0, priceDict[0]);
                    // Each output takes the whole list at the same index, so this sequence,
                    // RegisterOutputParams and the calculation's result order must all agree.
                    DA.SetDataList(1, priceDict[1]);
                    DA.SetDataList(2, priceDict[2]);
                    DA.SetDataList(3, priceDict[3]);
                    DA.SetDataList(4, priceDict[4]);
                    DA.SetDataList(5, priceDict[5]);
                    DA.SetDataList(6, priceDict[6]);
                    DA.SetDataList(7, priceDict[7]);
                    DA.SetDataList(8, priceDict[8]);
                    DA.SetDataList(9, priceDict[9]);
                    DA.SetDataList(10, priceDict[10]);
                    DA.SetDataList(11, priceDict[11]);
                    DA.SetDataList(12, priceDict[12]);
                    DA.SetDataList(13, priceDict[13]);
                    DA.SetDataList(14, priceDict[14]);
                    DA.SetDataList(15, priceDict[15]);
                    DA.SetDataList(16, priceDict[16]);
                    DA.SetDataList(17, priceDict[17]);
                    DA.SetDataList(18, priceDict[18]);
                    DA.SetDataList(19, priceDict[19]);
                    DA.SetDataList(20, priceDict[20]);
                    // The report snapshot is built only after all outputs are set, so it exists
                    // only for solves that passed both rounds of checks.
                    ProFormaObject po = new ProFormaObject();
                    // Input values are copied as read; the per-square-foot construction cost input
                    // is not among them.
                    po.units = units;
                    po.squareFootPerUnit = squareFootPerUnit;
                    po.salePrice = salePrice;
                    po.propertyAcquisition = propertyAcquisition;
                    po.constructionContingencyPercent = constructionContingencyPercent;
                    po.planningDesignApprovalFeesPercent = planningDesignApprovalFeesPercent;
                    po.legalAccountingPercent = legalAccountingPercent;
                    po.marketingRealtorFeesPercent = marketingRealtorFeesPercent;
                    po.closingCostsPercent = closingCostsPercent;
                    po.loanPeriod = loanPeriod;
                    po.salePeriod = salePeriod;
                    po.LTC = LTC;
                    po.constructionLoanInterestRate = constructionLoanInterestRate;

                    // constructionCost here holds the calculated total from index 0, not the
                    // per-square-foot input, and the report prints it as a dollar amount under
                    // Expenses.
                    po.constructionCost = priceDict[0][0];
                    po.constructionContingency = priceDict[1][0];
                    po.planningDesignApprovalFees = priceDict[2][0];
                    po.legalAccounting = priceDict[3][0];
                    po.marketingRealtorFees = priceDict[4][0];
                    po.closingCosts = priceDict[5][0];
                    po.projectCost = priceDict[6][0];
                    // totalSquareFeet comes from the calculation, not from the SQFT product
                    // computed for the pre-check.
                    po.totalSquareFeet = priceDict[7][0];
                    po.unitSalePrice = priceDict[8][0];
                    po.totalSalePrice = priceDict[9][0];
                    po.cashOnCash = priceDict[10][0];
                    po.constructionDraws = priceDict[11][0];
                    po.marketingRealtorAndClosingFees = priceDict[12][0];
                    po.financedAmount = priceDict[13][0];
                    po.constructionLoan = priceDict[14][0];
                    po.developerEquity = priceDict[15][0];
                    po.accruedInterest = priceDict[16][0];
                    po.totalFinancedProjectCost = priceDict[17][0];
                    po.equityROI = priceDict[18][0];
                    // Indexes 19 and 20 are stored as whole lists rather than first items, so the
                    // report can spread them across columns, one per entry.
                    po.interestOnConstructionLoan = priceDict[19];
                    po.constructionLoanBalance = priceDict[20];
                    // The base-class property is replaced only once the new object is fully
                    // filled, so FormatProFormaData sees either the previous snapshot or the
                    // complete new one.
                    ProFormaObject = po;
                }
            }
        }

        /// <summary>
        /// Places the component in the secondary section of its toolbar panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.secondary;

        /// <summary>
        /// Toolbar and canvas icon, taken from the project's embedded resources.
        /// </summary>
        protected override System.Drawing.Bitmap Icon => Resource.ProForma2;

        /// <summary>
        /// Grasshopper matches saved definitions to the component by this id, so the value must
        /// stay fixed; it is parsed anew on each access but is always the same.
        /// </summary>
        public override Guid ComponentGuid => new Guid("0FBC1E4E-CF3B-463D-A8C7-3A1F16218B22");

        /// <summary>
        /// Builds the report as a list of lines, each row's cells joined with separator. It reads
        /// only the stored ProFormaObject, so after a failed solve it still shows the last solve
        /// that passed every check.
        /// </summary>
        public override List<string> FormatProFormaData(string separator)
        {
            // The title and a blank line come first, then a summary grid with three column groups,
            // Low, Medium and High, each two cells wide with an empty cell between groups.
            List<string> proFormaTxt = new List<string> { "Pro Forma Stage 2", "" };
            proFormaTxt.Add(string.Join(separator, new List<string> { "Low", "", "", "Medium", "", "", "High" }));
            // The grid rows hold labels and unit signs only; no stored values are written into
            // them.
            proFormaTxt.Add(string.Join(separator, new List<string> { "Sale Price PSF", "$", "", "Sale Price PSF", "$", "", "Sale Price PSF", "$" }));
            proFormaTxt.Add(string.Join(separator, new List<string> { "Total Sale Price", "$", "", "Total Sale Price", "$", "", "Total Sale Price", "$" }));
            proFormaTxt.Add("");
            proFormaTxt.Add(string.Join(separator, new List<string> { "Cash on Cash", "$", "", "Cash on Cash", "$", "", "Cash on Cash", "$" }));
            proFormaTxt.Add(string.Join(separator, new List<string> { "Equity ROI", "%", "", "Equity ROI", "%", "", "Equity ROI", "%" }));

            proFormaTxt.Add("");
            proFormaTxt.Add("");

            proFormaTxt.Add("Inputs");
            // Values use plain ToString, so they print in the current culture's default number
            // format, for example 480000 rather than 480,000.
            proFormaTxt.Add(string.Join(separator, new List<string> { "", "Units", ProFormaObject.units.ToString() }));
            proFormaTxt.Add(string.Join(separator, new List<string> { "", "Square Foot Per Unit", ProFormaObject.squareFootPerUnit.ToString() }));
            proFormaTxt.Add(string.Join(separator, new List<string> { "", "Total Square Feet", ProFormaObject.totalSquareFeet.ToString() }));
            proFormaTxt.Add(string.Join(separator, new List<string> { "", "Unit Sale Price", "$" + ProFormaObject.unitSalePrice.ToString() }));
            // The per-square-foot price is derived here: unit sale price divided by square feet
            // per unit, so a unit price of 400000 over 2000 square feet prints $200. Since both
            // are doubles, a zero square feet per unit yields infinity or NaN instead of an
            // exception.
            proFormaTxt.Add(string.Join(separator, new List<string> { "", "PSF Sale Price", "$" + (ProFormaObject.unitSalePrice / ProFormaObject.squareFootPerUnit).ToString() }));
            proFormaTxt.Add(string.Join(separator, new List<string> { "", "Total Sale Price", "$" + ProFormaObject.totalSalePrice.ToString() }));
            proFormaTxt.Add("");
            proFormaTxt.Add("Expenses");
            proFormaTxt.Add(string.Join(separator, new List<string> { "", "Property Acquisition", "$" + ProFormaObject.propertyAcquisition.ToString() }));
            proFormaTxt.Add(string.Join(separator, new List<string> { "", "Construction Cost", "$" + ProFormaObject.constructionCost.ToString() }));
            // Each fee row shows the amount and its rate; the rate is stored as a fraction and
            // scaled by 100, so 0.05 prints as 5%.
            proFormaTxt.Add(string.Join(separator, new List<string> { "", "Construction Contingency", "$" + ProFormaObject.constructionContingency.ToString(), (ProFormaObject.constructionContingencyPercent * 100).ToString() + "%" }));
            proFormaTxt.Add(string.Join(separator, new List<string> { "", "Planning, Design, & Approvals Fees", "$" + ProFormaObject.planningDesignApprovalFees.ToString(), (ProFormaObject.planningDesignApprovalFeesPercent * 100).ToString() + "%" }));
            proFormaTxt.Add(string.Join(separator, new List<string> { "", "Legal & Accounting", "$" + ProFormaObject.legalAccounting.ToString(), (ProFormaObject.legalAccountingPercent * 100).ToString() + "%" }));
            proFormaTxt.Add(string.Join(separator, new List<string> { "", "Marketing & Realtor Fees", "$" + ProFormaObject.marketingRealtorFees.ToString(), (ProFormaObject.marketingRealtorFeesPercent * 100).ToString() + "%" }));
            proFormaTxt.Add(string.Join(separator, new List<string> { "", "Closing Costs", "$" + ProFormaObject.closingCosts.ToString(), (ProFormaObject.closingCostsPercent * 100).ToString() + "%" }));
            // Project cost is printed here and again at the top of the financing block.
            proFormaTxt.Add(string.Join(separator, new List<string> { "", "Project Costs", "$" + ProFormaObject.projectCost.ToString() }));
            proFormaTxt.Add("");
            proFormaTxt.Add("Financing");
            // Both periods get a months suffix whatever value was entered.
            proFormaTxt.Add(string.Join(separator, new List<string> { "", "Loan Period", ProFormaObject.loanPeriod.ToString() + " months" }));
            proFormaTxt.Add(string.Join(separator, new List<string> { "", "Sale Period", ProFormaObject.salePeriod.ToString() + " months" }));
            proFormaTxt.Add(string.Join(separator, new List<string> { "", "LTC", (ProFormaObject.LTC * 100).ToString() + "%" }));
            proFormaTxt.Add(string.Join(separator, new List<string> { "", "Construction Loan Interest Rate", (ProFormaObject.constructionLoanInterestRate * 100).ToString() + "%" }));

            proFormaTxt.Add(string.Join(separator, new List<string> { "", "Project Cost", "$" + ProFormaObject.projectCost.ToString() }));
            // The combined marketing, realtor and closing fees follow a literal minus sign, so a
            // positive stored amount reads as negative in the report.
            proFormaTxt.Add(string.Join(separator, new List<string> { "", "Marketing, Realtor, & Closing Fees", "$-" + ProFormaObject.marketingRealtorAndClosingFees.ToString() }));
            proFormaTxt.Add(string.Join(separator, new List<string> { "", "Financed Amount", "$" + ProFormaObject.financedAmount.ToString() }));
            proFormaTxt.Add(string.Join(separator, new List<string> { "", "Construction Loan", "$" + ProFormaObject.constructionLoan.ToString() }));
            proFormaTxt.Add(string.Join(separator, new List<string> { "", "Developer Equity", "$" + ProFormaObject.developerEquity.ToString() }));
            proFormaTxt.Add(string.Join(separator, new List<string> { "", "Accrued Interest", "$" + ProFormaObject.accruedInterest.ToString() }));
            proFormaTxt.Add(string.Join(separator, new List<string> { "", "Total Financed Project Cost", "$" + ProFormaObject.totalFinancedProjectCost.ToString() }));
            // Repeats the total sale price already printed under Inputs.
            proFormaTxt.Add(string.Join(separator, new List<string> { "", "Total Sale Price", "$" + ProFormaObject.totalSalePrice.ToString() }));
            proFormaTxt.Add("");
            // Cash on cash is printed as a dollar amount, unlike equity ROI on the next row.
            proFormaTxt.Add(string.Join(separator, new List<string> { "", "Cash On Cash", "$" + ProFormaObject.cashOnCash.ToString() }));
            // Equity ROI is a fraction printed as a percentage, as the heading grid above lists it.
            proFormaTxt.Add(string.Join(separator, new List<string> { "", "Equity ROI", (ProFormaObject.equityROI * 100).ToString() + "%" }));
            proFormaTxt.Add("");

            //Monthly Financing spreadsheet - arrays along each month
            proFormaTxt.Add("Financing");
            // This label line carries no values; only the two rows below hold monthly data.
            proFormaTxt.Add("Construction Draws");
            // MultipleColumns, from the base class, returns one line built from the monthly list,
            // the row label and the $ sign; the list is the one stored from priceDict[19].
            proFormaTxt.Add(MultipleColumns<double>(ProFormaObject.interestOnConstructionLoan, "Interest on Construction Loan", "$", "", separator));
            proFormaTxt.Add(MultipleColumns<double>(ProFormaObject.constructionLoanBalance, "Construction Loan Balance", "$", "", separator));


            // The lines are returned unjoined, one string per report row.
            return proFormaTxt;
        }


    }
}
