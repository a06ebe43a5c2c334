/*
 * Turns a pro forma into a TSV, CSV or Excel file chosen through a save dialog, and gives
 * Grasshopper components helpers for building its text and reshaping number trees. Subclasses
 * supply the pro forma as lines of separator-joined fields. ExportProForma asks for a path and
 * picks a writer by extension. The text writers save those lines directly. The Excel writer builds
 * a stylesheet, splits each tab-joined line into cells through PopulateProFormaData and AddRow,
 * sizes the columns and saves. The two static style indexes are shared state: SetStyleSheetFormats
 * sets them and AddRow reads them, so the stylesheet must be built before any row is added.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Grasshopper.Kernel;

namespace WelsaTra
{
    /// <summary>
    /// Base for pro forma components: a subclass overrides FormatProFormaData to return one string
    /// per row, and every export format is built from that list.
    /// </summary>
    public abstract class ProFormaBase : GH_Component
    {
        // General class to create proformas
        public ProFormaObject ProFormaObject;
        /// <summary>
        /// Lower-case extensions matched by ExportProForma; the chosen path's extension is lowered
        /// before matching, so ".XLSX" also selects the Excel writer.
        /// </summary>
        const string _tsvExt = ".tsv", _csvExt = ".csv", _xlsxExt = ".xlsx", _xlsExt = ".xls";
        /// <summary>
        /// Style index of the currency cell format, set by SetStyleSheetFormats and read by AddRow;
        /// being static, it is shared by every component and holds the value from the most recent
        /// export.
        /// </summary>
        private static uint currencyFormatIndex;
        /// <summary>
        /// Style index of the percentage cell format, set and shared in the same way as
        /// currencyFormatIndex.
        /// </summary>
        private static uint percentageFormatIndex;

        #region interface details

        /// <summary>
        /// Every subclass lands in the "WelsaTra" category under the "Real Estate" subcategory;
        /// only the name, nickname and description vary.
        /// </summary>
        public ProFormaBase(string name, string nickName, string description)
            : base(name, nickName, description, "WelsaTra", "Real Estate") { }

        /// <summary>
        /// Replaces the default component attributes with Attributes_Export, labelled "Export".
        /// </summary>
        public override void CreateAttributes() { m_attributes = new Attributes_Export(this, "Export"); }

        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {
            base.AppendAdditionalComponentMenuItems(menu);
            // The base items are added first, so the license option follows the standard menu
            // entries.
            LicenseValidator.AddGetLicenseOption(menu);
        }
        #endregion

        #region saving methods
        /// <summary>
        /// Returns the chosen path with an extension that matches the selected filter, or null when
        /// the dialog is cancelled or reading the result throws.
        /// </summary>
        public static string PromptSaveFilepath()
        {
            // FilterIndex 3 preselects the Excel entry, since the index counts filter pairs from
            // 1.
            using var saveFileDialog = new SaveFileDialog
            {
                Filter = "TSV Files (*.tsv)|*.tsv|CSV Files (*.csv)|*.csv|Excel Files (*.xlsx)|*.xlsx|All Files (*.*)|*.*",
                FilterIndex = 3,
                RestoreDirectory = true
            };

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    var filePath = saveFileDialog.FileName;
                    // The filter string alternates description and pattern, so pair n's pattern
                    // sits at position n*2-1. With FilterIndex 3 that is position 5, "*.xlsx",
                    // which becomes ".xlsx".
                    var fileExt = saveFileDialog.Filter.Split('|')[saveFileDialog.FilterIndex * 2 - 1].Replace("*.", ".");

                    // The check ignores case, so "Report.XLSX" keeps its name, while "Report" or
                    // "Report.txt" gets the filter's extension. All Files (".*") keeps the name.
                    if (fileExt != ".*" && !filePath.EndsWith(fileExt, System.StringComparison.OrdinalIgnoreCase))
                    {
                        filePath = Path.ChangeExtension(filePath, fileExt);
                    }
                    return filePath;
                }
                catch { }

            }
            return null;
        }

        /// <summary>
        /// A cancelled dialog ends the export without writing anything.
        /// </summary>
        public void ExportProForma()
        {
            var saveFile = PromptSaveFilepath();
            if (saveFile == null) { return; }
            string fileExtension = Path.GetExtension(saveFile).ToLower();

            switch (fileExtension)
            {
                case ProFormaBase._tsvExt:
                    this.ExportProFormaTSV(saveFile);
                    break;
                case ProFormaBase._csvExt:
                    this.ExportProFormaCSV(saveFile);
                    break;
                // Both ".xlsx" and ".xls" go to the Open XML writer.
                case ProFormaBase._xlsxExt:
                case ProFormaBase._xlsExt:
                    this.ExportProFormaExcel(saveFile);
                    break;
                default:
                    // An unknown extension still gets a tab-separated file at the chosen path,
                    // plus a warning on the component.
                    this.ExportProFormaTSV(saveFile);
                    base.AddRuntimeMessage(GH_RuntimeMessageLevel.Warning,
                        "Export file extension not supported, defaulted to *.tsv export.");
                    break;
            }
        }

        /// <summary>
        /// Builds a one-sheet workbook. The styles go in before any rows, because AddRow reads the
        /// format indexes that SetStyleSheetFormats sets. Rows come from PopulateProFormaData,
        /// keyed "A1", "A2" and so on, so each line starts in column A of its own row.
        /// </summary>
        public virtual void ExportProFormaExcel(string saveFile)
        {
            // https://learn.microsoft.com/en-us/office/open-xml/spreadsheet/how-to-create-a-spreadsheet-document-by-providing-a-file-name
            using (SpreadsheetDocument spreadSheetDoc = SpreadsheetDocument.Create(saveFile, SpreadsheetDocumentType.Workbook))
            {
                // Add everything needed to the new spreadsheet
                var workbookPart = spreadSheetDoc.AddWorkbookPart();
                // SpreadsheetDocument.Create overwrites an existing file at this path.
                workbookPart.Workbook = new Workbook();

                // Style Sheet
                SetStyleSheetFormats(workbookPart);

                // Part - main group in the spreadsheet
                var worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
                worksheetPart.Worksheet = new Worksheet(
                    new SheetData());
                var sheetData = worksheetPart.Worksheet.GetFirstChild<SheetData>();

                // Always split on tabs, whatever separator the text exports would use.
                Dictionary<string, List<string>> proFormaDictionary = PopulateProFormaData();
                // Populate cells and rows
                foreach (var kvp in proFormaDictionary)
                {
                    AddRow(sheetData, kvp.Key, kvp.Value);
                }
                // Autofit Columns
                AutoFitColumns(sheetData, workbookPart);

                // Worksheet
                var sheets = spreadSheetDoc.WorkbookPart.Workbook.AppendChild(new Sheets());
                // SheetId 1 and the name "Pro Forma" are fixed, as this workbook only ever has one
                // sheet.
                var sheet = new Sheet()
                {
                    Id = spreadSheetDoc.WorkbookPart.GetIdOfPart(worksheetPart),
                    SheetId = 1,
                    Name = "Pro Forma"
                };

                sheets.Append(sheet);

                // Save the new file
                workbookPart.Workbook.Save();
            }
        }

        /// <summary>
        /// Measures every non-empty cell, keeps the widest value per 1-based column, and writes one
        /// Column entry per measured column. For numbers the width comes from the stored text:
        /// "12.5%" is stored as "0.125", five characters, giving a width of 3.5.
        /// </summary>
        public static void AutoFitColumns(SheetData sheetData, WorkbookPart workbookPart)
        {
            Dictionary<uint, double> columnWidths = new Dictionary<uint, double>();

            // Iterate through each cell to get column widths
            foreach (Row row in sheetData.Elements<Row>())
            {
                foreach (Cell cell in row.Elements<Cell>())
                {
                    string cellValue = GetCellValue(cell, workbookPart);
                    if (!string.IsNullOrEmpty(cellValue))
                    {
                        uint columnIndex = GetColumnIndex(cell.CellReference);
                        double columnWidth = CalculateCellWidth(cellValue);

                        // Update column width if it's greater than the previous width
                        if (!columnWidths.ContainsKey(columnIndex))
                        {
                            columnWidths[columnIndex] = columnWidth;
                        }
                        else if (columnWidth > columnWidths[columnIndex])
                        {
                            columnWidths[columnIndex] = columnWidth;
                        }
                    }
                }
            }

            // Apply column widths
            Columns columns = new Columns();
            foreach (var columnWidth in columnWidths)
            {
                columns.Append(
                    new Column()
                    {
                        Min = columnWidth.Key,
                        Max = columnWidth.Key,
                        Width = columnWidth.Value,
                        CustomWidth = true
                    }
                );
            }

            // Columns must come before SheetData inside a Worksheet, hence the insert at position
            // 0 rather than an append.
            Worksheet worksheet = sheetData.Parent as Worksheet;
            if (worksheet != null)
            {
                // Properly sequence the Columns element
                worksheet.InsertAt(columns, 0);
            }

            // Save the changes
            workbookPart.Workbook.Save();
        }

        private static double CalculateCellWidth(string cellValue)
        {
            // A flat 0.7 per character, regardless of font or digits, so "Net Operating Income"
            // (20 characters) gets width 14.
            return cellValue.Length * 0.7;
        }

        /// <summary>
        /// Returns the shown text of a cell, looking shared strings up by their index in the shared
        /// string table. If there is no table, or the cell has no value, the result is empty.
        /// </summary>
        private static string GetCellValue(Cell cell, WorkbookPart workbookPart)
        {
            if (cell.DataType != null && cell.DataType.Value == CellValues.SharedString)
            {
                // Retrieve shared string value from shared string table
                int sharedStringIndex = int.Parse(cell.CellValue.InnerText);
                SharedStringTablePart sharedStringTablePart = workbookPart.GetPartsOfType<SharedStringTablePart>().FirstOrDefault();
                if (sharedStringTablePart != null)
                {
                    return sharedStringTablePart.SharedStringTable.Elements<SharedStringItem>().ElementAt(sharedStringIndex).InnerText;
                }
            }
            else if (cell.CellValue != null)
            {
                return cell.CellValue.InnerText;
            }
            return string.Empty;
        }

        private static uint GetColumnIndex(string cellReference)
        {
            // Keeps only the letters and assumes they are upper case. "AB12" becomes "AB", and
            // then A gives 1 and B gives 1*26+2 = 28, a 1-based index as the Column Min and Max
            // values expect.
            string columnReference = new string(cellReference.Where(char.IsLetter).ToArray());
            uint columnIndex = 0;

            foreach (char letter in columnReference)
            {
                columnIndex = (columnIndex * 26) + (uint)(letter - 'A' + 1);
            }
            return columnIndex;
        }

        /// <summary>
        /// Collects the leading letters of a reference up to the first non-letter, so "AB12" gives
        /// "AB" and "12" gives an empty string.
        /// </summary>
        private static string GetColumnName(string cellReference)
        {
            string columnName = string.Empty;
            foreach (char character in cellReference)
            {
                if (char.IsLetter(character))
                {
                    columnName += character.ToString();
                }
                else
                {
                    break;
                }
            }

            return columnName;
        }

        /// <summary>
        /// Reads the name from its last letter, multiplying each place by 26, giving a 1-based
        /// index: "AB" gives 2*1 + 1*26 = 28, the same as GetColumnIndex.
        /// </summary>
        private static uint ColumnNameToIndex(string columnName)
        {
            uint columnIndex = 0;
            uint factor = 1;

            for (int i = columnName.Length - 1; i >= 0; i--)
            {
                columnIndex += (uint)((columnName[i] - 'A' + 1) * factor);
                factor *= 26;
            }

            return columnIndex;
        }

        /// <summary>
        /// Widths only grow. A column already wider than the requested width keeps its value, so
        /// calling this once per cell leaves each column at its widest value.
        /// </summary>
        private static void SetColumnWidth(SheetData sheetData, uint columnIndex, double width)
        {
            // Check if the "Columns" element exists
            Columns columnsElement = sheetData.GetFirstChild<Columns>();
            if (columnsElement == null)
            {
                // Create the "Columns" element if it doesn't exist
                columnsElement = new Columns();
                sheetData.InsertAt(columnsElement, 0);
            }

            // Find the column in the Columns element
            Column column = columnsElement.Elements<Column>().FirstOrDefault(c => c.Min.Value == columnIndex && c.Max.Value == columnIndex);
            if (column == null)
            {
                // Create a new column definition and add it to the Columns element
                column = new Column()
                {
                    Min = columnIndex,
                    Max = columnIndex
                };
                columnsElement.Append(column);
            }

            // Set the column width if it's not already set or if the new width is greater
            if (column.Width == null || column.Width.Value < width)
            {
                column.Width = width;
                column.CustomWidth = true;
            }
        }

        private static void SetStyleSheetFormats(WorkbookPart workbookPart)
        {
            // Style Sheet
            var stylesPart = workbookPart.AddNewPart<WorkbookStylesPart>();
            var stylesheet = new Stylesheet();

            // Custom number formats take IDs from 164 up, since lower IDs belong to Excel's
            // built-in formats. The currency format puts negatives in red parentheses.
            var numberingFormats = new NumberingFormats();
            numberingFormats.Append(new NumberingFormat()
            {
                NumberFormatId = 164,
                FormatCode = "\"$\"#,##0.00;[Red]\"$\"(#,##0.00)"
            });
            numberingFormats.Append(new NumberingFormat()
            {
                NumberFormatId = 165,
                FormatCode = "0.00%"
            });

            var fonts = new Fonts(
                new DocumentFormat.OpenXml.Spreadsheet.Font(), // Normal Font
                new DocumentFormat.OpenXml.Spreadsheet.Font(new Bold())); // Bold Font

            // The spreadsheet format reserves the first two fills for None and Gray125, so they
            // are listed even though no cell format uses fill 1.
            var fills = new Fills(
                new Fill(new PatternFill() { PatternType = PatternValues.None }),
                new Fill(new PatternFill() { PatternType = PatternValues.Gray125 }));

            var borders = new Borders(new Border()); // Default border

            var cellFormats = new CellFormats();
            // Cell format 0 stays the default for cells with no StyleIndex, such as text cells.
            cellFormats.Append(new CellFormat()); // Default cell format

            cellFormats.Append(new CellFormat() { NumberFormatId = 164, FontId = 0, FillId = 0, BorderId = 0, ApplyNumberFormat = true }); // Currency format
            cellFormats.Append(new CellFormat() { NumberFormatId = 165, FontId = 0, FillId = 0, BorderId = 0, ApplyNumberFormat = true }); // Percentage format

            stylesheet.Append(numberingFormats);
            stylesheet.Append(fonts);
            stylesheet.Append(fills);
            stylesheet.Append(borders);
            stylesheet.Append(cellFormats);

            stylesPart.Stylesheet = stylesheet;
            stylesPart.Stylesheet.Save();

            // The currency and percentage formats are the last two appended, so counting back from
            // the end gives indexes 1 and 2. Appending another format after them would shift both
            // values.
            currencyFormatIndex = (uint)(stylesPart.Stylesheet.CellFormats.Count() - 2);
            percentageFormatIndex = (uint)(stylesPart.Stylesheet.CellFormats.Count() - 1);
        }

        /// <summary>
        /// Base version returns no rows, so a subclass that does not override it exports an empty
        /// file or sheet.
        /// </summary>
        public virtual List<string> FormatProFormaData(string separator)
        {
            // To override in child classes
            return new List<string>();
        }

        /// <summary>
        /// Maps row n to key "An" (first row "A1") and splits it on tabs. Empty fields stay in the
        /// list, so each field keeps its column position.
        /// </summary>
        public Dictionary<string, List<string>> PopulateProFormaData()
        {
            var separator = "\t";
            var rows = FormatProFormaData(separator);
            var dictionary = new Dictionary<string, List<string>>();
            for (int i = 0; i < rows.Count; i++)
            {
                var index = i + 1;
                string key = "A" + index.ToString();
                dictionary.Add(key, rows[i].Split(new string[] { separator }, System.StringSplitOptions.None).ToList());
            }
            return dictionary;
        }

        void ExportProFormaTSV(string saveFile)
        {
            this.ExportProFormaSeparator(saveFile, "\t");
        }

        void ExportProFormaCSV(string saveFile)
        {
            this.ExportProFormaSeparator(saveFile, ",");
        }

        public void ExportProFormaSeparator(string saveFile, string separator)
        {
            List<string> lines = this.FormatProFormaData(separator);
            // Writes one line per row and replaces any existing file at the path. Fields are
            // written as given, with no quoting.
            File.WriteAllLines(saveFile, lines);
        }

        /// <summary>
        /// Joins the title and then each value wrapped in prefix and suffix, so values {1.5, 2}
        /// with title "Rate" and suffix "%" give "Rate\t1.5%\t2%". A null array gives just the
        /// title; a null element throws on ToString.
        /// </summary>
        public static string MultipleColumns<T>(
           T[] values, string title = "",
           string prefix = "", string suffix = "",
           string joiner = "\t")
        {
            var output = new List<string>() { title };
            if (values == null)
            {
                return string.Join(joiner, output);
            }

            foreach (var value in values) { output.Add(prefix + value.ToString() + suffix); }
            return string.Join(joiner, output);
        }

        /// <summary>
        /// Same as MultipleColumns but first adds length joiners, which moves the title right by
        /// that many columns. With length 2, title "Rate" and values {5} this gives "\t\tRate\t5".
        /// </summary>
        public static string AddSeparatorAndFormatString<T>(
            int length, T[] values, string title = "",
            string prefix = "", string suffix = "",
            string joiner = "\t")
        {
            // Generate the initial string with length joiners
            string initialString = string.Concat(Enumerable.Repeat(joiner, length));

            // Format the rest of the string
            List<string> formattedList = new List<string>() { title };
            if (values != null)
            {
                foreach (var value in values) { formattedList.Add(prefix + value.ToString() + suffix); }
            }
            string formattedString = string.Join(joiner, formattedList);

            // Combine both strings
            return initialString + formattedString;
        }
        #endregion

        #region excel methods

        /// <summary>
        /// Splits a reference such as "B7" into row 7 and reuses that row and cell if present;
        /// otherwise it appends them at the end, so calls out of column order leave cells unsorted.
        /// The value is always stored as text.
        /// </summary>
        public static void AddCell(SheetData sheetData, string cellReference, string cellValue)
        {
            // Extract row number from cell reference
            string columnName = Regex.Replace(cellReference, @"\d", "");
            uint rowIndex = uint.Parse(Regex.Replace(cellReference, @"[^0-9]", ""));

            // Find or create the row
            Row row = sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex == rowIndex);
            if (row == null)
            {
                row = sheetData.AppendChild(new Row { RowIndex = rowIndex });
            }

            // Find or create the cell in the row
            Cell cell = row.Elements<Cell>().FirstOrDefault(c => c.CellReference.Value == cellReference);
            if (cell == null)
            {
                cell = row.AppendChild(new Cell { CellReference = cellReference });
            }

            cell.DataType = CellValues.String;
            cell.CellValue = new CellValue(cellValue);
        }

        /// <summary>
        /// Writes the values left to right from the starting cell. An empty value is skipped but
        /// still uses up its column, so blank fields leave gaps and later values stay aligned.
        /// </summary>
        public static void AddRow(SheetData sheetData, string startingCellReference, List<string> cellValues)
        {
            // Extract row index from cell reference
            uint startingRowIndex = uint.Parse(Regex.Replace(startingCellReference, @"[^\d]", ""));
            string startingColumnName = Regex.Replace(startingCellReference, @"[\d]", "");

            // Find or create the row
            Row row = sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex == startingRowIndex);
            if (row == null)
            {
                row = sheetData.AppendChild(new Row { RowIndex = startingRowIndex });
            }

            // Convert column name to index
            int columnIndex = ConvertColumnNameToIndex((startingColumnName));

            // Insert the values as cells
            for (int i = 0; i < cellValues.Count; i++)
            {
                string value = cellValues[i];
                if (string.IsNullOrEmpty(value)) { continue; }

                // Remove any currency and percent sign
                string cleanValue = value.Replace("$", "").Replace("%", "");
                string cellReference = ConvertIndexToColumnName(columnIndex + i) + startingRowIndex.ToString();

                // Find or create the cell in the row
                Cell cell = row.Elements<Cell>().FirstOrDefault(c => c.CellReference.Value == cellReference);
                if (cell == null)
                {
                    cell = row.AppendChild(new Cell { CellReference = cellReference });
                }

                // Parsing uses the current culture, as the rows were written in it, so whether values
                // such as "1,234.50" count as numbers depends on that culture. The cell stores the
                // number with a point, as the file format requires.
                if (double.TryParse(cleanValue, out double number))
                {
                    cell.DataType = CellValues.Number;
                    // "$1234.50" is stored as the number 1234.5 with the currency style; the
                    // original value decides the style, not the cleaned one.
                    if (value.Contains("$"))
                    {
                        cell.StyleIndex = currencyFormatIndex;
                    }
                    else if (value.Contains("%"))
                    {
                        cell.StyleIndex = percentageFormatIndex;
                        // "12.5%" parses as 12.5 and is stored as 0.125, which the 0.00% format
                        // shows as 12.50%. The continue stops the plain number below from
                        // overwriting it.
                        cell.CellValue = new CellValue((number / 100.0).ToString(CultureInfo.InvariantCulture));
                        continue;
                    }

                    cell.CellValue = new CellValue(number.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    cell.DataType = CellValues.String;
                    cell.CellValue = new CellValue(value);
                }
            }
        }

        // Convert a column name (A, B, AA, ...) to an index (0, 1, 26, ...)
        private static int ConvertColumnNameToIndex(string columnName)
        {
            int columnIndex = 0;
            int factor = 1;

            // Works from the last letter with a 1-based place value, so "AA" sums 1*1 + 1*26 = 27
            // before the final subtraction.
            for (int i = columnName.Length - 1; i >= 0; i--)
            {
                columnIndex += ((columnName[i] - 'A' + 1) * factor);
                factor *= 26;
            }

            return columnIndex - 1; // Subtract 1 to convert to 0-based index
        }

        // Convert an index (0, 1, 26, ...) to a column name (A, B, AA, ...)
        private static string ConvertIndexToColumnName(int index)
        {
            string columnName = "";

            // Bijective base-26, the inverse of ConvertColumnNameToIndex. For 27: 27 % 26 = 1
            // gives "B" and the index becomes 27/26 - 1 = 0; then "A" is added in front and the
            // index becomes -1, which ends the loop with "AB". A negative input gives an empty
            // string.
            while (index >= 0)
            {
                columnName = (char)('A' + (index % 26)) + columnName;
                index = (index / 26) - 1;
            }

            return columnName;
        }

        #endregion

        #region Grasshopper DataTree
        /// <summary>
        /// Turns item i of every branch into branch {i}, in the order of the original paths, and
        /// drops the original path structure. Branches of different lengths lose their alignment:
        /// {a,b,c} and {d} become {0}: a,d; {1}: b; {2}: c.
        /// </summary>
        protected Grasshopper.Kernel.Data.GH_Structure<Grasshopper.Kernel.Types.GH_Number> TransposeDataTree(
        Grasshopper.Kernel.Data.GH_Structure<Grasshopper.Kernel.Types.GH_Number> tree
        )
        {
            var transposedTree = new Grasshopper.Kernel.Data.GH_Structure<Grasshopper.Kernel.Types.GH_Number>();
            int maxColumns = 0;

            // Find the maximum number of columns in the original tree
            foreach (var path in tree.Paths)
            {
                var branch = tree.get_DataList(path);
                if (branch.Count > maxColumns)
                {
                    maxColumns = branch.Count;
                }
            }

            // Transpose the tree
            for (int i = 0; i < maxColumns; i++)
            {
                var newPath = new Grasshopper.Kernel.Data.GH_Path(i);
                foreach (var path in tree.Paths)
                {
                    var branch = tree.get_DataList(path);
                    if (i < branch.Count)
                    {
                        transposedTree.Append(branch[i], newPath);
                    }
                }
            }

            return transposedTree;
        }


        /// <summary>
        /// Adds every value across all branches; a tree with no paths sums to 0.
        /// </summary>
        public static double SumDataTreeValues(Grasshopper.DataTree<double> dataTree)
        {
            double sum = 0;
            foreach (var path in dataTree.Paths)
            {
                var branch = dataTree.Branch(path);
                sum += branch.Sum();
            }
            return sum;
        }
        #endregion

        #region Grasshopper DataTree branches
        /// <summary>
        /// Picks the branch by its position in Paths, not by path value, and returns its raw
        /// doubles. Positions outside 0 to PathCount-1 throw IndexOutOfRangeException.
        /// </summary>
        protected double[] BranchAsArray(Grasshopper.Kernel.Data.GH_Structure<Grasshopper.Kernel.Types.GH_Number> tree, int branchIndex)
        {
            if (branchIndex < 0 || branchIndex >= tree.PathCount)
            {
                throw new System.IndexOutOfRangeException("The branch index is out of range.");
            }

            var path = tree.Paths[branchIndex];
            var branch = tree.get_Branch(path) as List<Grasshopper.Kernel.Types.GH_Number>;
            return branch.Select(item => item.Value).ToArray();
        }
        #endregion
    }
}
