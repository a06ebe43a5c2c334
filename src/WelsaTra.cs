using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.VisualBasic;

namespace WelsaTra
{
    internal class WelsaTra
    {
        //the Pro Forma is a financial statement that shows the projected income, expenses, and profits of a project over a certain period of time
        //the project in this case is a real estate development project, and the Pro Forma is used to estimate the financial feasibility of the project
        internal static Grasshopper.Kernel.Data.GH_Structure<Grasshopper.Kernel.Types.GH_Number> FormatToGHStructure(IEnumerable<double[]> data, int start = 0, int end = int.MaxValue)
        {
            // Turns each array into one branch with path {i}, in input order. Only the elements
            // from start to end, both inclusive, are copied. A negative start is treated as 0, and
            // end is cut off at each array's length.
            Grasshopper.Kernel.Data.GH_Structure<Grasshopper.Kernel.Types.GH_Number> output = new Grasshopper.Kernel.Data.GH_Structure<Grasshopper.Kernel.Types.GH_Number>();

            // The whole result is empty when the sequence is empty or when its first array is
            // empty, even if later arrays hold values.
            if (data.Count() == 0) { return output; }
            if (data.ElementAt(0).Length == 0) { return output; }

            if (start < 0) { start = 0; }

            for (int i = 0; i < data.Count(); i++)
            {
                Grasshopper.Kernel.Data.GH_Path currentPath = new Grasshopper.Kernel.Data.GH_Path(i);
                double[] values = data.ElementAt(i);
                List<Grasshopper.Kernel.Types.GH_Number> ghNumbers = new List<Grasshopper.Kernel.Types.GH_Number>();

                for (int j = start; j <= end; j++)
                {
                    if (values.Length <= j) { break; }
                    Grasshopper.Kernel.Types.GH_Number gHNumber_Primary = new Grasshopper.Kernel.Types.GH_Number();
                    // Values that GH_Convert refuses are skipped, so a branch can be shorter than
                    // its slice and its indexes can shift.
                    if (!Grasshopper.Kernel.GH_Convert.ToGHNumber_Primary(values[j], ref gHNumber_Primary)) { continue; }
                    ghNumbers.Add(gHNumber_Primary);
                }

                // A branch is appended even when no values were copied, so the branch count always
                // equals the array count.
                output.AppendRange(ghNumbers, currentPath);
            }

            return output;
        }



        //The following list contains descriptions of various input and output variables related to a real estate project, including their meanings and explanations:
        //Units: Number of units in the real estate project. It represents the total count of residential or commercial units available.
        //SquareFootPerUnit: Average square footage per unit in the real estate project. It represents the size of each residential or commercial unit.
        //ConstructionCost: The cost of construction per square foot. It represents the expense incurred for constructing each square foot of the real estate project.
        //SalePrice: The price at which each square foot of the real estate project is sold. It represents the selling price per square foot of the completed project.
        //PropertyAcquisition: The cost of acquiring the property on which the real estate project is developed. It includes the purchase price and any associated acquisition costs.
        //ConstructionContingencyPercent: The contingency percentage allocated for potential construction cost overruns. It represents an additional amount set aside as a buffer to cover unforeseen expenses during construction.
        //PlanningDesignApprovalFeesPercent: The percentage of the total project cost allocated for planning, design, and approval fees. It represents the expenses associated with obtaining necessary permits, architectural and engineering services, and other design-related costs.
        //LegalAccountingPercent: The percentage of the total project cost allocated for legal and accounting services. It represents the expenses related to legal consultations, contract drafting, and accounting services during the project.
        //MarketingRealtorFeesPercent: The percentage of the total project cost allocated for marketing and realtor fees. It represents the expenses associated with advertising, marketing the project, and paying realtor commissions upon sale.
        //ClosingCostsPercent: The percentage of the total project cost allocated for closing costs. It represents the expenses incurred during the transfer of property ownership, such as title insurance, attorney fees, and recording fees.
        //ConstructionCosts: The total cost of construction for the real estate project. It includes the expenses for materials, labor, subcontractors, and other construction-related costs.
        //ConstructionContingency: The amount set aside as a contingency to cover potential construction cost overruns. It serves as a buffer for unforeseen expenses during the construction phase.
        //PlanningDesignApprovalFees: The total amount allocated for planning, design, and approval fees. It includes expenses for architectural and engineering services, permit fees, and other costs associated with the design phase.
        //LegalAccounting: The total amount allocated for legal and accounting services. It includes expenses for legal consultations, contract drafting, accounting services, and other related costs.
        //MarketingRealtorFees: The total amount allocated for marketing and realtor fees. It includes expenses for advertising, marketing the project, and paying realtor commissions upon sale.
        //ClosingCosts: The total amount allocated for closing costs. It includes expenses incurred during the transfer of property ownership, such as title insurance, attorney fees, and recording fees.
        //ProjectCost: The total cost of the real estate development project. It represents the sum of all expenses, including construction costs, contingency, fees, and acquisition costs.
        //TotalSquareFeet: The total square footage of the real estate project. It represents the overall size of the completed development, considering all residential or commercial units.
        //UnitSalePrice: The sale price per unit in the real estate project. It represents the price at which each residential or commercial unit is sold.
        //TotalSalePrice: Represents the Unit Sale Price multiplied by the number of units.
        //CashOnCash: Represents the Total Sale Price minus Project Cost.
        //ROI: Represents the Cash On Cash divided by Project Cost.
        //ProfitMultiple: Represents the Total Sale Price divided by Project Cost.
        //LoanPeriod: The duration of the loan taken for the real estate project. It represents the number of months or years over which the loan is repaid.
        //SalePeriod: The intended period over which the real estate project will be sold. It represents the estimated timeframe for completing the sales of all units.
        //LTC: The loan-to-cost ratio for the real estate project. It represents the percentage of the total project cost that is financed through a loan.
        //ConstructionLoanInterestRate: The interest rate charged on the construction loan. It represents the cost of borrowing money for financing the construction phase.
        //ConstructionDraws: The scheduled disbursements of funds from the construction loan. It represents the periodic payments made to cover the construction expenses.
        //MarketingRealtorAndClosingFees: The total amount allocated for marketing, realtor fees, and closing costs. It includes expenses related to advertising, paying realtor commissions, and costs incurred during property transfer.
        //FinancedAmount: The total amount financed for the real estate project. It represents the sum of the construction loan and any other borrowed funds.
        //ConstructionLoan: The amount borrowed through a construction loan for financing the construction phase of the real estate project.
        //DeveloperEquity: The equity contribution by the developer for the real estate project. It represents the cash investment made by the developer.
        //AccruedInterest: The accumulated interest on the construction loan. It represents the total interest expense incurred during the construction phase.
        //TotalFinancedProjectCost: The total cost of the real estate project financed through loans. It represents the sum of the financed amount and any accrued interest.
        //EquityROI: The return on investment (ROI) for the developer's equity. It measures the profitability of the developer's cash investment in the project.
        //InterestOnConstructionLoan: The total interest paid on the construction loan. It represents the interest expense incurred during the loan period.
        //ConstructionLoanBalance: The remaining balance on the construction loan. It represents the outstanding amount that needs to be repaid.
        //InvestorLenderRequiredEquityPercent: The percentage of equity required by the lender from the investor. It represents the minimum cash investment that the lender expects from the investor.
        //InvestorPreferredReturnPercent: The preferred return percentage for the investor. It represents the annual rate of return that the investor expects to receive on their investment.
        //DeveloperLenderRequiredEquityPercent: The percentage of equity required by the lender from the developer. It represents the minimum cash investment that the lender expects from the developer.
        //UnitSales: The number of unit sales in the real estate project. It represents the count of residential or commercial units sold during the project's sales period.
        //ConstructionLoanPayOff: The final payment to pay off the construction loan. It represents the remaining balance of the construction loan that needs to be repaid.
        //CurrentTaxLiability: The current tax liability associated with the real estate project. It includes the tax obligations on the project's income and other relevant taxes.
        //MezzanineDebt: The mezzanine debt for the real estate project. It represents a secondary loan that is subordinated to the primary construction loan.
        //MezzanineProfit: The profit generated from the mezzanine debt. It represents the return on investment associated with the mezzanine loan.
        //DeveloperProfit: The profit earned by the developer from the real estate project. It represents the return on investment for the developer's equity contribution.
        //TaxLiability: The tax liability associated with the real estate project. It represents the total amount of taxes owed, including income tax, property tax, and other relevant taxes.
        //Tax: The tax amount calculated based on a specified tax rate. It represents the portion of income or profit that is payable as tax.
        //NetCashOnCash: The net cash-on-cash return on investment after accounting for taxes. It measures the after-tax cash flow generated relative to the initial cash investment.
        //AfterTaxROI: The after-tax return on investment for the real estate project. It measures the profitability of the investment, taking into account the impact of taxes.
        //DevelopmentCost: The total cost of development for the real estate project. It represents the sum of all expenses incurred during the development phase, including land acquisition, construction, and other associated costs.
        //PropertyValue: The estimated value of the property in the real estate project. It represents the expected market value of the completed project.
        //PropertyValuePercent: Not explained(A property value to it's percent).
        //LandAppraisal: The appraisal value of the land on which the real estate project is developed. It represents the estimated market value of the land.
        //InterestRate: The interest rate applied to financing options, such as loans or mortgages. It represents the cost of borrowing money.
        //DebtService: The periodic payment required to repay the debt, including principal and interest. It represents the amount needed to service the debt.
        //PropertyAppreciation: The anticipated increase in property value over time. It represents the expected appreciation in the market value of the real estate project.
        //RentStepUp: The incremental increase in rental income over time. It represents the periodic adjustment in rental rates to keep up with market conditions.
        //VacancyRate: The percentage of vacant units in the real estate project. It represents the proportion of unoccupied units relative to the total number of units.
        //GrossRent: The total rental income generated by the real estate project before deducting expenses or vacancies.
        //ExpensesPercent: The percentage of gross rent allocated for operating expenses. It represents the portion of rental income used to cover expenses like maintenance, management, and utilities.
        //Years: Years to hold loan.
        //IRR: Internal rate of return (IRR) is a method of calculating an investment’s rate of return. The term internal refers to the fact that the calculation excludes external factors, such as the risk-free rate, inflation, the cost of capital, or financial risk. The method may be applied either ex-post or ex-ante. Applied ex-ante, the IRR is an estimate of a future annual rate of return. Applied ex-post, it measures the actual achieved investment return of a historical investment. It is also called the discounted cash flow rate of return (DCFROR) or yield rate.
        //BeforeTaxIRR: The Before Tax Internal Rate of Return (IRR) is a measure of the rate at which the real estate project's net cash flows are discounted to equal zero before considering the impact of taxes. It represents the annualized return on investment without taking into account the effect of tax obligations.
        //AfterTaxIRR: The After Tax Internal Rate of Return (IRR) is a measure of the rate at which the real estate project's net cash flows are discounted to equal zero after considering the impact of taxes. It represents the annualized return on investment taking into account the effect of tax obligations.
        //Expenses: The total expenses incurred during the operation of the real estate project. It includes costs such as maintenance, utilities, property management fees, insurance, and other operating expenses.
        //Revenue: The total revenue generated by the real estate project. It includes income from various sources, such as rental income, parking fees, common area charges, and any other revenue streams associated with the project.
        //Finance: The financing-related activities and expenses associated with the real estate project. It includes costs such as loan interest, loan origination fees, points, and other financial charges.
        //Taxes: The tax obligations associated with the real estate project. It includes various taxes such as property tax, income tax, capital gains tax, and any other applicable taxes levied on the project's income, profits, or property value.

