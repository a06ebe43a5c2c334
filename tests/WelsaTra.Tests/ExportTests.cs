/*
 * Checks the two export paths of a solved Pro Forma component. One is an .xlsx workbook, read back
 * with the OpenXML SDK; the other is separator-delimited text, read line by line. Stage 1 is
 * checked for cell text, data types, style indices and number formats, including under a German
 * culture. Stage 4 is checked for its year columns and the chosen separator.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Xunit;

namespace WelsaTra.Tests
{
    public class ExportTests
    {
        /// <summary>
        /// A random name in the temp folder that is not created here, so each export writes a new
        /// file.
        /// </summary>
        static string TempFile(string extension) => Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + extension);

        /// <summary>
        /// Single throws if no cell, or more than one cell, carries the reference, so a missing or
        /// duplicated cell fails the test.
        /// </summary>
        static Cell CellAt(SheetData sheet, string reference) => sheet.Descendants<Cell>().Single(c => c.CellReference == reference);

        [Fact]
        public void Stage1ExportsWorkbookWithNumberStylesAndSeparatedRows()
        {
            var proForma = (ProFormaBase)Host.Solve("Pro Forma 1", ("UN", 3.0));
            string xlsx = TempFile(".xlsx"), csv = TempFile(".csv");
            proForma.ExportProFormaExcel(xlsx);
            proForma.ExportProFormaSeparator(csv, ",");

            using (var document = SpreadsheetDocument.Open(xlsx, false))
            {
                var sheet = document.WorkbookPart.WorksheetParts.Single().Worksheet.GetFirstChild<SheetData>();
                Assert.Equal("Pro Forma Stage 1", CellAt(sheet, "A1").CellValue.Text);
                Assert.Equal(CellValues.String, CellAt(sheet, "A1").DataType.Value);
                Assert.Equal("Units", CellAt(sheet, "B3").CellValue.Text);
                // Units, given as 3.0, must be written as a number cell, not as text.
                Assert.Equal(("3", CellValues.Number), (CellAt(sheet, "C3").CellValue.Text, CellAt(sheet, "C3").DataType.Value));
                // Row 12 is the contingency: $36000 in C with the currency style, 5% in E as 0.05.
                Assert.Equal(("36000", 1u), (CellAt(sheet, "C12").CellValue.Text, CellAt(sheet, "C12").StyleIndex.Value));
                // The percentage is stored as a fraction, 5% as 0.05, and carries style index 2.
                Assert.Equal(("0.05", 2u), (CellAt(sheet, "E12").CellValue.Text, CellAt(sheet, "E12").StyleIndex.Value));
                var formats = document.WorkbookPart.WorkbookStylesPart.Stylesheet.NumberingFormats.Elements<NumberingFormat>();
                // Exactly these two custom formats in this order; a negative currency amount shows
                // in red within brackets.
                Assert.Equal(new[] { "\"$\"#,##0.00;[Red]\"$\"(#,##0.00)", "0.00%" }, formats.Select(f => f.FormatCode.Value));
            }
            // With a comma decimal the cells still hold numbers with a point: 17.5% is 0.175.
            var culture = CultureInfo.CurrentCulture;
            try
            {
                // The culture is switched for this thread only and restored in finally, so other
                // tests keep the original.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                string german = TempFile(".xlsx");
                proForma.ExportProFormaExcel(german);
                using (var document = SpreadsheetDocument.Open(german, false))
                    Assert.Equal("0.175", CellAt(document.WorkbookPart.WorksheetParts.Single().Worksheet.GetFirstChild<SheetData>(), "E13").CellValue.Text);
            }
            finally { CultureInfo.CurrentCulture = culture; }
            var rows = File.ReadAllLines(csv);
            // Index 11 is the twelfth line, the same contingency row as C12 in the workbook. In
            // the CSV, currency and percent are written as text.
            Assert.Equal(",Construction Contengency,$36000,,5%", rows[11]);
            // The seventeenth line holds the project cost and has only three fields.
            Assert.Equal(",Project Cost,$1033920", rows[16]);
        }

        [Fact]
        public void Stage4ExportsYearColumnsWithTheChosenSeparator()
        {
            // YR of 3 gives periods 0 to 3.
            var proForma = (ProFormaBase)Host.Solve("Pro Forma 4", ("YR", 3));
            string tsv = TempFile(".tsv"), csv = TempFile(".csv");
            proForma.ExportProFormaSeparator(tsv, "\t");
            proForma.ExportProFormaSeparator(csv, ",");

            var tabRows = File.ReadAllLines(tsv);
            Assert.Equal("\tPeriod (in years)\t0\t1\t2\t3", tabRows[2]);
            // Period 0 is empty, and rent grows 2% a year: 72000, 72000 x 1.02 = 73440, then
            // 74908.8.
            Assert.Equal("\tGross Rent\t\t$72000\t$73440\t$74908.8", tabRows[11]);
            var commaRows = File.ReadAllLines(csv);
            // The content is the same whatever the separator: each tab row, with its tabs swapped
            // for commas, equals the matching CSV row.
            Assert.Equal(tabRows.Select(r => r.Replace('\t', ',')), commaRows);
            Assert.DoesNotContain(commaRows, r => r.Contains('\t'));
        }
    }
}
