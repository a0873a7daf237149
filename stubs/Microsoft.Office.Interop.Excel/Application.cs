// Stands in for Excel's Application and Workbooks: workbooks are .xlsx files handled by ClosedXML, no Excel process runs.
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>An Excel instance: its settings and its workbooks.</summary>
    public class Application
    {
        public bool DisplayAlerts { get; set; } = true;

        public int DefaultSheetDirection { get; set; } = (int)Constants.xlLTR;

        public Workbooks Workbooks { get; } = new Workbooks();

        /// <summary>Ends the instance; there is no process to end and nothing is saved.</summary>
        public void Quit()
        {
        }
    }

    /// <summary>Creates and opens workbooks.</summary>
    public class Workbooks
    {
        /// <summary>A new workbook holding one sheet, Sheet1.</summary>
        public Workbook Add(object Template = null)
        {
            var book = new XLWorkbook();
            book.Worksheets.Add("Sheet1");
            return new Workbook(book, null, false);
        }

        /// <summary>Opens the .xlsx file; passwords and the other options have no effect on an unencrypted file.</summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null,
            object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null, object Delimiter = null,
            object Editable = null, object Notify = null, object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null)
        {
            return new Workbook(new XLWorkbook(Filename), Filename, ReadOnly is true);
        }
    }
}