        internal static double[] CalculateProForma1
            (
                double units,
                double squareFootPerUnit,
                double constructionCost,
                double salePrice,
                double propertyAcquisition,
                double constructionContingencyPercent,
                double planningDesignApprovalFeesPercent,
                double legalAccountingPercent,
                double marketingRealtorFeesPercent,
                double closingCostsPercent
            )
        {
            // The index order (0 construction costs through 12 profit multiple) is read back by
            // position in CalculateProForma2. Changing it means changing those reads too.
            double[] outputList = new double[13];

            double constructionCosts = CalcConstructionCosts(units, squareFootPerUnit, constructionCost);
            double constructionContingency = CalcConstructionContingency(constructionCosts, constructionContingencyPercent);
            double planningDesignApprovalFees = CalcPlanningDesignApprovalFees(constructionCosts, planningDesignApprovalFeesPercent);
            double legalAccounting = CalcLegalAccounting(constructionCosts, legalAccountingPercent);
            double totalSquareFeet = CalcTotalSquareFeet(units, squareFootPerUnit);
            double unitSalePrice = CalcUnitSalePrice(squareFootPerUnit, salePrice);
            double totalSalePrice = CalcTotalSalePrice(units, unitSalePrice);
            // Marketing and closing are charged on total sale revenue. The other fee percentages
            // are charged on construction costs.
            double marketingRealtorFees = CalcMarketingRealtorFees(totalSalePrice, marketingRealtorFeesPercent);
            double closingCosts = CalcClosingCosts(totalSalePrice, closingCostsPercent);
            // Acquisition is added as a flat amount, and the sale-side fees are part of the cost.
            double projectCost = CalcProjectCost(constructionCosts, constructionContingency, planningDesignApprovalFees, legalAccounting, marketingRealtorFees, closingCosts, propertyAcquisition);
            double cashOnCash = CalcCashOnCash(totalSalePrice, projectCost);
            double roi = CalcROI(cashOnCash, projectCost);
            double profitMultiple = CalcProfitMultiple(totalSalePrice, projectCost);

            outputList[0] = constructionCosts;
            outputList[1] = constructionContingency;
            outputList[2] = planningDesignApprovalFees;
            outputList[3] = legalAccounting;
            outputList[4] = marketingRealtorFees;
            outputList[5] = closingCosts;
            outputList[6] = projectCost;
            outputList[7] = totalSquareFeet;
            outputList[8] = unitSalePrice;
            outputList[9] = totalSalePrice;
            outputList[10] = cashOnCash;
            outputList[11] = roi;
            outputList[12] = profitMultiple;

            return outputList;
        }

        //ConstructionCosts = Units * SquareFootPerUnit * ConstructionCost
        public static double CalcConstructionCosts(
        double units, double squareFootPerUnit, double constructionCost
        )
        {
            return units * squareFootPerUnit * constructionCost;
        }

        //ConstructionContingency = ConstructionCosts * ConstructionContingencyPercent
        private static double CalcConstructionContingency(
        double constructionCosts, double constructionContingencyPercent
        )
        {
            return constructionCosts * constructionContingencyPercent;
        }

        //PlanningDesignApprovalFees = ConstructionCosts * PlanningDesignApprovalFeesPercent
        private static double CalcPlanningDesignApprovalFees(
        double constructionCosts, double planningDesignApprovalFeesPercent
        )
        {
            return constructionCosts * planningDesignApprovalFeesPercent;
        }

        //LegalAccounting = ConstructionCosts * LegalAccountingPercent
        private static double CalcLegalAccounting(
        double constructionCosts, double legalAccountingPercent
        )
        {
            return constructionCosts * legalAccountingPercent;
        }

        //MarketingRealtorFees = TotalSalePrice * MarketingRealtorFeesPercent
        private static double CalcMarketingRealtorFees(
        double totalSalePrice, double marketingRealtorFeesPercent
        )
        {
            return totalSalePrice * marketingRealtorFeesPercent;
        }

        //ClosingCosts = TotalSalePrice * ClosingCostsPercent
        private static double CalcClosingCosts(
        double totalSalePrice, double closingCostsPercent
        )
        {
            return totalSalePrice * closingCostsPercent;
        }

        //ProjectCost = ConstructionCosts + ConstructionContingency + PlanningDesignApprovalFees + LegalAccounting + MarketingRealtorFees + ClosingCosts + PropertyAcquisition
        private static double CalcProjectCost(
        double constructionCosts, double constructionContingency, double planningDesignApprovalFees,
        double legalAccounting, double marketingRealtorFees, double closingCosts, double propertyAcquisition
        )
        {
            return constructionCosts + constructionContingency + planningDesignApprovalFees +
            legalAccounting + marketingRealtorFees + closingCosts + propertyAcquisition;
        }

        //TotalSquareFeet = Units * SquareFootPerUnit
        private static double CalcTotalSquareFeet(
        double units, double squareFootPerUnit
        )
        {
            return units * squareFootPerUnit;
        }

        //UnitSalePrice = SquareFootPerUnit * SalePrice
        private static double CalcUnitSalePrice(
        double squareFootPerUnit, double salePrice
        )
        {
            return squareFootPerUnit * salePrice;
        }

        //TotalSalePrice = Units * UnitSalePrice
        private static double CalcTotalSalePrice(
        double units, double unitSalePrice
        )
        {
            return units * unitSalePrice;
        }

        //CashOnCash = TotalSalePrice - ProjectCost
        private static double CalcCashOnCash(
        double totalSalePrice, double projectCost
        )
        {
            return totalSalePrice - projectCost;
        }

        //ROI = CashOnCash / ProjectCost
        private static double CalcROI(
        double cashOnCash, double projectCost
        )
        {
            // Both ratios divide by project cost. If every input cost is 0, double arithmetic
            // gives an infinite or NaN value rather than throwing.
            return cashOnCash / projectCost;
        }

        //ProfitMultiple = TotalSalePrice / ProjectCost
        private static double CalcProfitMultiple(
        double totalSalePrice, double projectCost
        )
        {
            return totalSalePrice / projectCost;
        }

