// Stands in for Excel's Worksheet over a ClosedXML worksheet.
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>A worksheet: its cells, used range, protection and layout.</summary>
    public class Worksheet
    {
        internal Worksheet(IXLWorksheet sheet)
        {
            Sheet = sheet;
        }

        internal IXLWorksheet Sheet { get; }

        public string Name
        {
            get => Sheet.Name;
            set => Sheet.Name = value;
        }

        public bool DisplayRightToLeft
        {
            get => Sheet.RightToLeft;
            set => Sheet.RightToLeft = value;
        }

        public Range Cells => new Range(Sheet, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber, RangeItems.Cells);

        public Range Rows => new Range(Sheet, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber, RangeItems.Rows);

        public Range Columns => new Range(Sheet, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber, RangeItems.Columns);

        /// <summary>The block from the first to the last cell with content (A1 on an empty sheet).</summary>
        public Range UsedRange => Block(Sheet.RangeUsed() ?? Sheet.Range(1, 1, 1, 1));

        /// <summary>Range[address], e.g. Range["A2:A5"].</summary>
        public RangeIndexer Range => new RangeIndexer((address, unused) => Block(Sheet.Range((string)address)));

        public void Activate() => Sheet.SetTabActive();

        public void Unprotect(object Password = null)
        {
            if (Sheet.IsProtected)
            {
                Sheet.Unprotect(Password as string);
            }
        }

        /// <summary>Protects the sheet with Password, allowing what the Allow arguments set to true allow.</summary>
        public void Protect(object Password = null, object DrawingObjects = null, object Contents = null, object Scenarios = null,
            object UserInterfaceOnly = null, object AllowFormattingCells = null, object AllowFormattingColumns = null,
            object AllowFormattingRows = null, object AllowInsertingColumns = null, object AllowInsertingRows = null,
            object AllowInsertingHyperlinks = null, object AllowDeletingColumns = null, object AllowDeletingRows = null,
            object AllowSorting = null, object AllowFiltering = null, object AllowUsingPivotTables = null)
        {
            // DrawingObjects, Contents, Scenarios and UserInterfaceOnly are ignored in this stub,
            // unlike Excel, which applies them.
            var allowed = XLSheetProtectionElements.SelectEverything
                          | Allow(AllowFormattingCells, XLSheetProtectionElements.FormatCells)
                          | Allow(AllowFormattingColumns, XLSheetProtectionElements.FormatColumns)
                          | Allow(AllowFormattingRows, XLSheetProtectionElements.FormatRows)
                          | Allow(AllowInsertingColumns, XLSheetProtectionElements.InsertColumns)
                          | Allow(AllowInsertingRows, XLSheetProtectionElements.InsertRows)
                          | Allow(AllowInsertingHyperlinks, XLSheetProtectionElements.InsertHyperlinks)
                          | Allow(AllowDeletingColumns, XLSheetProtectionElements.DeleteColumns)
                          | Allow(AllowDeletingRows, XLSheetProtectionElements.DeleteRows)
                          | Allow(AllowSorting, XLSheetProtectionElements.Sort)
                          | Allow(AllowFiltering, XLSheetProtectionElements.AutoFilter)
                          | Allow(AllowUsingPivotTables, XLSheetProtectionElements.PivotTables);
            Unprotect(Password);
            Sheet.Protect(Password as string, XLProtectionAlgorithm.Algorithm.SHA512, allowed);
        }

        private static Range Block(IXLRange block) => new Range(block.Worksheet, block.RangeAddress.FirstAddress.RowNumber,
            block.RangeAddress.FirstAddress.ColumnNumber, block.RowCount(), block.ColumnCount(), RangeItems.Cells);

        private static XLSheetProtectionElements Allow(object flag, XLSheetProtectionElements element) =>
            flag is true ? element : XLSheetProtectionElements.None;
    }
}
