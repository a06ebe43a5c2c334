/*
 * Checks the four Pro Forma stages against hand-worked figures from their default inputs,
 * overriding inputs by nickname where a case needs it. Stage 4 is also checked for
 * culture-independent parsing and for the sign of equity. Every stage is checked for withholding
 * all outputs when a licence threshold is hit without a licence file.
 */
using System.Globalization;
using System.Linq;
using Grasshopper.Kernel;
using Xunit;

namespace WelsaTra.Tests
{
    public class ProFormaTests
    {
        [Fact]
        public void Stage1WorksOutCostsSaleAndReturn()
        {
            // UN sets the number of units; every other input keeps its default.
            var c = Host.Solve("Pro Forma 1", ("UN", 3.0));
            // 3 units x 2,000 sf: 720,000 to build at $120, 1,200,000 to sell at $200.
            Assert.Equal(720000, Host.Number(c, "Construction Costs"), 6);
            Assert.Equal(1200000, Host.Number(c, "Total Sale Price"), 6);
            // 720,000 + 5% + 17.5% + 1.1% of it, 6% + 1% of the sale, and 60,000 acquisition.
            Assert.Equal(1033920, Host.Number(c, "Project Cost"), 6);
            // Sale price less project cost: 1,200,000 - 1,033,920 = 166,080.
            Assert.Equal(166080, Host.Number(c, "Cash On Cash"), 6);
            // ROI divides that by the project cost, about 0.1606.
            Assert.Equal(166080 / 1033920.0, Host.Number(c, "ROI"), 9);
        }

        [Fact]
        public void Stage2SplitsFinancingAndSchedulesDraws()
        {
            var c = Host.Solve("Pro Forma 2");
            // Project cost 709,280 less 56,000 of sale fees; the loan is 70% of it.
            Assert.Equal(653280, Host.Number(c, "Financed Amount"), 6);
            // The loan is 653,280 x 0.7 = 457,296, and equity is the remaining 30%, 195,984.
            Assert.Equal(457296, Host.Number(c, "Construction Loan"), 6);
            Assert.Equal(195984, Host.Number(c, "Developer Equity"), 6);
            // Month 0 costs 120,717.6 and months 1-9 cost 56,433.6 (80,433.6 with the contingency
            // in month 9); equity runs out in month 2, leaving 37,600.8 to draw.
            var draws = Host.Numbers(c, "Construction Draws");
            // Thirteen draws, indexed by month from 0.
            Assert.Equal(13, draws.Length);
            // Draws stay zero while equity still covers the cumulative cost: 120,717.6 + 2 x
            // 56,433.6 = 233,584.8 exceeds 195,984 by 37,600.8.
            Assert.Equal(new[] { 0, 0, 37600.8, 56433.6 }, new[] { draws[0], draws[1], draws[2], draws[3] }, new Tolerance(1e-6));
            Assert.Equal(80433.6, draws[9], 6);
            // In month 2 the loan balance is that first draw, and a twelfth of 6% is charged on
            // it: 188.004.
            Assert.Equal(37600.8 * 0.06 / 12, Host.Numbers(c, "Interest on Construction Loan")[2], 9);
        }

        [Fact]
        public void Stage3SizesEquityMezzanineAndTax()
        {
            var c = Host.Solve("Pro Forma 3");
            // The default stage 3 project cost equals stage 2's 709,280.
            Assert.Equal(709280, Host.Number(c, "Project Cost"), 6);
            // Equity is 10% and mezzanine debt 20% of the financed 653,280.
            Assert.Equal(653280 * 0.1, Host.Number(c, "Developer Equity"), 6);
            Assert.Equal(653280 * 0.2, Host.Number(c, "Mezzanine Debt"), 6);
            // Mezzanine profit is 12% on its debt, 15,678.72, plus the Developer Profit output.
            Assert.Equal(653280 * 0.2 * 0.12 + Host.Number(c, "Developer Profit"), Host.Number(c, "Mezzanine Profit"), 6);
            // By default, tax is 35% of the liability.
            Assert.Equal(Host.Number(c, "Tax Liability") * 0.35, Host.Number(c, "Tax"), 6);
            // The report names the tax by the rate given and prints the tax worked out with it.
            var lower = (ProFormaBase)Host.Solve("Pro Forma 3", ("TL", 0.25));
            // The amount follows $ in the number's default string form, after an empty first
            // field.
            Assert.Contains(",Tax @ 25%,$" + Host.Number(lower, "Tax"), lower.FormatProFormaData(","));
        }