        /// <summary>
        /// Extends CalculateProForma1 with the monthly loan model. Each output entry becomes its
        /// own branch. Scalars come first, each as a one-element array. The monthly draws, interest
        /// and balance arrays have loanPeriod + 1 entries. Consumers read the results by position,
        /// so the order of the Add calls is the output contract.
        /// </summary>
        internal static List<double[]> CalculateProForma2
            (
                double units,
                double squareFootPerUnit,
                double constructionCost,
                double salePrice,
                double propertyAcquisition,
                double constructionContingencyPercent,
                double planningDesignApprovalFeesPercent,
                double legalAccountingPercent,
                double marketingRealtorFeesPercent,
                double closingCostsPercent,
                double loanPeriod,
                double salePeriod,
                double LTC,
                double constructionLoanInterestRate
            )
        {
            List<double[]> outputList = new List<double[]>();

            double[] arrayFromOriginalProForma = CalculateProForma1(
            units, squareFootPerUnit, constructionCost, salePrice, propertyAcquisition,
            constructionContingencyPercent, planningDesignApprovalFeesPercent, legalAccountingPercent, marketingRealtorFeesPercent, 
            closingCostsPercent
            );

            double constructionCosts = arrayFromOriginalProForma[0];
            // Each scalar is wrapped in its own one-element array so that FormatToGHStructure
            // gives it a separate branch.
            outputList.Add(new double[] { arrayFromOriginalProForma[0] });
            double constructionContingency = arrayFromOriginalProForma[1];
            outputList.Add(new double[] { arrayFromOriginalProForma[1] });
            double planningDesignApprovalFees = arrayFromOriginalProForma[2];
            outputList.Add(new double[] { arrayFromOriginalProForma[2] });
            double legalAccounting = arrayFromOriginalProForma[3];
            outputList.Add(new double[] { arrayFromOriginalProForma[3] });

            double marketingRealtorFees = arrayFromOriginalProForma[4];
            outputList.Add(new double[] { arrayFromOriginalProForma[4] });
            double closingCosts = arrayFromOriginalProForma[5];
            outputList.Add(new double[] { arrayFromOriginalProForma[5] });
            double projectCost = arrayFromOriginalProForma[6];
            outputList.Add(new double[] { arrayFromOriginalProForma[6] });
            double totalSquareFeet = arrayFromOriginalProForma[7];
            outputList.Add(new double[] { arrayFromOriginalProForma[7] });
            double unitSalePrice = arrayFromOriginalProForma[8];
            outputList.Add(new double[] { arrayFromOriginalProForma[8] });
            double totalSalePrice = arrayFromOriginalProForma[9];
            outputList.Add(new double[] { arrayFromOriginalProForma[9] });

            // Sale-side fees are excluded from what is financed, because they are paid out of sale
            // proceeds rather than during construction.
            double marketingRealtorAndClosingCosts = CalcMarketingRealtorAndClosingFee(marketingRealtorFees, closingCosts);
            double financedAmount = CalcFinancedAmount(projectCost, marketingRealtorAndClosingCosts);
            // The loan is LTC applied to acquisition plus the construction-side costs only.
            // Marketing and closing fees are left out here too.
            double constructionLoan = CalcConstructionLoan(propertyAcquisition, constructionCosts, constructionContingency, planningDesignApprovalFees, legalAccounting, LTC);
            // Equity covers whatever part of the financed amount the loan does not.
            double developerEquity = CalcDeveloperEquity(financedAmount, constructionLoan);

            double[] projectCostsLandAcquisition = CalcProjectCostsLandAcquisition(loanPeriod, propertyAcquisition);
            double[] projectCostsLegalAndAccounting = CalcProjectCostsLegalAndAccounting(loanPeriod, legalAccounting);
            double[] projectCostsPlanningDesignApprovals = CalcProjectCostsPlanningDesignApprovals(loanPeriod, salePeriod, planningDesignApprovalFees);
            double[] projectCostsConstructionCost = CalcProjectCostsConstructionCost(loanPeriod, salePeriod, constructionCosts);
            double[] projectCostsConstructionContingency = CalcProjectCostsConstructionContingency(loanPeriod, salePeriod, constructionContingency);
            // The five schedules must be built with the same loanPeriod so that they line up month
            // by month.
            double[] projectCostsTotal = CalcProjectCostsTotal(projectCostsLandAcquisition, projectCostsLegalAndAccounting, projectCostsPlanningDesignApprovals, projectCostsConstructionCost, projectCostsConstructionContingency);

            double[] developerEquityDistributions = CalcDeveloperEquityDistributions(projectCostsTotal, developerEquity);
            double[] developerEquityBalance = CalcDeveloperEquityBalance(developerEquityDistributions);
            double[] constructionDraws = CalcConstructionDraws(projectCostsTotal, developerEquityDistributions);

            double[] harvestingTotal = CalcHarvestingTotal(loanPeriod, salePeriod, units, unitSalePrice, marketingRealtorFees, closingCosts);
            double[] interestOnConstructionLoan;
            // Interest comes back through the out parameter, with the same length as the draws.
            // Index 0 of both the balance and the interest is always 0.
            double[] constructionLoanBalance = CalcConstructionLoanBalance(constructionDraws, out interestOnConstructionLoan, constructionLoanInterestRate, harvestingTotal);
            double accruedInterest = CalcAccruedInterest(interestOnConstructionLoan);
            // Financing cost is the sum of all monthly interest added to the unfinanced project
            // cost.
            double totalFinancedProjectCost = CalcTotalFinancedProjectCost(projectCost, accruedInterest);
            double cashOnCash2 = CalcCashOnCash2(totalFinancedProjectCost, totalSalePrice);
            double equityROI = CalcEquityROI(cashOnCash2, developerEquity);

            // The index order from here on is part of the output contract and must match the
            // consuming component.
            outputList.Add(new double[] { cashOnCash2 });
            outputList.Add(constructionDraws);
            outputList.Add(new double[] { marketingRealtorAndClosingCosts });
            outputList.Add(new double[] { financedAmount });
            outputList.Add(new double[] { constructionLoan });
            outputList.Add(new double[] { developerEquity });
            outputList.Add(new double[] { accruedInterest });
            outputList.Add(new double[] { totalFinancedProjectCost });
            outputList.Add(new double[] { equityROI });
            outputList.Add(interestOnConstructionLoan);
            outputList.Add(constructionLoanBalance);

            return outputList;
        }

        private static double[] CalcHarvestingTotal(double loanPeriod, double salePeriod, double units, double unitSalePrice, double marketingRealtorFees, double closingCosts)
        {
            // Every monthly series has loanPeriod + 1 entries, with month 0 as the closing month.
            // CalcProjectCostsTotal and the loan-balance code index these arrays in parallel, so
            // each schedule must keep this length.
            double[] output = new double[(int)loanPeriod + 1];

            // Net proceeds per unit are the unit sale price minus that unit's equal share of
            // closing costs and marketing/realtor fees. For example, 500,000 - (100,000 / 10 +
            // 250,000 / 10) = 465,000.
            double netProceedsPerUnit = unitSalePrice - ((closingCosts / units) + (marketingRealtorFees / units));

            // Units and the sale period are truncated to whole numbers here. For example, 10.7
            // units schedules sales of only 10 units, while netProceedsPerUnit above still divides the
            // fees by the unrounded count.
            int numUnits = (int)units;
            int numMonths = (int)salePeriod;

            int[] unitSalesPerMonth = new int[numMonths];

            double initialUnitsPerMonth = ((double)numUnits / numMonths);
            int i = 0;
            double accumulatedSum = 0;
            int accumulatedRoundedSales = 0;
            while (i < (numMonths))
            {
                accumulatedSum += initialUnitsPerMonth;
                // Each month's count is rounded from the running total minus what has already been
                // handed out, not from the per-month average alone. This keeps the rounding error
                // from piling up. With 10 units over 3 months (3.333 each), the running totals
                // 3.333, 6.667 and 10 give 3, 4 and 3 units. So the months add up to the whole
                // unit count, up to floating-point error in the running sum.
                int roundedSalesUnits = (int)Math.Round(accumulatedSum - accumulatedRoundedSales);
                accumulatedRoundedSales += roundedSalesUnits;
                unitSalesPerMonth[i++] = roundedSalesUnits;
            }

            int X = 0;
            while (X < output.Length)
            {
                // Months 0 through loanPeriod - salePeriod are construction months and carry no
                // sale proceeds. Every later month X maps to sale-schedule slot X - (loanPeriod -
                // salePeriod) - 1. For example, with loanPeriod 18 and salePeriod 6, months 0 to
                // 12 are zero and months 13 to 18 read slots 0 to 5.
                if (X <= loanPeriod - salePeriod) { output[X] = 0; X++; continue; }
                i = (int)(X - loanPeriod + salePeriod) - 1;
                output[X] = unitSalesPerMonth[i] * netProceedsPerUnit;
                X++;
            }

            return output;
        }
        private static double[] CalcProjectCostsLandAcquisition(double loanPeriod, double propertyAcquisition)
        {
            List<double> outputList = new List<double> { };
            int i = 0;
            while (i <= loanPeriod)
            {
                if (i == 0)
                {
                    // The whole acquisition cost falls in month 0, which makes it the first cost
                    // equity covers.
                    outputList.Add(propertyAcquisition);
                    i++;
                    continue;
                }
                outputList.Add(0);
                i++;
            }
            return outputList.ToArray();
        }
        private static double[] CalcProjectCostsLegalAndAccounting(double loanPeriod, double legalAccounting)
        {
            List<double> outputList = new List<double> { };
            int i = 0;
            while (i <= loanPeriod)
            {
                if (i == 0)
                {
                    // Half of legal and accounting is paid at closing. The other half is spread
                    // evenly over months 1 to loanPeriod. With a loan period of 0 only month 0
                    // exists, so the division below is never reached.
                    outputList.Add(legalAccounting / 2);
                    i++;
                    continue;
                }
                outputList.Add(legalAccounting / 2 / loanPeriod);
                i++;
            }
            return outputList.ToArray();
        }
        private static double[] CalcProjectCostsPlanningDesignApprovals(double loanPeriod, double salePeriod, double planningDesignApprovalFees)
        {
            List<double> output = new List<double> { };
            // At month 0 this fixed share of the planning fees is paid up front. The rest is
            // spread evenly over the construction months.
            double planningFirstPercentOfLoanPeriod = 0.6914;
            double startup = planningDesignApprovalFees * planningFirstPercentOfLoanPeriod;
            double restToAdd = planningDesignApprovalFees - startup;
            output.Add(startup);
            double constructionMonths = loanPeriod - salePeriod;
            int X = 1;
            while (X <= loanPeriod)
            {
                // After the construction months (loanPeriod - salePeriod), no planning fees are
                // paid. For example, with a loan period of 18, a sale period of 6 and 1,000,000 in
                // fees, 691,400 is paid at month 0 and 25,716.67 in each of months 1 to 12.
                if (X > constructionMonths) { output.Add(0); X++; continue; }
                output.Add(restToAdd / constructionMonths);
                X++;
            }
            return output.ToArray();
        }
        private static double[] CalcProjectCostsConstructionCost(double loanPeriod, double salePeriod, double constructionCosts)
        {
            List<double> output = new List<double> { };
            int i = 0;
            while (i <= loanPeriod)
            {
                // Construction cost is spread evenly over months 1 to loanPeriod - salePeriod.
                // Month 0 and the sale months carry none. For example, 1,200,000 over 12
                // construction months is 100,000 a month.
                if (i == 0 || i > (loanPeriod - salePeriod)) { output.Add(0); i++; continue; }
                output.Add(constructionCosts / (loanPeriod - salePeriod));
                i++;
            }
            return output.ToArray();
        }
        private static double[] CalcProjectCostsConstructionContingency(double loanPeriod, double salePeriod, double constructionContingency)
        {
            List<double> output = new List<double> { };
            int i = 0;
            while (i <= loanPeriod)
            {
                // The whole contingency falls in the last construction month. The test is exact
                // equality with the month counter, so it only matches when loanPeriod - salePeriod
                // is a whole number.
                if (i == loanPeriod - salePeriod)
                {
                    output.Add(constructionContingency);
                    i++;
                    continue;
                }
                output.Add(0);
                i++;
            }
            return output.ToArray();
        }
        private static double[] CalcProjectCostsTotal(
            double[] projectCostsLandAcquisition,
            double[] projectCostsLegalAndAccounting,
            double[] projectCostsPlanningDesignApprovals,
            double[] projectCostsConstructionCost,
            double[] projectCostsConstructionContingency)
        {
            List<double> outputList = new List<double> { };

            // The component arrays must all have the same length as the land-acquisition schedule.
            // They are summed month by month.
            for (int i = 0; i < projectCostsLandAcquisition.Length; i++)
            {
                outputList.Add(projectCostsLandAcquisition[i] +
                    projectCostsLegalAndAccounting[i] +
                    projectCostsPlanningDesignApprovals[i] +
                    projectCostsConstructionCost[i] +
                    projectCostsConstructionContingency[i]);
            }

            return outputList.ToArray();
        }
        private static double[] CalcDeveloperEquityDistributions(double[] projectCostsTotal, double developerEquity)
        {
            double[] outputList = new double[projectCostsTotal.Length];

            double accumulated = 0;

            int X = 0;
            while (X < projectCostsTotal.Length)
            {
                accumulated += projectCostsTotal[X];

                // Equity pays each month's costs in full while the running total of costs stays
                // below the developer's equity.
                if (accumulated < developerEquity)
                {
                    outputList[X] = projectCostsTotal[X];
                }
                else
                {
                    // In the month where cumulative cost first reaches the equity, equity covers
                    // only what was left of it. That is equity minus the costs already covered
                    // before this month. After that month the difference turns negative and is
                    // held at 0, so the loan carries every later cost. For example, with equity
                    // 300 and monthly costs 200, 200, 200, the distributions are 200, 100, 0.
                    double difference = developerEquity - accumulated + projectCostsTotal[X];
                    if (difference < 0) { difference = 0; }

                    outputList[X] = difference;
                }

                X++;
            }

            return outputList;
        }
        private static double[] CalcDeveloperEquityBalance(double[] developerEquityDistributions)
        {
            double[] outputList = new double[developerEquityDistributions.Length];

            // This is the running total of equity paid in, month by month. It needs at least one
            // element.
            outputList[0] = developerEquityDistributions[0];

            for (int i = 1; i < developerEquityDistributions.Length; i++)
            {
                outputList[i] = developerEquityDistributions[i] + outputList[i - 1];
            }

            return outputList;
        }
        private static double CalcMarketingRealtorAndClosingFee(double marketingRealtorFees, double closingCosts)
        {
            return marketingRealtorFees + closingCosts;
        }
        private static double CalcCashOnCash2(
        double totalFinancedProjectCost, double totalSalePrice
        )
        {
            return totalSalePrice - totalFinancedProjectCost;
        }
        private static double CalcFinancedAmount(
        double projectCost, double marketingRealtorAndClosingFees
        )
        {
            return projectCost - marketingRealtorAndClosingFees;
        }
        private static double CalcConstructionLoan(
        double propertyAcquisition, double constructionCosts,
        double constructionContingency, double planningDesignApprovalFees, double legalAccounting,
        double LTC
        )
        {
            return (propertyAcquisition + constructionCosts + constructionContingency +
             planningDesignApprovalFees + legalAccounting) * LTC;
        }
        private static double CalcDeveloperEquity(
        double financedAmount, double constructionLoan
        )
        {
            return financedAmount - constructionLoan;
        }
        private static double CalcPerUnitSalePrice(
        double totalSalePrice, double units
        )
        {
            return totalSalePrice / units;
        }
        private static double[] CalcConstructionDraws(double[] projectCostsTotal, double[] developerEquityDistributions)
        {
            double[] outputList = new double[projectCostsTotal.Length];

            for (int i = 0; i < projectCostsTotal.Length; i++)
            {
                // Whatever part of a month's cost equity does not cover is drawn from the
                // construction loan. Distributions never exceed the month's cost, so draws are
                // never negative.
                outputList[i] = projectCostsTotal[i] - developerEquityDistributions[i];
            }

            return outputList;
        }
        private static double CalcAccruedInterest(double[] interestOnConstructionLoan)
        {
            return interestOnConstructionLoan.Sum();
        }
        private static double CalcTotalFinancedProjectCost(double projectCost, double accruedInterest)
        {
            return projectCost + accruedInterest;
        }
        private static double CalcEquityROI(double cashOnCash, double developerEquity)
        {
            return cashOnCash / developerEquity;
        }
        private static double[] CalcConstructionLoanBalance(double[] constructionDraws, out double[] interestOnConstructionLoan, double constructionLoanInterestRate, double[] harvestingTotal)
        {
            double[] outputList = new double[constructionDraws.Length];
            interestOnConstructionLoan = new double[constructionDraws.Length];

            outputList[0] = 0;

            for (int i = 1; i < outputList.Length; i++)
            {
                // Interest for month i is charged on the previous closing balance plus this
                // month's draw, at the annual rate divided by 12. Month 0 never accrues interest
                // and always starts the balance at 0, so a draw at month 0 never reaches the
                // balance.
                interestOnConstructionLoan[i] = (constructionDraws[i] + outputList[i - 1]) * (constructionLoanInterestRate / 12);

                outputList[i] += outputList[i - 1];
                outputList[i] += constructionDraws[i];
                outputList[i] += interestOnConstructionLoan[i];
                outputList[i] -= harvestingTotal[i];

                // Sale proceeds beyond what is owed are not carried forward. The balance is
                // floored at zero and any surplus in that month is dropped.
                if (outputList[i] < 0) outputList[i] = 0;

            }

            return outputList;
        }

