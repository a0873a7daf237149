// Stands in for Excel's Range (cells, rows, columns) over the cells of a ClosedXML worksheet.
using System;
using System.Dynamic;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    internal enum RangeItems
    {
        Cells,
        Rows,
        Columns
    }

    /// <summary>
    /// A block of cells. Cells[row, column] counts from the block's top-left cell; Value2 is one value for one
    /// cell, else a 1-based object[,], as Excel gives it. Dynamic callers may also call Resize(rows, columns).
    /// </summary>
    public class Range : DynamicObject
    {
        internal const int AllRows = XLHelper.MaxRowNumber;
        internal const int AllColumns = XLHelper.MaxColumnNumber;

        private readonly IXLWorksheet _sheet;
        private readonly int _row;
        private readonly int _column;
        private readonly int _rows;
        private readonly int _columns;
        private readonly RangeItems _items;

        internal Range(IXLWorksheet sheet, int row, int column, int rows, int columns, RangeItems items)
        {
            _sheet = sheet;
            _row = row;
            _column = column;
            _rows = rows;
            _columns = columns;
            _items = items;
        }

        public dynamic this[object RowIndex, object ColumnIndex]
        {
            get => CellAt(RowIndex, ColumnIndex);
            set => CellAt(RowIndex, ColumnIndex).Value2 = value;
        }

        /// <summary>The Index-th row of Rows, or column of Columns.</summary>
        public dynamic this[object Index] => _items == RangeItems.Columns
            ? new Range(_sheet, _row, _column + Convert.ToInt32(Index) - 1, _rows, 1, RangeItems.Columns)
            : new Range(_sheet, _row + Convert.ToInt32(Index) - 1, _column, 1, _columns, RangeItems.Rows);

        public int Count => _items == RangeItems.Rows ? _rows : _items == RangeItems.Columns ? _columns : _rows * _columns;

        public Range Rows => new Range(_sheet, _row, _column, _rows, _columns, RangeItems.Rows);

        public Range Columns => new Range(_sheet, _row, _column, _rows, _columns, RangeItems.Columns);

        public Range EntireRow => new Range(_sheet, _row, 1, _rows, AllColumns, RangeItems.Rows);

        public Range EntireColumn => new Range(_sheet, 1, _column, AllRows, _columns, RangeItems.Columns);

        /// <summary>Resize[rows, columns]: the block of that size at the same top-left cell.</summary>
        public RangeIndexer Resize => new RangeIndexer((rows, columns) =>
            new Range(_sheet, _row, _column, Convert.ToInt32(rows), Convert.ToInt32(columns), RangeItems.Cells));

        public dynamic Value2
        {
            get
            {
                if (_rows == 1 && _columns == 1)
                {
                    return Read(_sheet.Cell(_row, _column));
                }

                var values = Array.CreateInstance(typeof(object), new[] { _rows, _columns }, new[] { 1, 1 });
                for (var row = 1; row <= _rows; row++)
                {
                    for (var column = 1; column <= _columns; column++)
                    {
                        values.SetValue(Read(_sheet.Cell(_row + row - 1, _column + column - 1)), row, column);
                    }
                }

                return values;
            }
            set
            {
                // An array fills the block from its top-left; one value fills every cell.
                object data = value;
                var values = data as Array;
                // A smaller array leaves the rest of the block unchanged here, whereas Excel fills
                // those cells with #N/A.
                var rows = values == null ? _rows : Math.Min(_rows, values.GetLength(0));
                var columns = values == null ? _columns : Math.Min(_columns, values.GetLength(1));
                for (var row = 0; row < rows; row++)
                {
                    for (var column = 0; column < columns; column++)
                    {
                        Write(_sheet.Cell(_row + row, _column + column), values == null
                            ? data
                            : values.GetValue(values.GetLowerBound(0) + row, values.GetLowerBound(1) + column));
                    }
                }
            }
        }

        /// <summary>Value = data writes as Value2 does; Value[RangeValueDataType] = data likewise.</summary>
        public dynamic Value
        {
            // Reading Value gives this indexer object, not the cells' values as in Excel, and its
            // indexed read returns Value2, so dates come back as serial numbers rather than the
            // DateTime values Excel gives.
            get => new RangeValue(this);
            set => Value2 = value;
        }

        public void set_Value(object RangeValueDataType, object value) => Value2 = value;

        /// <summary>
        /// Locked, FormulaHidden, WrapText and NumberFormat can only be set in this stub; Excel
        /// also lets them be read.
        /// </summary>
        public bool Locked
        {
            set => Style.Protection.Locked = value;
        }

        public bool FormulaHidden
        {
            set => Style.Protection.Hidden = value;
        }

        public bool WrapText
        {
            set => Style.Alignment.WrapText = value;
        }

        public string NumberFormat
        {
            set => Style.NumberFormat.Format = value;
        }

        public Font Font => new Font(Style);

        public double ColumnWidth
        {
            // Gives the first column's width even when the columns' widths differ, where Excel
            // returns null.
            get => _sheet.Column(_column).Width;
            set => _sheet.Columns(_column, _column + _columns - 1).Width = value;
        }

        /// <summary>Fits the widths of the columns, or the heights of the rows, to their content.</summary>
        public void AutoFit()
        {
            if (_items == RangeItems.Columns)
            {
                (_rows == AllRows && _columns == AllColumns ? _sheet.ColumnsUsed() : _sheet.Columns(_column, _column + _columns - 1)).AdjustToContents();
            }
            else
            {
                (_rows == AllRows && _columns == AllColumns ? _sheet.RowsUsed() : _sheet.Rows(_row, _row + _rows - 1)).AdjustToContents();
            }
        }

        /// <summary>Deletes the rows of an EntireRow; the rows below move up.</summary>
        public void Delete(object Shift = null) => _sheet.Rows(_row, _row + _rows - 1).Delete();

        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            result = binder.Name == nameof(Resize) && args.Length == 2 ? Resize[args[0], args[1]] : null;
            return result != null;
        }

        private Range CellAt(object row, object column) =>
            new Range(_sheet, _row + Convert.ToInt32(row) - 1, _column + Convert.ToInt32(column) - 1, 1, 1, RangeItems.Cells);

        private IXLStyle Style => _rows == AllRows && _columns == AllColumns ? _sheet.Style
            : _rows == AllRows ? _sheet.Columns(_column, _column + _columns - 1).Style
            : _columns == AllColumns ? _sheet.Rows(_row, _row + _rows - 1).Style
            : _sheet.Range(_row, _column, _row + _rows - 1, _column + _columns - 1).Style;

        private static object Read(IXLCell cell)
        {
            var value = cell.Value;
            // An error cell gives ClosedXML's XLError value here, whereas Excel's Value2 gives an
            // Int32 error code.
            return value.IsBlank ? null
                : value.IsText ? value.GetText()
                : value.IsBoolean ? value.GetBoolean()
                : value.IsError ? (object)value.GetError()
                : value.GetUnifiedNumber();
        }

        private static void Write(IXLCell cell, object value)
        {
            // Excel takes a Range as its value, text starting with '=' as a formula, and "" as an empty cell.
            if (value is Range range)
            {
                value = range.Value2;
            }

            if (value is string text && text.StartsWith("="))
            {
                cell.FormulaA1 = text;
            }
            else
            {
                cell.Value = value == null || value as string == "" ? Blank.Value : XLCellValue.FromObject(value, null);
            }
        }
    }

    /// <summary>Gives the indexed properties Range.Resize[rows, columns] and Worksheet.Range[address].</summary>
    public class RangeIndexer
    {
        private readonly Func<object, object, Range> _item;

        internal RangeIndexer(Func<object, object, Range> item)
        {
            _item = item;
        }

        public Range this[object first, object second = null] => _item(first, second);
    }

    /// <summary>Gives the indexed property Range.Value[RangeValueDataType].</summary>
    public class RangeValue
    {
        private readonly Range _range;

        internal RangeValue(Range range)
        {
            _range = range;
        }

        public object this[object RangeValueDataType]
        {
            get => _range.Value2;
            set => _range.Value2 = value;
        }
    }

    /// <summary>The font of a range.</summary>
    public class Font
    {
        private readonly IXLStyle _style;

        internal Font(IXLStyle style)
        {
            _style = style;
        }

        /// <summary>
        /// Bold can only be set here; Excel also lets it be read.
        /// </summary>
        public bool Bold
        {
            set => _style.Font.Bold = value;
        }
    }
}
