/*
 * Moves eighteen numbers from a Grasshopper canvas through one calculation call to twenty-one
 * outputs and a text report. Registration and solving are linked only by slot position:
 * SolveInstance reads input slots 0 to 17 and writes result i to output slot i, so reordering any
 * Add call shifts every later figure. The inherited ProFormaObject is the only state shared by the
 * two public paths. SolveInstance replaces it only after all outputs are set, and
 * FormatProFormaData reads whatever it last received, so the report reflects the most recent solve
 * that got past the limit check.
 */
using Grasshopper.Kernel;
using System;
using System.Collections.Generic;

namespace WelsaTra
{
    /// <summary>
    /// Grasshopper component for stage 3 of the pro forma. It reads 18 inputs, gets 21 figures from
    /// WelsaTra.CalculateProForma3 and publishes them as outputs. It also keeps the inputs and
    /// results in ProFormaObject so FormatProFormaData can build text rows later.
    /// </summary>
    public class ProForma3 : ProFormaBase
    {
        /// <summary>
        /// Supplies the name, nickname and description to ProFormaBase; the constructor sets up
        /// nothing else.
        /// </summary>
        public ProForma3() : base("Pro Forma 3", "ProForma3", "Create a pro forma") { }
        /// <summary>
        /// Each Add call takes the next index, so this order must match the GetData indices in
        /// SolveInstance. Every input is a single item with a default, so an unwired input still
        /// yields a value.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The value goes to CalculateProForma3 as constructionCosts, and the report shows it
            // as a plain dollar amount under Construction Cost.
            pManager.AddNumberParameter("Construction Costs", "CC", "The cost of construction per square foot. It represents the expense incurred for constructing each square foot of the real estate project.", GH_ParamAccess.item, 480000);
            pManager.AddNumberParameter("Property Acquisition", "PA", "The cost of acquiring the property on which the real estate project is developed. It includes the purchase price and any associated acquisition costs.", GH_ParamAccess.item, 60000);
            // Percent inputs are fractions, so 0.05 stands for 5%. The same holds for the other
            // percents, LTC, the interest rate and the tax rate, and FormatProFormaData multiplies
            // them by 100 when printing.
            pManager.AddNumberParameter("Construction Contingency Percent", "C%", "The contingency percentage allocated for potential construction cost overruns. It represents an additional amount set aside as a buffer to cover unforeseen expenses during construction.", GH_ParamAccess.item, 0.05);
            pManager.AddNumberParameter("Planning Design & Approval Fees Percent", "D%", "The percentage of the total project cost allocated for planning, design, and approval fees. It represents the expenses associated with obtaining necessary permits, architectural and engineering services, and other design-related costs.", GH_ParamAccess.item, 0.175);
            pManager.AddNumberParameter("Legal & Accounting Percent", "L%", "The percentage of the total project cost allocated for legal and accounting services. It represents the expenses related to legal consultations, contract drafting, and accounting services during the project.", GH_ParamAccess.item, 0.011);
            pManager.AddNumberParameter("Marketing & Realtor Fees Percent", "M%", "The percentage of the total project cost allocated for marketing and realtor fees. It represents the expenses associated with advertising, marketing the project, and paying realtor commissions upon sale.", GH_ParamAccess.item, 0.06);
            pManager.AddNumberParameter("Closing Costs Percent", "E%", "The percentage of the total project cost allocated for closing costs. It represents the expenses incurred during the transfer of property ownership, such as title insurance, attorney fees, and recording fees.", GH_ParamAccess.item, 0.01);
            // Total Sale Price is one of the two values that SolveInstance checks against
            // WelsaTraInfo.IsMaxCostReached.
            pManager.AddNumberParameter("Total Sale Price", "S$", "The total sale price of the real estate project. It represents the overall revenue generated from selling all residential or commercial units.", GH_ParamAccess.item, 800000);
            // Units is a double input, so fractional or zero values reach CalculateProForma3
            // unchanged; nothing here checks them.
            pManager.AddNumberParameter("Units", "UN", "Number of units in the real estate project. It represents the total count of residential or commercial units available.", GH_ParamAccess.item, 2);
            // Loan and sale periods are passed on as plain numbers, and the report labels both in
            // months.
            pManager.AddNumberParameter("Loan Period", "LP", "The duration of the loan taken for the real estate project. It represents the number of months or years over which the loan is repaid.", GH_ParamAccess.item, 12);
            pManager.AddNumberParameter("Sale Period", "SP", "The intended period over which the real estate project will be sold. It represents the estimated timeframe for completing the sales of all units.", GH_ParamAccess.item, 3);
            pManager.AddNumberParameter("LTC", "LT", "The loan-to-cost ratio for the real estate project. It represents the percentage of the total project cost that is financed through a loan.", GH_ParamAccess.item, 0.7);
            pManager.AddNumberParameter("Construction Loan Interest Rate", "CI", "The interest rate charged on the construction loan. It represents the cost of borrowing money for financing the construction phase.", GH_ParamAccess.item, 0.06);
            pManager.AddNumberParameter("Investor Lender Required Equity Percent", "IP", "The percentage of equity required by the lender from the investor. It represents the minimum cash investment that the lender expects from the investor.", GH_ParamAccess.item, 0.2);
            pManager.AddNumberParameter("Investor Preferred Return Percent", "PR", "The preferred return percentage for the investor. It represents the annual rate of return that the investor expects to receive on their investment.", GH_ParamAccess.item, 0.12);
            pManager.AddNumberParameter("Developer Lender Required Equity Percent", "DP", "The percentage of equity required by the lender from the developer. It represents the minimum cash investment that the lender expects from the developer.", GH_ParamAccess.item, 0.1);
            // The pay-off figure is taken as given; this component does not derive it from the
            // loan outputs.
            pManager.AddNumberParameter("Construction Loan Pay Off", "PO", "The final payment to pay off the construction loan. It represents the remaining balance of the construction loan that needs to be repaid.", GH_ParamAccess.item, 98233);
            // Although named a liability, this input is a rate fraction with default 0.35. It is
            // separate from the Tax Liability amount that the calculation returns.
            pManager.AddNumberParameter("Current Tax Liability", "TL", "The current tax liability associated with the real estate project. It includes the tax obligations on the project's income and other relevant taxes.", GH_ParamAccess.item, 0.35);
        }