        /// <summary>
        /// Like CalculateProForma2 but starts from a given construction cost and total sale price.
        /// It returns 21 scalars in a fixed order that callers read by position. The trailing
        /// remarks beside the assignments note which values the other pro forma methods also
        /// return.
        /// </summary>
        internal static double[] CalculateProForma3
            (
                double constructionCosts,
                double propertyAcquisition,
                double constructionContingencyPercent,
                double planningDesignApprovalFeesPercent,
                double legalAccountingPercent,
                double marketingRealtorFeesPercent,
                double closingCostsPercent,
                double totalSalePrice,
                double loanPeriod,
                double salePeriod,
                double LTC,
                double constructionLoanInterestRate,
                double investorLenderRequiredEquityPercent,
                double investorPreferredReturnPercent,
                double developerLenderRequiredEquityPercent,
                double units,
                double constructionLoanPayOff,
                double currentTaxLiability
            )
        {
            double[] outputList = new double[21];

            double constructionContingency = CalcConstructionContingency(constructionCosts, constructionContingencyPercent);
            double planningDesignApprovalFees = CalcPlanningDesignApprovalFees(constructionCosts, planningDesignApprovalFeesPercent);
            double legalAccounting = CalcLegalAccounting(constructionCosts, legalAccountingPercent);
            double marketingRealtorFees = CalcMarketingRealtorFees(totalSalePrice, marketingRealtorFeesPercent);
            double closingCosts = CalcClosingCosts(totalSalePrice, closingCostsPercent);
            double projectCost = CalcProjectCost(constructionCosts, constructionContingency, planningDesignApprovalFees, legalAccounting, marketingRealtorFees, closingCosts, propertyAcquisition);

            double marketingRealtorAndClosingCosts = CalcMarketingRealtorAndClosingFee(marketingRealtorFees, closingCosts);
            double financedAmount = CalcFinancedAmount(projectCost, marketingRealtorAndClosingCosts);
            double constructionLoan = CalcConstructionLoan(propertyAcquisition, constructionCosts, constructionContingency, planningDesignApprovalFees, legalAccounting, LTC);
            double developerEquity = CalcDeveloperEquity(financedAmount, constructionLoan);

            // The per-unit price is derived back from the total. For example, 5,000,000 over 10
            // units is 500,000. Zero units gives an infinite or NaN price by double arithmetic.
            double unitSalePrice = CalcPerUnitSalePrice(totalSalePrice, units);
            double[] harvestingTotal = CalcHarvestingTotal(loanPeriod, salePeriod, units, unitSalePrice, marketingRealtorFees, closingCosts);

            // Accrued interest is worked out with the developer equity taken from the financed
            // amount minus the loan. It has to run before developerEquity is reassigned below, or
            // the draw schedule would change.
            double accruedInterest = CalcAccruedInterest3(loanPeriod, propertyAcquisition, legalAccounting, salePeriod, constructionCosts, planningDesignApprovalFees,
                    constructionContingency, constructionLoanInterestRate, developerEquity, harvestingTotal);

            double totalFinancedProjectCost = CalcTotalFinancedProjectCost(projectCost, accruedInterest);


            double[] projectCostsLandAcquisition = CalcProjectCostsLandAcquisition(loanPeriod, propertyAcquisition);
            double[] projectCostsLegalAndAccounting = CalcProjectCostsLegalAndAccounting(loanPeriod, legalAccounting);
            double[] projectCostsPlanningDesignApprovals = CalcProjectCostsPlanningDesignApprovals(loanPeriod, salePeriod, planningDesignApprovalFees);
            double[] projectCostsConstructionCost = CalcProjectCostsConstructionCost(loanPeriod, salePeriod, constructionCosts);
            double[] projectCostsConstructionContingency = CalcProjectCostsConstructionContingency(loanPeriod, salePeriod, constructionContingency);
            double[] projectCostsTotal = CalcProjectCostsTotal(projectCostsLandAcquisition, projectCostsLegalAndAccounting, projectCostsPlanningDesignApprovals, projectCostsConstructionCost, projectCostsConstructionContingency);

            double[] developerEquityDistributions = CalcDeveloperEquityDistributions(projectCostsTotal, developerEquity);
            double[] constructionDraws = CalcConstructionDraws(projectCostsTotal, developerEquityDistributions);
            double[] interestOnConstructionLoan;
            double[] constructionLoanBalance = CalcConstructionLoanBalance(constructionDraws, out interestOnConstructionLoan, constructionLoanInterestRate, harvestingTotal);
            // Payoff per month is the portion of that month's sale proceeds that goes to the loan.
            double[] constructionLoanPayOffList = CalcConstructionLoanPayOff(constructionDraws, interestOnConstructionLoan, constructionLoanBalance, harvestingTotal);

            // This reads the payoff of the third-from-last month of the schedule, not a total
            // across all months.
            double unitSales = constructionLoanPayOffList[constructionLoanPayOffList.Length - 3];

            // From here on, developerEquity is the lender-required share of the financed amount.
            // The profit, tax and ROI figures below use this value, not the one that drove the
            // draw schedule.
            developerEquity = CalcDeveloperEquity3(financedAmount, developerLenderRequiredEquityPercent);
            double mezzanineDebt = CalcMezzanineDebt(financedAmount, investorLenderRequiredEquityPercent);
            double developerProfit = CalcDeveloperProfit(unitSales, constructionLoanPayOff, mezzanineDebt, investorPreferredReturnPercent, developerEquity);
            // Cash on cash in this model is the developer profit, passed through unchanged.
            double cashOnCash = CalcCashOnCash3(developerProfit);
            double mezzanineProfit = CalcMezzanineProfit(mezzanineDebt, investorPreferredReturnPercent, developerProfit);
            double taxLiability = CalcTaxLiability(cashOnCash, planningDesignApprovalFees, developerEquity);
            double tax = CalcTax(taxLiability, currentTaxLiability);
            double netCashOnCash = CalcNetCashOnCash(taxLiability, tax);
            double afterTaxROI = CalcAfterTaxROI(netCashOnCash, developerEquity);
            // ROI here divides the developer profit by the reassigned developer equity.
            double roi = CalcEquityROI(cashOnCash, developerEquity);


            outputList[0] = constructionContingency;//in list 1 too
            outputList[1] = planningDesignApprovalFees;//in list 1 too
            outputList[2] = legalAccounting;//in list 1 too
            outputList[3] = marketingRealtorFees;//in list 1 too
            outputList[4] = closingCosts;//in list 1 too
            outputList[5] = projectCost;//in list 1 too
            outputList[6] = cashOnCash;//in list 1 too
            outputList[7] = marketingRealtorAndClosingCosts;//in list 2 too
            outputList[8] = financedAmount;//in list 2 too
            outputList[9] = constructionLoan;//list 2 too
            outputList[10] = developerEquity;//in list 2 too
            outputList[11] = accruedInterest;//in list 2 too
            outputList[12] = totalFinancedProjectCost;//in list 2 too
            outputList[13] = roi;//in list 2 too
            outputList[14] = mezzanineDebt;
            outputList[15] = mezzanineProfit;
            outputList[16] = developerProfit;
            outputList[17] = taxLiability;
            outputList[18] = tax;
            outputList[19] = netCashOnCash;
            outputList[20] = afterTaxROI;

            return outputList;
        }
        private static double[] CalcConstructionLoanPayOff(double[] constructionDraws, double[] interestOnConstructionLoan, double[] constructionLoanBalance, double[] harvestingTotal)
        {
            double[] outputList = new double[constructionDraws.Length];

            outputList[0] = 0;

            for (int i = 1; i < constructionDraws.Length; i++)
            {

                // This is the amount owed before this month's sale proceeds are applied, using the
                // same terms the balance calculation uses.
                double intermediateValue = constructionLoanBalance[i - 1] + constructionDraws[i] + interestOnConstructionLoan[i];

                if (harvestingTotal[i] > 0)
                {
                    // A month's proceeds pay off at most the amount owed. When the proceeds cover
                    // the whole balance, the payoff is the balance itself. Months without sales
                    // pay nothing.
                    if (intermediateValue > 0 && intermediateValue > harvestingTotal[i])
                    {
                        outputList[i] = harvestingTotal[i];
                    }
                    else
                    {
                        outputList[i] = intermediateValue;
                    }
                }
                else
                {
                    outputList[i] = 0;
                }

            }

            return outputList;
        }
        private static double CalcCashOnCash3(
        double developerProfit
        )
        {
            return developerProfit;
        }
        private static double CalcAccruedInterest3(double loanPeriod, double propertyAcquisition, double legalAccounting, double salePeriod, double constructionCosts, double planningDesignApprovalFees,
                double constructionContingency, double constructionLoanInterestRate, double developerEquity, double[] harvestingTotal)
        {
            double[] projectCostsLandAcquisition = CalcProjectCostsLandAcquisition(loanPeriod, propertyAcquisition);
            double[] projectCostsLegalAndAccounting = CalcProjectCostsLegalAndAccounting(loanPeriod, legalAccounting);
            double[] projectCostsPlanningDesignApprovals = CalcProjectCostsPlanningDesignApprovals(loanPeriod, salePeriod, planningDesignApprovalFees);
            double[] projectCostsConstructionCost = CalcProjectCostsConstructionCost(loanPeriod, salePeriod, constructionCosts);
            double[] projectCostsConstructionContingency = CalcProjectCostsConstructionContingency(loanPeriod, salePeriod, constructionContingency);
            double[] projectCostsTotal = CalcProjectCostsTotal(projectCostsLandAcquisition, projectCostsLegalAndAccounting, projectCostsPlanningDesignApprovals, projectCostsConstructionCost, projectCostsConstructionContingency);

            double[] developerEquityDistributions = CalcDeveloperEquityDistributions(projectCostsTotal, developerEquity);
            double[] constructionDraws = CalcConstructionDraws(projectCostsTotal, developerEquityDistributions);
            double[] interestOnConstructionLoan;
            double[] constructionLoanBalance = CalcConstructionLoanBalance(constructionDraws, out interestOnConstructionLoan, constructionLoanInterestRate, harvestingTotal);

            double accruedInterest = CalcAccruedInterest(interestOnConstructionLoan);

            return accruedInterest;
        }
        private static double CalcMezzanineDebt(
        double financedAmount, double investorLenderRequiredEquityPercent
        )
        {
            // The mezzanine amount is a fixed share of the financed amount. It uses the investor's
            // required-equity percent as the fraction.
            return financedAmount * investorLenderRequiredEquityPercent;
        }
        private static double CalcMezzanineProfit(
        double mezzanineDebt, double investorPreferredReturnPercent, double developerProfit
        )
        {
            // The mezzanine return is the preferred return on the mezzanine principal plus the
            // same half-share that the developer receives.
            return (mezzanineDebt * investorPreferredReturnPercent) + developerProfit;
        }
        /// <summary>
        /// Equity is sized as a fixed share of the financed amount. For example, 0.2 of 4,000,000
        /// is 800,000.
        /// </summary>
        private static double CalcDeveloperEquity3(
        double financedAmount, double developerLenderRequiredEquityPercent
        )
        {
            return financedAmount * developerLenderRequiredEquityPercent;
        }
        private static double CalcDeveloperProfit(
        double unitSales, double constructionLoanPayOff, double mezzanineDebt, double investorPreferredReturnPercent, double developerEquity
        )
        {
            // Whatever is left after the loan payoff, the mezzanine principal and its preferred
            // return, and the developer equity is halved. Only one half is counted as developer
            // profit.
            return ((unitSales - constructionLoanPayOff - mezzanineDebt - mezzanineDebt * investorPreferredReturnPercent - developerEquity) / 2);
        }
        private static double CalcTaxLiability(
        double cashOnCash, double planningDesignApprovalFees, double developerEquity
        )
        {
            // Planning, design and approval fees are added back and developer equity is taken off
            // to reach the taxable amount.
            return cashOnCash + planningDesignApprovalFees - developerEquity;
        }
        private static double CalcTax(
        double taxLiability, double currentTaxLiability
        )
        {
            // currentTaxLiability acts as a rate here. For example, a liability of 1,000,000 at
            // 0.25 gives a tax of 250,000.
            return taxLiability * currentTaxLiability;
        }
        private static double CalcNetCashOnCash(
        double taxLiability, double tax
        )
        {
            return taxLiability - tax;
        }
        private static double CalcAfterTaxROI(
        double netCashOnCash, double developerEquity
        )
        {
            // This returns an infinite or NaN value by double arithmetic when developer equity is
            // 0.
            return netCashOnCash / developerEquity;
        }