        [Fact]
        public void Stage4BuildsYearlyRowsPerBranch()
        {
            var c = Host.Solve("Pro Forma 4");
            // Year 1: rent 72,000 less 35% expenses and 5% vacancy; value grows 1.5%.
            Assert.Equal(new[] { 72000.0, 25200, 3600, 43200, 812000, 43200 }, Host.Numbers(c, "Revenue", 0), new Tolerance(1e-6));
            // Branch 1 is year 2, with rent up 2%.
            Assert.Equal(72000 * 1.02, Host.Numbers(c, "Revenue", 1)[0], 6);
            Assert.Equal(new[] { 36000.0, 7200 }, Host.Numbers(c, "Finance", 0), new Tolerance(1e-6));
            // 640,000 spread over 27.5 years, about 23,272.73.
            Assert.Equal((800000 - 160000) / 27.5, Host.Numbers(c, "Taxes", 0)[0], 6);
            // The fifth output holds ten paths.
            Assert.Equal(10, c.Params.Output[4].VolatileData.Paths.Count);
        }

        [Fact]
        public void Stage4ReadsTheTaxRateWithAPointAndEquityAsAnOutlay()
        {
            var plain = (ProFormaBase)Host.Solve("Pro Forma 4");
            var culture = CultureInfo.CurrentCulture;
            ProFormaBase german;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                // The same defaults, solved under a comma-decimal culture.
                german = (ProFormaBase)Host.Solve("Pro Forma 4");
            }
            finally { CultureInfo.CurrentCulture = culture; }
            // Non-numeric TX must give the same results as the defaults.
            var notANumber = (ProFormaBase)Host.Solve("Pro Forma 4", ("TX", "n/a"));
            // Equity entered as a positive amount is an outlay, as the default's negative one is.
            var positiveEquity = (ProFormaBase)Host.Solve("Pro Forma 4", ("DE", 65328.0));
            // The baseline IRR must not be -1, so the equal IRRs below cannot be two equal -1
            // values.
            Assert.NotEqual(-1, Host.Number(plain, "Before Tax IRR"));
            foreach (var other in new[] { german, notANumber, positiveEquity })
            {
                // In every variant, capital gains tax is 18.7% of the baseline's last before-tax
                // cash flow.
                Assert.Equal(plain.ProFormaObject.beforeTaxCashFlow.Last() * 0.187, other.ProFormaObject.capitalGainsTax[0], 6);
                Assert.Equal(Host.Number(plain, "Before Tax IRR"), Host.Number(other, "Before Tax IRR"), 9);
                Assert.Equal(Host.Number(plain, "After Tax IRR"), Host.Number(other, "After Tax IRR"), 9);
            }
        }

        [Fact]
        public void LicenceThresholdsWithholdEveryOutput()
        {
            // Each case pushes one stage past a threshold. Stages 1, 3 and 4 report a warning and
            // stage 2 an error.
            var refused = new[]
            {
                (Host.Solve("Pro Forma 1", ("UN", 500.0)), GH_RuntimeMessageLevel.Warning, "Maximum price exceeded"),
                (Host.Solve("Pro Forma 1", ("UN", 500.0), ("CC", 1.0), ("SP", 1.0)), GH_RuntimeMessageLevel.Warning, "Maximum square footage exceeded"),
                (Host.Solve("Pro Forma 2", ("PA", 10000000.0)), GH_RuntimeMessageLevel.Error, "Maximum price exceeded"),
                (Host.Solve("Pro Forma 2", ("UN", 500.0), ("CC", 1.0), ("SP", 1.0)), GH_RuntimeMessageLevel.Error, "Maximum square footage exceeded"),
                (Host.Solve("Pro Forma 3", ("S$", 10000000.0)), GH_RuntimeMessageLevel.Warning, "Maximum price exceeded"),
                // 9,000,000 grows past 10,000,000 by year 10: the outputs already set are cleared.
                (Host.Solve("Pro Forma 4", ("PV", 9000000.0)), GH_RuntimeMessageLevel.Warning, "Maximum price exceeded"),
            };
            foreach (var (component, level, text) in refused)
            {
                // Exactly one message at the expected level, giving the missing-file reason first
                // and then the threshold.
                var message = Assert.Single(component.RuntimeMessages(level));
                Assert.StartsWith("License file not found\r\n" + text, message);
                // No output holds data; the component name identifies the failing case.
                Assert.True(Host.NoOutputs(component), component.Name);
            }
        }
    }
}