        /// <summary>
        /// The outputs are registered in the same order as the result array from
        /// CalculateProForma3, so output slot i carries results[i]. Adding or moving one here needs
        /// matching changes to the SetData calls and the ProFormaObject assignments.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // Slots 0 to 4 are amounts computed from the matching input percentages, and the
            // report prints each next to its percentage.
            pManager.AddNumberParameter("Construction Contingency", "CO", "The amount set aside as a contingency to cover potential construction cost overruns. It serves as a buffer for unforeseen expenses during the construction phase.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Planning Design & Approval Fees", "DF", "The total amount allocated for planning, design, and approval fees. It includes expenses for architectural and engineering services, permit fees, and other costs associated with the design phase.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Legal & Accounting Fees", "LA", "The total amount allocated for legal and accounting services. It includes expenses for legal consultations, contract drafting, accounting services, and other related costs.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Marketing & Realtor Fees", "MR", "The total amount allocated for marketing and realtor fees. It includes expenses for advertising, marketing the project, and paying realtor commissions upon sale.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Closing Costs", "CL", "The total amount allocated for closing costs. It includes expenses incurred during the transfer of property ownership, such as title insurance, attorney fees, and recording fees.", GH_ParamAccess.item);
            // Project Cost is slot 5, and the report prints it twice, under Expenses and again
            // under Financing.
            pManager.AddNumberParameter("Project Cost", "P$", "The total cost of the real estate development project. It represents the sum of all expenses, including construction costs, contingency, fees, and acquisition costs.", GH_ParamAccess.item);
            // Slot 6; the report prints this figure with a dollar sign rather than as a
            // percentage.
            pManager.AddNumberParameter("Cash On Cash", "C$", "The cash-on-cash return on investment for the real estate project. It measures the annual cash flow generated from the project relative to the initial cash investment.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Marketing Realtor & Closing Fees", "MC", "The total amount allocated for marketing, realtor fees, and closing costs. It includes expenses related to advertising, paying realtor commissions, and costs incurred during property transfer.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Financed Amount", "FA", "The total amount financed for the real estate project. It represents the sum of the construction loan and any other borrowed funds.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Construction Loan", "LO", "The amount borrowed through a construction loan for financing the construction phase of the real estate project.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Developer Equity", "DE", "The equity contribution by the developer for the real estate project. It represents the cash investment made by the developer.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Accrued Interest", "AI", "The accumulated interest on the construction loan. It represents the total interest expense incurred during the construction phase.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Total Financed Project Cost", "TC", "The total cost of the real estate project financed through loans. It represents the sum of the financed amount and any accrued interest.", GH_ParamAccess.item);
            // Slot 13 is a fraction, and the report multiplies it by 100 and appends a percent
            // sign.
            pManager.AddNumberParameter("Equity ROI", "ER", "The return on investment (ROI) for the developer's equity. It measures the profitability of the developer's cash investment in the project.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Mezzanine Debt", "MD", "The mezzanine debt for the real estate project. It represents a secondary loan that is subordinated to the primary construction loan.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Mezzanine Profit", "MP", "The profit generated from the mezzanine debt. It represents the return on investment associated with the mezzanine loan.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Developer Profit", "DP", "The profit earned by the developer from the real estate project. It represents the return on investment for the developer's equity contribution.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Tax Liability", "TL", "The tax liability associated with the real estate project. It represents the total amount of taxes owed, including income tax, property tax, and other relevant taxes.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Tax", "TX", "The tax amount calculated based on a specified tax rate. It represents the portion of income or profit that is payable as tax.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Net Cash On Cash", "NC", "The net cash-on-cash return on investment after accounting for taxes. It measures the after-tax cash flow generated relative to the initial cash investment.", GH_ParamAccess.item);
            pManager.AddNumberParameter("After Tax ROI", "AT", "The after-tax return on investment for the real estate project. It measures the profitability of the investment, taking into account the impact of taxes.", GH_ParamAccess.item);
        }

        /// <summary>
        /// Runs on each solve in five steps: read the inputs, stop on missing data or an over-limit
        /// value, calculate, publish the outputs, then store a snapshot. Any early return leaves
        /// this solve's outputs unset and keeps the previous ProFormaObject.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // These initial values match the registered defaults but never reach the calculation.
            // A successful GetData supplies the value, and a failed one makes the method return.
            // They exist because ref arguments must be definitely assigned.
            double constructionCost = 480000;
            double propertyAcquisition = 60000;
            double constructionContingencyPercent = 0.05;
            double planningDesignApprovalFeesPercent = 0.175;
            double legalAccountingPercent = 0.011;
            double marketingRealtorFeesPercent = 0.06;
            double closingCostsPercent = 0.01;
            double totalSalePrice = 800000;
            double units = 2;
            double loanPeriod = 12;
            double salePeriod = 3;
            double LTC = 0.7;
            double constructionLoanInterestRate = 0.06;
            double investorLenderRequiredEquityPercent = 0.20;
            double investorPreferredReturnPercent = 0.12;
            double developerLenderRequiredEquityPercent = 0.10;
            double constructionLoanPayOff = 98233;
            double currentTaxLiability = 0.35;

            // GetData returns false when the slot yields no usable item. The first failure ends
            // the solve before any later input is read.
            if (!DA.GetData(0, ref constructionCost)) { return; }
            if (!DA.GetData(1, ref propertyAcquisition)) { return; }
            if (!DA.GetData(2, ref constructionContingencyPercent)) { return; }
            if (!DA.GetData(3, ref planningDesignApprovalFeesPercent)) { return; }
            if (!DA.GetData(4, ref legalAccountingPercent)) { return; }
            if (!DA.GetData(5, ref marketingRealtorFeesPercent)) { return; }
            if (!DA.GetData(6, ref closingCostsPercent)) { return; }
            if (!DA.GetData(7, ref totalSalePrice)) { return; }
            if (!DA.GetData(8, ref units)) { return; }
            if (!DA.GetData(9, ref loanPeriod)) { return; }
            if (!DA.GetData(10, ref salePeriod)) { return; }
            if (!DA.GetData(11, ref LTC)) { return; }
            if (!DA.GetData(12, ref constructionLoanInterestRate)) { return; }
            if (!DA.GetData(13, ref investorLenderRequiredEquityPercent)) { return; }
            if (!DA.GetData(14, ref investorPreferredReturnPercent)) { return; }
            if (!DA.GetData(15, ref developerLenderRequiredEquityPercent)) { return; }
            if (!DA.GetData(16, ref constructionLoanPayOff)) { return; }
            if (!DA.GetData(17, ref currentTaxLiability)) { return; }

            // Either figure can trip the limit. Because || short-circuits, if constructionCost
            // trips it the second call is skipped and msg holds that first message; otherwise msg
            // comes from the totalSalePrice call. Either way msg is assigned before it is used.
            if (WelsaTraInfo.IsMaxCostReached(constructionCost, out string msg) || WelsaTraInfo.IsMaxCostReached(totalSalePrice, out msg))
            {
                // The licence hint is appended to the check's own message. Returning here sets no
                // outputs and keeps the old ProFormaObject.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, msg + "\r\nMaximum price exceeded, please right-click component and select 'Get License' to request a license upgrade.");
                return;
            }

            // Named arguments bind by name, not position; units is passed after
            // developerLenderRequiredEquityPercent here and still reaches the right parameter. The
            // returned array is read below by fixed indices 0 to 20.
            double[] results = WelsaTra.CalculateProForma3(
                constructionCosts: constructionCost,
                propertyAcquisition: propertyAcquisition,
                constructionContingencyPercent: constructionContingencyPercent,
                planningDesignApprovalFeesPercent: planningDesignApprovalFeesPercent,
                legalAccountingPercent: legalAccountingPercent,
                marketingRealtorFeesPercent: marketingRealtorFeesPercent,
                closingCostsPercent: closingCostsPercent,
                totalSalePrice: totalSalePrice,
                loanPeriod: loanPeriod,
                salePeriod: salePeriod,
                LTC: LTC,
                constructionLoanInterestRate: constructionLoanInterestRate,
                investorLenderRequiredEquityPercent: investorLenderRequiredEquityPercent,
                investorPreferredReturnPercent: investorPreferredReturnPercent,
                developerLenderRequiredEquityPercent: developerLenderRequiredEquityPercent,
                units: units,
                constructionLoanPayOff: constructionLoanPayOff,
                currentTaxLiability: currentTaxLiability
            );

            // Runs the same check on the same two values after the calculation, so outputs and the
            // stored object are written only when neither value is over the limit.
            if (WelsaTraInfo.IsMaxCostReached(constructionCost, out msg) || WelsaTraInfo.IsMaxCostReached(totalSalePrice, out msg))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, msg + "\r\nMaximum price exceeded, please right-click component and select 'Get License' to request a license upgrade.");
                return;
            }

            // Result i goes to output slot i. An array shorter than 21 would throw
            // IndexOutOfRangeException partway through, after some outputs were already set.
            DA.SetData(0, results[0]);
            DA.SetData(1, results[1]);
            DA.SetData(2, results[2]);
            DA.SetData(3, results[3]);
            DA.SetData(4, results[4]);
            DA.SetData(5, results[5]);
            DA.SetData(6, results[6]);
            DA.SetData(7, results[7]);
            DA.SetData(8, results[8]);
            DA.SetData(9, results[9]);
            DA.SetData(10, results[10]);
            DA.SetData(11, results[11]);
            DA.SetData(12, results[12]);
            DA.SetData(13, results[13]);
            DA.SetData(14, results[14]);
            DA.SetData(15, results[15]);
            DA.SetData(16, results[16]);
            DA.SetData(17, results[17]);
            DA.SetData(18, results[18]);
            DA.SetData(19, results[19]);
            DA.SetData(20, results[20]);

            // A fresh object is filled completely and assigned only at the end, so this method
            // never exposes a partly filled snapshot to FormatProFormaData.
            var obj = new ProFormaObject();
            obj.constructionCost = constructionCost;
            obj.propertyAcquisition = propertyAcquisition;
            obj.constructionContingencyPercent = constructionContingencyPercent;
            obj.planningDesignApprovalFeesPercent = planningDesignApprovalFeesPercent;
            obj.legalAccountingPercent = legalAccountingPercent;
            obj.marketingRealtorFeesPercent = marketingRealtorFeesPercent;
            obj.closingCostsPercent = closingCostsPercent;
            obj.totalSalePrice = totalSalePrice;
            obj.units = units;
            obj.loanPeriod = loanPeriod;
            obj.salePeriod = salePeriod;
            obj.LTC = LTC;
            obj.constructionLoanInterestRate = constructionLoanInterestRate;
            obj.investorLenderRequiredEquityPercent = investorLenderRequiredEquityPercent;
            obj.investorPreferredReturnPercent = investorPreferredReturnPercent;
            obj.developerLenderRequiredEquityPercent = developerLenderRequiredEquityPercent;
            obj.constructionLoanPayOff = constructionLoanPayOff;
            obj.currentTaxLiability = currentTaxLiability;
            // Result fields follow the same index mapping as the SetData calls, from results[0]
            // for constructionContingency through results[20] for afterTaxROI.
            obj.constructionContingency = results[0];
            obj.planningDesignApprovalFees = results[1];
            obj.legalAccounting = results[2];
            obj.marketingRealtorFees = results[3];
            obj.closingCosts = results[4];
            obj.projectCost = results[5];
            obj.cashOnCash = results[6];
            obj.marketingRealtorAndClosingFees = results[7];
            obj.financedAmount = results[8];
            obj.constructionLoan = results[9];
            obj.developerEquity = results[10];
            obj.accruedInterest = results[11];
            obj.totalFinancedProjectCost = results[12];
            obj.equityROI = results[13];
            obj.mezzanineDebt = results[14];
            obj.mezzanineProfit = results[15];
            obj.developerProfit = results[16];
            obj.taxLiability = results[17];
            obj.tax = results[18];
            obj.netCashOnCash = results[19];
            obj.afterTaxROI = results[20];

            // Replacing the inherited ProFormaObject is the last step and the only link between
            // this solve and FormatProFormaData.
            ProFormaObject = obj;
        }

        /// <summary>
        /// Primary exposure places the component in the first group of its ribbon panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override System.Drawing.Bitmap Icon => Resource.ProForma3;
        /// <summary>
        /// Grasshopper identifies saved component instances by this Guid, so it must stay fixed for
        /// existing definitions to keep loading this component.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{8992B494-EDFD-4BDB-9AD8-3D755F7C91BB}");

        /// <summary>
        /// Builds the report from the last stored ProFormaObject, not from the current inputs. Each
        /// data row starts with an empty cell, so with separator "," the default acquisition row
        /// reads ",Property Acquisition,$60000", one column in from the section titles.
        /// </summary>
        public override List<string> FormatProFormaData(string separator)
        {
            var output = new List<string>();

            // The title and section headings are single strings with no separator, so each sits
            // alone in the first column; empty strings produce blank rows.
            output.Add("Pro Forma Stage 3");
            output.Add("");

            output.Add("Expenses");
            // double.ToString() without a format uses the current culture and neither rounds to
            // cents nor groups thousands, so amounts keep whatever fraction the calculation
            // produced.
            output.Add(string.Join(separator, new List<string> { "", "Property Acquisition", "$" + ProFormaObject.propertyAcquisition.ToString() }));
            output.Add(string.Join(separator, new List<string> { "", "Construction Cost", "$" + ProFormaObject.constructionCost.ToString() }));
            // Percent rows add a fourth cell holding the input fraction times 100 with a percent
            // sign. With the default contingency of 0.05, the row shows the contingency amount and
            // then "5%".
            output.Add(string.Join(separator, new List<string> { "", "Construction Contingency", "$" + ProFormaObject.constructionContingency.ToString(), (ProFormaObject.constructionContingencyPercent * 100).ToString() + "%" }));
            output.Add(string.Join(separator, new List<string> { "", "Planning, Design, & Approvals Fees", "$" + ProFormaObject.planningDesignApprovalFees.ToString(), (ProFormaObject.planningDesignApprovalFeesPercent * 100).ToString() + "%" }));
            output.Add(string.Join(separator, new List<string> { "", "Legal & Accounting", "$" + ProFormaObject.legalAccounting.ToString(), (ProFormaObject.legalAccountingPercent * 100).ToString() + "%" }));
            output.Add(string.Join(separator, new List<string> { "", "Marketing & Realtor Fees", "$" + ProFormaObject.marketingRealtorFees.ToString(), (ProFormaObject.marketingRealtorFeesPercent * 100).ToString() + "%" }));
            output.Add(string.Join(separator, new List<string> { "", "Closing Fees", "$" + ProFormaObject.closingCosts.ToString(), (ProFormaObject.closingCostsPercent * 100).ToString() + "%" }));
            // This Expenses total is summed here from the two stored fees, while the Financing
            // section below prints results[7] exactly as the calculation returned it.
            output.Add(string.Join(separator, new List<string> { "", "Marketing, Realtor,  & Closing Fees", "$" + (ProFormaObject.closingCosts + ProFormaObject.marketingRealtorFees).ToString() }));
            output.Add(string.Join(separator, new List<string> { "", "Project Costs", "$" + ProFormaObject.projectCost.ToString() }));
            output.Add("");
            output.Add("Financing");
            // Both periods are labelled in months whatever unit the inputs used; the default 12
            // prints as "12 months".
            output.Add(string.Join(separator, new List<string> { "", "Loan Period", ProFormaObject.loanPeriod.ToString() + " months" }));
            output.Add(string.Join(separator, new List<string> { "", "Sale Period", ProFormaObject.salePeriod.ToString() + " months" }));
            // LTC and the interest rate are fractions printed times 100, with no amount cell.
            output.Add(string.Join(separator, new List<string> { "", "LTC", (ProFormaObject.LTC * 100).ToString() + "%" }));
            output.Add(string.Join(separator, new List<string> { "", "Construction Loan Interest Rate", (ProFormaObject.constructionLoanInterestRate * 100).ToString() + "%" }));
            output.Add(string.Join(separator, new List<string> { "", "Project Cost", "$" + ProFormaObject.projectCost.ToString() }));
            output.Add(string.Join(separator, new List<string> { "", "Marketing, Realtor, & Closing Fees", "$" + ProFormaObject.marketingRealtorAndClosingFees.ToString() }));
            output.Add(string.Join(separator, new List<string> { "", "Financed Amount", "$" + ProFormaObject.financedAmount.ToString() }));
            output.Add(string.Join(separator, new List<string> { "", "Construction Loan", "$" + ProFormaObject.constructionLoan.ToString() }));
            output.Add(string.Join(separator, new List<string> { "", "Accrued Interest", "$" + ProFormaObject.accruedInterest.ToString() }));
            output.Add(string.Join(separator, new List<string> { "", "Mezzanine Debt", "$" + ProFormaObject.mezzanineDebt.ToString() }));
            output.Add(string.Join(separator, new List<string> { "", "Mezzanine Profit", "$" + ProFormaObject.mezzanineProfit.ToString() }));
            output.Add(string.Join(separator, new List<string> { "", "Developer Equity", "$" + ProFormaObject.developerEquity.ToString() }));
            output.Add(string.Join(separator, new List<string> { "", "Developer Profit", "$" + ProFormaObject.developerProfit.ToString() }));
            output.Add(string.Join(separator, new List<string> { "", "Total Financed Project Cost", "$" + ProFormaObject.totalFinancedProjectCost.ToString() }));
            output.Add(string.Join(separator, new List<string> { "", "Total Sale Price", "$" + ProFormaObject.totalSalePrice.ToString() }));
            // Cash On Cash is printed as a dollar amount, while Equity ROI on the next row is
            // scaled by 100 and shown as a percentage.
            output.Add(string.Join(separator, new List<string> { "", "Cash On Cash", "$" + ProFormaObject.cashOnCash.ToString() }));
            output.Add(string.Join(separator, new List<string> { "", "Equity ROI", (ProFormaObject.equityROI * 100).ToString() + "%" }));
            output.Add("");
            output.Add("Taxes");
            // The Taxes section reads taxLiability, tax, netCashOnCash and afterTaxROI as stored from
            // results 17 to 20, and names the tax by the Current Tax Liability rate.
            output.Add(string.Join(separator, new List<string> { "", "Tax Liability", "$" + ProFormaObject.taxLiability.ToString() }));
            output.Add(string.Join(separator, new List<string> { "", "Tax @ " + (ProFormaObject.currentTaxLiability * 100).ToString() + "%", "$" + ProFormaObject.tax.ToString() }));
            output.Add(string.Join(separator, new List<string> { "", "Net Cash On Cash", "$" + ProFormaObject.netCashOnCash.ToString() }));
            // After Tax ROI is scaled like Equity ROI, so a stored 0.25 would print as "25%".
            output.Add(string.Join(separator, new List<string> { "", "After Tax ROI", (ProFormaObject.afterTaxROI * 100).ToString() + "%" }));

            // The list always has 37 entries, counting the title, headings and blank rows, in the
            // fixed order built above.
            return output;
        }
    }
}