        /// <summary>
        /// Builds one row per holding year and returns three IRRs through the out parameters. Each
        /// cash-flow array has years + 1 entries, with index 0 holding the initial flow. At least
        /// one year is needed, because the final-year adjustments read the last row.
        /// </summary>
        internal static List<double[]> CalculateProForma4
            (
                double developmentCost,
                double developerEquity,
                double propertyValue,
                double closingCostsInput,
                double landAppraisal,
                double interestRate,
                double debtService,
                double propertyAppreciation,
                double rentStepUp,
                double vacancyRate,
                double grossRent,
                double expensesPercent,
                int years,
                string taxRate,
                out double IRR,
                out double beforeTaxIRR,
                out double afterTaxIRR
            )
        {
            List<double[]> outputList = new List<double[]>();
            double accumulatedSalePrice = 0;
            int monthNumber = 0;
            // This holds the starting development cost and is never updated in the loop. Every
            // year's interest is worked out on the same original 30-year loan, and the IRR uses it
            // as the initial outlay.
            double originalDevelopmentCost = developmentCost;
            double totalInterestPaidSoFar = 0;
            // Gross rent is stepped down once here because CalcGrossRent steps it up before every
            // year. This makes the first year's rent equal the input. For example, an input of
            // 100,000 with a 0.03 step-up stores 97,087.38, which comes back as 100,000 in year
            // one.
            grossRent /= (1 + rentStepUp);
            double yearlyDepreciation = 0;

            // Index 0 holds the initial flow and is filled after the loop. Indexes 1 to years hold
            // the yearly flows.
            double[] arrayForIRR = new double[years + 1];
            double[] beforeTaxCashflow = new double[years + 1];
            double[] afterTaxCashflow = new double[years + 1];

            for (int year = 0; year < years; year++)
            {
                // The month count is cumulative (12, 24, 36 and so on) because the mortgage helper
                // returns interest from month 1 to this month. Subtracting the interest already
                // summed leaves only this year's interest.
                monthNumber += 12;

                double[] yearRow = CalculateProForma4(originalDevelopmentCost, developmentCost, totalInterestPaidSoFar, propertyValue, closingCostsInput,
                    landAppraisal, interestRate, debtService, propertyAppreciation, rentStepUp, vacancyRate, grossRent, expensesPercent, accumulatedSalePrice, monthNumber, yearlyDepreciation);
                outputList.Add(yearRow);

                // After the row for year index 4 is built, expenses rise by 0.10 for year index 5
                // onward. The earlier rows keep the input rate.
                if (year == 4)
                {
                    expensesPercent += 0.10;
                }

                totalInterestPaidSoFar += yearRow[2];
                developmentCost = yearRow[3];
                grossRent = yearRow[4];
                propertyValue = yearRow[8];
                // The sale price is set before the final year. Only the last call then sees a
                // non-zero sell price and adds the sale value to that year's cash flow.
                if (year == years - 2)
                {
                    accumulatedSalePrice = propertyValue;
                }
                arrayForIRR[year + 1] = yearRow[9];
                beforeTaxCashflow[year + 1] = yearRow[11];
                // Row index 12 is the year's depreciation. Once it is non-zero it is passed back
                // and replaces the calculated depreciation. Every year after the first then reuses
                // the first year's figure.
                yearlyDepreciation = yearRow[12];
                afterTaxCashflow[year + 1] = yearRow[15];
            }

            // The last row's index 9 holds the final year's cash flow, which includes the sale
            // value.
            double lastCashFlow = outputList[outputList.Count - 1][9];
            // The ending mortgage balance is carried over from the last row's index 3.
            double lastMortgageEndBalance = developmentCost;
            // The last row's index 10 holds the annual debt service (monthly payment times 12).
            double lastDebtService = outputList[outputList.Count - 1][10];

            // For example, a cash flow of 2,500,000 with a remaining balance of 1,600,000 and debt
            // service of 120,000 gives 780,000.
            double finalBeforeTaxCashFlow = lastCashFlow - lastMortgageEndBalance - lastDebtService;

            // The final before-tax figure replaces that year's operating figure, both in the IRR
            // series and in the returned row.
            beforeTaxCashflow[beforeTaxCashflow.Length - 1] = finalBeforeTaxCashFlow;

            outputList[outputList.Count - 1][11] = finalBeforeTaxCashFlow;

            // This is the first year's depreciation times the holding years. Only 25% of it is
            // taken as the capital gain tax.
            double accumulatedDepreciation = yearlyDepreciation * years;
            double capitalGainTax = accumulatedDepreciation * 0.25;
            // Income tax uses the final property value against the starting development cost,
            // reduced by the capital gain tax figure.
            double incomeTax = CalcIncomeTax(outputList[outputList.Count - 1][8], originalDevelopmentCost, capitalGainTax, taxRate);

            //after tax income
            double afterTaxIncome = (finalBeforeTaxCashFlow - capitalGainTax) - incomeTax;
            afterTaxCashflow[afterTaxCashflow.Length - 1] = afterTaxIncome;

            outputList[outputList.Count - 1][15] = afterTaxIncome;

            // The plain IRR series starts with the development cost as a negative outlay. The
            // before-tax and after-tax series start with developerEquity as an outlay too, whether
            // it was entered as a positive amount or as a negative outflow.
            arrayForIRR[0] = -originalDevelopmentCost;
            beforeTaxCashflow[0] = -Math.Abs(developerEquity);
            afterTaxCashflow[0] = -Math.Abs(developerEquity);

            // This is the starting estimate for IRR's iterative search.
            double irrInitialGuess = 0.1;

            try
            {
                // Financial.IRR throws when the flows do not both rise above and fall below zero,
                // or when it cannot converge. -1 is returned in that case and stands for no
                // result, not for a real -100% rate.
                IRR = Financial.IRR(ref arrayForIRR, irrInitialGuess);
            }
            catch (Exception)
            {
                IRR = -1;
            }

            try
            {
                // This is handled in the same way: a failed search gives -1.
                beforeTaxIRR = Financial.IRR(ref beforeTaxCashflow, irrInitialGuess);
            }
            catch (Exception)
            {
                beforeTaxIRR = -1;
            }

            try
            {
                // This is handled in the same way: a failed search gives -1.
                afterTaxIRR = Financial.IRR(ref afterTaxCashflow, irrInitialGuess);
            }
            catch (Exception)
            {
                afterTaxIRR = -1;
            }


            return outputList;
        }
        /// <summary>
        /// Works out one holding year and returns 16 values in a fixed order. Index 2 (interest), 3
        /// (end balance), 4 (rent), 8 (value), 9 (cash flow), 10 (debt service), 11 (before-tax),
        /// 12 (depreciation) and 15 (after-tax) are read back by position by the caller. Reordering
        /// them would break the yearly loop.
        /// </summary>
        private static double[] CalculateProForma4(double developmentCostOriginal, double developmentCost, double totalInterestPaidSoFar, double propertyValue, double closingFees, double landAppraisal, double interestRate, double debtService, double propertyAppreciation, double rentStepUp, double vacancyRate, double grossRent, double expensesPercent, double sellPrice, int monthNumber, double yearlyDepreciation)
        {
            double[] outputList = new double[16];

            double tempDebtService = CalcDebtService(debtService);
            double tempMortgageBeginningBalance = CalcMortgageBeginningBalance(developmentCost);
            double tempAccruedInterest = CalcAccruedInterest(developmentCostOriginal, interestRate, totalInterestPaidSoFar, monthNumber);
            double tempAmortizationOfPrincipal = CalcAmortizationOfPrincipal(tempDebtService, tempAccruedInterest);
            double tempMortgageEndBalance = CalcMortgageEndBalance(tempMortgageBeginningBalance, tempAmortizationOfPrincipal);
            double tempGrossRent = CalcGrossRent(grossRent, rentStepUp);
            double tempExpenses = CalcExpenses(tempGrossRent, expensesPercent);
            double tempVacancy = CalcVacancy(tempGrossRent, vacancyRate);
            double tempNOI = CalcNOI(tempGrossRent, tempExpenses, tempVacancy);
            double tempPropertyValue = CalcPropertyValue(propertyValue, propertyAppreciation);
            double tempCashFlow = CalcCashFlow(tempNOI, sellPrice, tempPropertyValue, closingFees);
            double tempBeforeTaxCashFlow = CalcBeforeTaxCashFlow(tempNOI, tempDebtService);
            double tempDepreciation = CalcDepreciation(propertyValue, landAppraisal);
            // When the caller passes a non-zero yearly figure it overrides the calculated
            // depreciation. Only the first year, where 0 is passed, uses the property value and
            // land appraisal.
            if (yearlyDepreciation != 0) { tempDepreciation = yearlyDepreciation; }
            double tempTaxableIncome = CalcTaxableIncome(tempBeforeTaxCashFlow, tempDepreciation);
            // Income tax per year is always 0 in the rows. Tax is applied only to the final year
            // by the caller.
            double tempIncomeTax = 0;
            double tempAfterTaxCashFlow = CalcAfterTaxCashFlow(tempDepreciation, tempTaxableIncome);

            outputList[0] = tempMortgageBeginningBalance;
            outputList[1] = tempAmortizationOfPrincipal;
            outputList[2] = tempAccruedInterest;
            outputList[3] = tempMortgageEndBalance;
            outputList[4] = tempGrossRent;
            outputList[5] = tempExpenses;
            outputList[6] = tempVacancy;
            outputList[7] = tempNOI;
            outputList[8] = tempPropertyValue;
            outputList[9] = tempCashFlow;
            outputList[10] = tempDebtService;
            outputList[11] = tempBeforeTaxCashFlow;
            outputList[12] = tempDepreciation;
            outputList[13] = tempTaxableIncome;
            outputList[14] = tempIncomeTax;
            outputList[15] = tempAfterTaxCashFlow;

            return outputList;
        }
        private static double CalcMortgageBeginningBalance(double developmentCost)
        {
            return developmentCost;
        }
        private static double CalcAmortizationOfPrincipal(double debtService, double accruedInterest)
        {
            return debtService - accruedInterest;
        }
        private static double CalcAccruedInterest
        (
            double mortgageBeginningBalance, double interestRate, double totalInterestPaidSoFar, int monthNumber = 12
        )
        {
            int mortgageTermYears = 30; // Mortgage term in years
            int mortgageTermMonths = mortgageTermYears * 12; // Convert years to months
            double monthlyRate = interestRate / 12;

            // Calculate monthly payment
            double monthlyPayment = mortgageBeginningBalance * monthlyRate / (1 - Math.Pow(1 + monthlyRate, -mortgageTermMonths));

            // Calculate remaining balance after specified month
            double remainingBalance = mortgageBeginningBalance * Math.Pow(1 + monthlyRate, monthNumber) - monthlyPayment / monthlyRate * (Math.Pow(1 + monthlyRate, monthNumber) - 1);

            // Calculate accrued interest during the specified month
            double accruedInterest = (monthNumber * monthlyPayment) - (mortgageBeginningBalance - remainingBalance);

            // Subtracting the interest already booked leaves only the interest for the latest 12
            // months.
            return accruedInterest - totalInterestPaidSoFar;
        }
        private static double CalcMortgageEndBalance(double mortgageBeginningBalance, double amortizationOfPrincipal)
        {

            return mortgageBeginningBalance - amortizationOfPrincipal;
        }
        private static double CalcGrossRent(double grossRent, double rentStepUp)
        {
            return grossRent * (1 + rentStepUp);
        }
        private static double CalcExpenses(double grossRent, double expensesPercent)
        {
            return grossRent * expensesPercent;
        }
        private static double CalcVacancy(double grossRent, double vacancyRate)
        {
            return grossRent * vacancyRate;
        }
        private static double CalcNOI(double grossRent, double expenses, double vacancy)
        {
            return grossRent - expenses - vacancy;
        }
        private static double CalcPropertyValue(double propertyValue, double propertyAppreciation)
        {
            return propertyValue * (1 + propertyAppreciation);
        }
        private static double CalcCashFlow(double NOI, double sellPrice, double propertyValue, double closingFees)
        {
            // A zero sell price marks a non-sale year, so only the operating income counts. The
            // sale value and closing fees are added only in the year the caller marks with a
            // non-zero price.
            if (sellPrice == 0) return NOI;
            // Closing fees are always subtracted as a positive amount, whatever sign they are
            // entered with.
            if (closingFees < 0) { closingFees *= -1; }
            return NOI + propertyValue - closingFees;
        }
        private static double CalcDebtService(double debtService)
        {
            // The input is a monthly amount, and it is turned into a yearly figure to match the
            // yearly rows.
            return debtService * 12;
        }
        private static double CalcBeforeTaxCashFlow(double NOI, double debtService)
        {
            return NOI - debtService;
        }
        private static double CalcDepreciation(double propertyValue, double landAppraisal)
        {
            // Straight-line depreciation over 27.5 years on the building value only, meaning
            // property value minus land. For example, (2,750,000 - 550,000) / 27.5 = 80,000 a
            // year.
            double depreciationDurationInYears = 27.5;
            return (propertyValue - landAppraisal) / depreciationDurationInYears;
        }
        private static double CalcTaxableIncome(double beforeTaxCashFlow, double depreciation)
        {
            return beforeTaxCashFlow - depreciation;
        }
        private static double CalcIncomeTax(double salePrice, double originalPurchasePrice, double accumulatedDepreciation, string taxRate)
        {

            // The text is parsed with a point for the decimal, whatever the culture. If it cannot be
            // parsed (empty, or not a number), a rate of 0.187 is used.
            if (!double.TryParse(taxRate, NumberStyles.Float, CultureInfo.InvariantCulture, out var doubleTaxRate))
            {
                doubleTaxRate = 0.187;
            }

            // Tax is charged on the sale price minus the original cost less the accumulated
            // amount. For example, (3,000,000 - (2,000,000 - 50,000)) × 0.187 = 196,350.
            double result = (salePrice - (originalPurchasePrice - accumulatedDepreciation)) * doubleTaxRate;
            return result;
        }
        private static double CalcAfterTaxCashFlow(double depreciation, double taxableIncome)
        {
            // Depreciation is added back to taxable income. With tax per year at 0, this gives
            // back the before-tax cash flow.
            return depreciation + taxableIncome;
        }





