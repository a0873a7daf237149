// Stands in for Excel's Workbook and Sheets over a ClosedXML workbook.
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>A workbook and the file it is saved to.</summary>
    public class Workbook
    {
        private readonly XLWorkbook _book;
        private readonly bool _readOnly;
        private string _path;

        internal Workbook(XLWorkbook book, string path, bool readOnly)
        {
            _book = book;
            _path = path;
            _readOnly = readOnly;
            Worksheets = new Sheets(book);
        }

        public Sheets Worksheets { get; }

        public void SaveAs(object Filename, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, object AccessMode = null, object ConflictResolution = null,
            object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            _path = (string)Filename;
            _book.SaveAs(_path);
        }

        public void Save() => _book.SaveAs(_path);

        /// <summary>Saves first when SaveChanges is true and the workbook has a file it may write.</summary>
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            if (SaveChanges is true && !_readOnly && _path != null)
            {
                Save();
            }

            _book.Dispose();
        }
    }

    /// <summary>The worksheets of a workbook, numbered from 1.</summary>
    public class Sheets
    {
        private readonly XLWorkbook _book;

        internal Sheets(XLWorkbook book)
        {
            _book = book;
        }

        public int Count => _book.Worksheets.Count;

        [System.Runtime.CompilerServices.IndexerName("Sheet")]
        public Worksheet this[object Index] => get_Item(Index);

        public Worksheet get_Item(object Index) =>
            new Worksheet(Index is string name ? _book.Worksheet(name) : _book.Worksheet(System.Convert.ToInt32(Index)));

        /// <summary>Adds one sheet after the sheet After (first when none is given), named SheetN as Excel does.</summary>
        public Worksheet Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            var position = After is Worksheet after ? after.Sheet.Position + 1 : 1;
            var number = _book.Worksheets.Count + 1;
            while (_book.Worksheets.Contains("Sheet" + number))
            {
                number++;
            }

            return new Worksheet(_book.Worksheets.Add("Sheet" + number, position));
        }
    }
}