        /// <summary>
        /// Display strings for component parameters: full names, short nicknames and descriptions,
        /// grouped by the same sections as the calculations.
        /// </summary>
        public class Text
        {
            public class Name
            {
                // Text names used in the component
                // They are named here for ease of use and readability

                //Development Cost
                public const string Units = "Units";
                public const string SquareFootPerUnit = "Square Foot Per Unit";
                public const string ConstructionCost = "Construction Cost (PSF)";
                public const string SalePrice = "Sale Price (PSF)";
                public const string PropertyAcquisition = "Property Acquisition";
                public const string ConstructionContingencyPercent = "Construction Contingency Percent";
                public const string PlanningDesignApprovalFeesPercent = "Planning Design & Approval Fees Percent";
                public const string LegalAccountingPercent = "Legal & Accounting Percent";
                public const string MarketingRealtorFeesPercent = "Marketing & Realtor Fees Percent";
                public const string ClosingCostsPercent = "Closing Costs Percent";
                public const string ConstructionCosts = "Construction Costs";
                public const string ConstructionContingency = "Construction Contingency";
                public const string PlanningDesignApprovalFees = "Planning Design & Approval Fees";
                public const string LegalAccounting = "Legal & Accounting Fees";
                public const string MarketingRealtorFees = "Marketing & Realtor Fees";
                public const string ClosingCosts = "Closing Costs";
                public const string ProjectCost = "Project Cost";
                public const string TotalSquareFeet = "Total Square Feet";
                public const string UnitSalePrice = "Unit Sale Price";
                public const string TotalSalePrice = "Total Sale Price";
                public const string CashOnCash = "Cash On Cash";
                public const string ROI = "ROI";
                public const string ProfitMultiple = "Profit Multiple";

                //Construction Loan And Pro Forma
                public const string LoanPeriod = "Loan Period";
                public const string SalePeriod = "Sale Period";
                public const string LTC = "LTC";
                public const string ConstructionLoanInterestRate = "Construction Loan Interest Rate";
                public const string ConstructionDraws = "Construction Draws";
                public const string MarketingRealtorAndClosingFees = "Marketing Realtor & Closing Fees";
                public const string FinancedAmount = "Financed Amount";
                public const string ConstructionLoan = "Construction Loan";
                public const string DeveloperEquity = "Developer Equity";
                public const string AccruedInterest = "Accrued Interest";
                public const string TotalFinancedProjectCost = "Total Financed Project Cost";
                public const string EquityROI = "Equity ROI";
                public const string InterestOnConstructionLoan = "Interest on Construction Loan";
                public const string ConstructionLoanBalance = "Construction Loan Balance";

                //Pro Forma
                public const string InvestorLenderRequiredEquityPercent = "Investor Lender Required Equity Percent";
                public const string InvestorPreferredReturnPercent = "Investor Preferred Return Percent";
                public const string DeveloperLenderRequiredEquityPercent = "Developer Lender Required Equity Percent";
                public const string UnitSales = "Unit Sales";
                public const string ConstructionLoanPayOff = "Construction Loan Pay Off";
                public const string CurrentTaxLiability = "Current Tax Liability";
                public const string MezzanineDebt = "Mezzanine Debt";
                public const string MezzanineProfit = "Mezzanine Profit";
                public const string DeveloperProfit = "Developer Profit";
                public const string TaxLiability = "Tax Liability";
                public const string Tax = "Tax";
                public const string NetCashOnCash = "Net Cash On Cash";
                public const string AfterTaxROI = "After Tax ROI";

                //Cash Flow
                public const string DevelopmentCost = "Development Cost";
                public const string PropertyValue = "Property Value";
                public const string PropertyValuePercent = "Property Value";
                public const string LandAppraisal = "Land Appraisal";
                public const string InterestRate = "Interest Rate";
                public const string DebtService = "Debt Service";
                public const string PropertyAppreciation = "Property Appreciation";
                public const string RentStepUp = "Rent Step Up";
                public const string VacancyRate = "Vacancy Rate";
                public const string GrossRent = "Gross Rent";
                public const string ExpensesPercent = "Expenses Percent";
                public const string Years = "Years";
                public const string IRR = "IRR";
                public const string BeforeTaxIRR = "Before Tax IRR";
                public const string AfterTaxIRR = "After Tax IRR";
                public const string Expenses = "Expenses";
                public const string Revenue = "Revenue";
                public const string Finance = "Finance";
                public const string Taxes = "Taxes";
            }
            /// <summary>
            /// Some nicknames repeat within this class, for example "CC", "SP", "US", "DP", "TL"
            /// and "LA".
            /// </summary>
            public class Nickname
            {
                // Nickname names used in the nicknames of the parameters
                // They are named here for ease of use and readability

                //Development Cost
                public const string Units = "UN";
                public const string SquareFootPerUnit = "US";
                public const string ConstructionCost = "CC";
                public const string SalePrice = "SP";
                public const string PropertyAcquisition = "PA";
                public const string ConstructionContingencyPercent = "C%";
                public const string PlanningDesignApprovalFeesPercent = "D%";
                public const string LegalAccountingPercent = "L%";
                public const string MarketingRealtorFeesPercent = "M%";
                public const string ClosingCostsPercent = "E%";
                public const string ConstructionCosts = "CC";
                public const string ConstructionContingency = "CO";
                public const string PlanningDesignApprovalFees = "DF";
                public const string LegalAccounting = "LA";
                public const string MarketingRealtorFees = "MR";
                public const string ClosingCosts = "CL";
                public const string ProjectCost = "P$";
                public const string TotalSquareFeet = "T$";
                public const string UnitSalePrice = "U$";
                public const string TotalSalePrice = "S$";
                public const string CashOnCash = "C$";
                public const string ROI = "R$";
                public const string ProfitMultiple = "PM";

                //Construction Loan And Pro Forma
                public const string LoanPeriod = "LP";
                public const string SalePeriod = "SP";
                public const string LTC = "LT";
                public const string ConstructionLoanInterestRate = "CI";
                public const string ConstructionDraws = "CD";
                public const string MarketingRealtorAndClosingFees = "MC";
                public const string FinancedAmount = "FA";
                public const string ConstructionLoan = "LO";
                public const string DeveloperEquity = "DE";
                public const string AccruedInterest = "AI";
                public const string TotalFinancedProjectCost = "TC";
                public const string EquityROI = "ER";
                public const string InterestOnConstructionLoan = "IL";
                public const string ConstructionLoanBalance = "CB";

                //Pro Forma
                public const string InvestorLenderRequiredEquityPercent = "IP";
                public const string InvestorPreferredReturnPercent = "PR";
                public const string DeveloperLenderRequiredEquityPercent = "DP";
                public const string UnitSales = "US";
                public const string ConstructionLoanPayOff = "PO";
                public const string CurrentTaxLiability = "TL";
                public const string MezzanineDebt = "MD";
                public const string MezzanineProfit = "MP";
                public const string DeveloperProfit = "DP";
                public const string TaxLiability = "TL";
                public const string Tax = "TX";
                public const string NetCashOnCash = "NC";
                public const string AfterTaxROI = "AT";

                //Cash Flow
                public const string DevelopmentCost = "DC";
                public const string PropertyValue = "PV";
                public const string PropertyValuePercent = "PVP";
                public const string LandAppraisal = "LA";
                public const string InterestRate = "IR";
                public const string DebtService = "DS";
                public const string PropertyAppreciation = "PA";
                public const string RentStepUp = "RS";
                public const string VacancyRate = "VR";
                public const string GrossRent = "GR";
                public const string ExpensesPercent = "EP";
                public const string Years = "YR";
                public const string IRR = "IRR";
                public const string BeforeTaxIRR = "BTI";
                public const string AfterTaxIRR = "ATI";
                public const string Expenses = "E";
                public const string Revenue = "R";
                public const string Finance = "F";
                public const string Taxes = "T";
            }

            public  class Description
            {
                //*DevelopmentCost* 
                public const string Units = "Number of units in the real estate project. It represents the total count of residential or commercial units available.";
                public const string SquareFootPerUnit = "Average square footage per unit in the real estate project. It represents the size of each residential or commercial unit.";
                public const string ConstructionCost = "The cost of construction per square foot. It represents the expense incurred for constructing each square foot of the real estate project.";
                public const string SalePrice = "The price at which each square foot of the real estate project is sold. It represents the selling price per square foot of the completed project.";
                public const string PropertyAcquisition = "The cost of acquiring the property on which the real estate project is developed. It includes the purchase price and any associated acquisition costs.";
                public const string ConstructionContingencyPercent = "The contingency percentage allocated for potential construction cost overruns. It represents an additional amount set aside as a buffer to cover unforeseen expenses during construction.";
                public const string PlanningDesignApprovalFeesPercent = "The percentage of the total project cost allocated for planning, design, and approval fees. It represents the expenses associated with obtaining necessary permits, architectural and engineering services, and other design-related costs.";
                public const string LegalAccountingPercent = "The percentage of the total project cost allocated for legal and accounting services. It represents the expenses related to legal consultations, contract drafting, and accounting services during the project.";
                public const string MarketingRealtorFeesPercent = "The percentage of the total project cost allocated for marketing and realtor fees. It represents the expenses associated with advertising, marketing the project, and paying realtor commissions upon sale.";
                public const string ClosingCostsPercent = "The percentage of the total project cost allocated for closing costs. It represents the expenses incurred during the transfer of property ownership, such as title insurance, attorney fees, and recording fees.";
                public const string ConstructionCosts = "The total cost of construction for the real estate project. It includes the expenses for materials, labor, subcontractors, and other construction-related costs.";
                public const string ConstructionContingency = "The amount set aside as a contingency to cover potential construction cost overruns. It serves as a buffer for unforeseen expenses during the construction phase.";
                public const string PlanningDesignApprovalFees = "The total amount allocated for planning, design, and approval fees. It includes expenses for architectural and engineering services, permit fees, and other costs associated with the design phase.";
                public const string LegalAccounting = "The total amount allocated for legal and accounting services. It includes expenses for legal consultations, contract drafting, accounting services, and other related costs.";
                public const string MarketingRealtorFees = "The total amount allocated for marketing and realtor fees. It includes expenses for advertising, marketing the project, and paying realtor commissions upon sale.";
                public const string ClosingCosts = "The total amount allocated for closing costs. It includes expenses incurred during the transfer of property ownership, such as title insurance, attorney fees, and recording fees.";
                public const string ProjectCost = "The total cost of the real estate development project. It represents the sum of all expenses, including construction costs, contingency, fees, and acquisition costs.";
                public const string TotalSquareFeet = "The total square footage of the real estate project. It represents the overall size of the completed development, considering all residential or commercial units.";
                public const string UnitSalePrice = "The sale price per unit in the real estate project. It represents the price at which each residential or commercial unit is sold.";
                public const string TotalSalePrice = "The total sale price of the real estate project. It represents the overall revenue generated from selling all residential or commercial units.";
                public const string CashOnCash = "The cash-on-cash return on investment for the real estate project. It measures the annual cash flow generated from the project relative to the initial cash investment.";
                public const string ROI = "The return on investment for the real estate project. It measures the profitability of the investment, taking into account the initial cash investment and the total return generated.";
                public const string ProfitMultiple = "The profit multiple for the real estate project. It represents the ratio of the total return generated from the investment to the initial cash investment.";

                //*ConstructionLoanAndProForma*
                public const string LoanPeriod = "The duration of the loan taken for the real estate project. It represents the number of months or years over which the loan is repaid.";
                public const string SalePeriod = "The intended period over which the real estate project will be sold. It represents the estimated timeframe for completing the sales of all units.";
                public const string LTC = "The loan-to-cost ratio for the real estate project. It represents the percentage of the total project cost that is financed through a loan.";
                public const string ConstructionLoanInterestRate = "The interest rate charged on the construction loan. It represents the cost of borrowing money for financing the construction phase.";
                public const string ConstructionDraws = "The scheduled disbursements of funds from the construction loan. It represents the periodic payments made to cover the construction expenses.";
                public const string MarketingRealtorAndClosingFees = "The total amount allocated for marketing, realtor fees, and closing costs. It includes expenses related to advertising, paying realtor commissions, and costs incurred during property transfer.";
                public const string FinancedAmount = "The total amount financed for the real estate project. It represents the sum of the construction loan and any other borrowed funds.";
                public const string ConstructionLoan = "The amount borrowed through a construction loan for financing the construction phase of the real estate project.";
                public const string DeveloperEquity = "The equity contribution by the developer for the real estate project. It represents the cash investment made by the developer.";
                 public const string AccruedInterest = "The accumulated interest on the construction loan. It represents the total interest expense incurred during the construction phase.";
                public const string TotalFinancedProjectCost = "The total cost of the real estate project financed through loans. It represents the sum of the financed amount and any accrued interest.";
                public const string EquityROI = "The return on investment (ROI) for the developer's equity. It measures the profitability of the developer's cash investment in the project.";
                public const string InterestOnConstructionLoan = "The total interest paid on the construction loan. It represents the interest expense incurred during the loan period.";
                public const string ConstructionLoanBalance = "The remaining balance on the construction loan. It represents the outstanding amount that needs to be repaid.";

                //*ProForma*
                public const string InvestorLenderRequiredEquityPercent = "The percentage of equity required by the lender from the investor. It represents the minimum cash investment that the lender expects from the investor.";
                public const string InvestorPreferredReturnPercent = "The preferred return percentage for the investor. It represents the annual rate of return that the investor expects to receive on their investment.";
                public const string DeveloperLenderRequiredEquityPercent = "The percentage of equity required by the lender from the developer. It represents the minimum cash investment that the lender expects from the developer.";
                public const string UnitSales = "The number of unit sales in the real estate project. It represents the count of residential or commercial units sold during the project's sales period.";
                public const string ConstructionLoanPayOff = "The final payment to pay off the construction loan. It represents the remaining balance of the construction loan that needs to be repaid.";
                public const string CurrentTaxLiability = "The current tax liability associated with the real estate project. It includes the tax obligations on the project's income and other relevant taxes.";
                public const string MezzanineDebt = "The mezzanine debt for the real estate project. It represents a secondary loan that is subordinated to the primary construction loan.";
                public const string MezzanineProfit = "The profit generated from the mezzanine debt. It represents the return on investment associated with the mezzanine loan.";
                public const string DeveloperProfit = "The profit earned by the developer from the real estate project. It represents the return on investment for the developer's equity contribution.";
                public const string TaxLiability = "The tax liability associated with the real estate project. It represents the total amount of taxes owed, including income tax, property tax, and other relevant taxes.";
                public const string Tax = "The tax amount calculated based on a specified tax rate. It represents the portion of income or profit that is payable as tax.";
                public const string NetCashOnCash = "The net cash-on-cash return on investment after accounting for taxes. It measures the after-tax cash flow generated relative to the initial cash investment.";
                public const string AfterTaxROI = "The after-tax return on investment for the real estate project. It measures the profitability of the investment, taking into account the impact of taxes.";

                //*Cashflow*
                public const string DevelopmentCost = "The total cost of development for the real estate project. It represents the sum of all expenses incurred during the development phase, including land acquisition, construction, and other associated costs.";
                public const string PropertyValue = "The estimated value of the property in the real estate project. It represents the expected market value of the completed project.";
                public const string PropertyValuePercent = "The percentage of the property value used in calculations.";
                public const string LandAppraisal = "The appraisal value of the land on which the real estate project is developed. It represents the estimated market value of the land.";
                public const string InterestRate = "The interest rate applied to financing options, such as loans or mortgages. It represents the cost of borrowing money.";
                public const string DebtService = "The periodic payment required to repay the debt, including principal and interest. It represents the amount needed to service the debt.";
                public const string PropertyAppreciation = "The anticipated increase in property value over time. It represents the expected appreciation in the market value of the real estate project.";
                public const string RentStepUp = "The incremental increase in rental income over time. It represents the periodic adjustment in rental rates to keep up with market conditions.";
                public const string VacancyRate = "The percentage of vacant units in the real estate project. It represents the proportion of unoccupied units relative to the total number of units.";
                public const string GrossRent = "The total rental income generated by the real estate project before deducting expenses or vacancies.";
                public const string ExpensesPercent = "The percentage of gross rent allocated for operating expenses. It represents the portion of rental income used to cover expenses like maintenance, management, and utilities.";
                public const string Years = "Years to hold loan.";
                public const string IRR = "Internal rate of return (IRR) is a method of calculating an investment’s rate of return. The term internal refers to the fact that the calculation excludes external factors, such as the risk-free rate, inflation, the cost of capital, or financial risk. The method may be applied either ex-post or ex-ante. Applied ex-ante, the IRR is an estimate of a future annual rate of return. Applied ex-post, it measures the actual achieved investment return of a historical investment. It is also called the discounted cash flow rate of return (DCFROR) or yield rate.";
                public const string BeforeTaxIRR = "The Before Tax Internal Rate of Return (IRR) is a measure of the rate at which the real estate project's net cash flows are discounted to equal zero before considering the impact of taxes. It represents the annualized return on investment without taking into account the effect of tax obligations.";
                public const string AfterTaxIRR = "The After Tax Internal Rate of Return (IRR) is a measure of the rate at which the real estate project's net cash flows are discounted to equal zero after considering the impact of taxes. It represents the annualized return on investment taking into account the effect of tax obligations.";
                public const string Expenses = "The total expenses incurred during the operation of the real estate project. It includes costs such as maintenance, utilities, property management fees, insurance, and other operating expenses.";
                public const string Revenue = "The total revenue generated by the real estate project. It includes income from various sources, such as rental income, parking fees, common area charges, and any other revenue streams associated with the project.";
                public const string Finance = "The financing-related activities and expenses associated with the real estate project. It includes costs such as loan interest, loan origination fees, points, and other financial charges.";
                public const string Taxes = "The tax obligations associated with the real estate project. It includes various taxes such as property tax, income tax, capital gains tax, and any other applicable taxes levied on the project's income, profits, or property value.";
            }
        }
    }
}
