/*
 * Adds per-cell, per-row and header check marks and custom painting to a data grid bound to a
 * list. A check mark for a column is a byte property named "CHECK_" plus the column name, read and
 * written by reflection both on each bound item and on one header object returned by HeaderChecks.
 * Setting DataSource binds the list, clears header marks and builds one row-header state per row.
 * Mouse clicks and the Space key flip these values and invalidate cells, and the paint handlers
 * read the values back to pick a 16-pixel image. The property cache follows the header object's
 * type, so a new header type should be assigned before binding data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using ralraRex.MetaData.Core;

using ralraRex.MetaData.Core.MetaGe;
using ralraRex.UnifiedReferenceBook.BusinessObjects;


namespace ralraRex.UnifiedReferenceBook.Controls
{
    public class TableEditorCollapse : TableEditorControl
    {
        /// <summary>
        /// Raised by DataGridViewCurrentCellChanged only when the current row index changes, not on
        /// a column move within the same row.
        /// </summary>
        public event EventHandler CurrentRowChanged;

        /// <summary>
        /// Base64 image texts. Each is decoded once by GetStringAsImage through the lazy static
        /// image properties below.
        /// </summary>
        private const string CheckEmptyString = "iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAYAAAAf8/9hAAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8\r\nYQUAAAAJcEhZcwAADsMAAA7DAcdvqGQAAAApSURBVDhPYxhGoKGh4T+xGKoFFeCUQAOjBowaAAJ4DSAW\r\nQ7UMCsDAAADa8mPZcOHZaQAAAABJRU5ErkJggg==";
        private const string CheckGreenString = "iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAYAAAAf8/9hAAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8\r\nYQUAAAAJcEhZcwAADsMAAA7DAcdvqGQAAABoSURBVDhP1Y9RCsAwCEM9ukfzZi0pTlTU9XN7EGhtEiz9\r\nEKYV9MDMa5KIxKAPA5j0WDOFwVjwFgZWkAx59XOvCEZPCtebOpOpmmPUfjWbs5S2wP42hEFbEB6aMLgr\r\nAEUYjAW30sgnINoCpKqqkyB4MgAAAABJRU5ErkJggg==";
        private const string CheckBadString = "iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAYAAAAf8/9hAAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8\r\nYQUAAAAJcEhZcwAADsMAAA7DAcdvqGQAAACGSURBVDhPzZJhDoUgDIM5OkfjZkiXTioMiP7yy2ti2m5v\r\nMaZ/UNvPRWtCO1NPg1JKzTk/BE87EEc7u1AzCAsZdcYS7dDHVRaORKeqWFsv8MAHVFYgxwXAB120jU8X\r\nQFZqbBdEA6O3XKAvkdaN+ssFWorwPPwOgIf4h0i7C22Yj0fedA+kdAEVTdnYI7UCOgAAAABJRU5ErkJg\r\ngg==";

        private const string PlusGreenString = "iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAYAAAAf8/9hAAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8\r\nYQUAAAAJcEhZcwAADsMAAA7DAcdvqGQAAAG0SURBVDhPY8AGip7aBzS88/7f/jkYjOvfev/Pv28TAJUm\r\nDIqf2jdM/5vyf+b/NDCe9jf5f+pV8waoNGFQ+Ni2AaYZYkDK/8iThsQbkH7dHGwASOOEnwn/O79E//fd\r\nq028AdGnDRtgGpveh/2vfh3033mjKnYDMm9bBoD8F3/euAHkzNDDug2BB3T2wzSWPPP9n/vI87/FUrn9\r\nhnOlG3RnSjZoThZtUO4XbpDvEQ5gKHno+n/yr0S4U9E1pt11+Z9w0+F/5FWb/8EXLf77njH+735C/7/d\r\nAc3/KtPF/jMUP3AnSaPjEe3/1gfU/5vuVfmvOEv0P0P6VQeSNRrsVPivtVXmv8Rkgf8MQQcN/2fdcyNJ\r\no+omyf/yq0T+8zZy/GewXCofYLpQtgEcQNPFG9SBAaTYK7gfXSNfJcd+3lL2Bs5C1gb2fOYG5mzGBuZM\r\nBuypU7KZtwHdRpBGqDRhIFjN2QDTqLBO9L/0aqH/IBuh0oQBZzFrA0yj+Ar+/0JLeYChzUC8Acy5jA2i\r\nS/jAGvkWcf7nmsNOmgEMwMBhrWb+z9bK8p+lmfk/UyXjf5AYVBYJMDAAAKMSRVi/HOEzAAAAAElFTkSu\r\nQmCC";
        private const string PlusVioletString = "iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAYAAAAf8/9hAAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8\r\nYQUAAAAJcEhZcwAADsMAAA7DAcdvqGQAAACKSURBVDhPxZHRDYAgDES7kzuxU3diJ4R61FJKkC8vedEG\r\n74FKUQqXIiSAGcv7DGUjwfI+VpDBsaAX85WFcwGKSpVheYwcNyASPLT7F9L39AUHL6BdOSoJxHJdCqZC\r\npxYTaPMkmAodU5wFSpUAX9TZgX8xRk5idtLdvqYJbPlY0B7+X8BkJasPRnQDNfatYcW4nnMAAAAASUVO\r\nRK5CYII=";
        private const string MinusString = "iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAYAAAAf8/9hAAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8\r\nYQUAAAAJcEhZcwAADsMAAA7DAcdvqGQAAAEASURBVDhP7dBLSwJhFMbxFzKLbDNQrSp0SIMMNMxboc1E\r\nRiVkEBXkIiXU3OlK+lZ9k9l0V0mUatuFpCL7905Yq1kGbXzg2Z3f4XBEL3+Qz3TEoLjMb490OgWdj7zG\r\ne26Jt8M4r5lF2vtBXnb8PKe8PG24eVxxUo+qhugUNDhOWreyBiVdLo3AgQ92PbA5AYkRiA1xH1AQ7WzM\r\nAq5D2bwmKqEf9rpw1YQOCPVBQNDwOhAPaTlkBTMmnIbUpISjEDeh7Rv+9No9iLgIq8bd9jy3W3O0krM0\r\nEx4amoubhXHqwTFqPoXqzDBXcvhyys65aufM1c+p08aJMmB0X9nLP0aIL/b9wpiT1R1TAAAAAElFTkSu\r\nQmCC";
        // A blank GIF: the wait animation once held here was damaged (GDI+ could not read it).
        private const string WaitString = "R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7";

        /// <summary>
        /// Column names whose body cells get no text in DataGridViewCellPainting. Header text is
        /// still drawn for these columns.
        /// </summary>
        private readonly List<string> _fieldsNotPrint = new List<string>();
        /// <summary>
        /// Reflection cache of the header object's public instance properties, keyed by name. It is
        /// built on first use of Properties and set to null when HeaderChecks gets an object of
        /// another type.
        /// </summary>
        private Dictionary<string, PropertyInfo> _properties;

        private MemoryStream waitImageStream;

        /// <summary>
        /// Turns on the 16-pixel box at the left of each column cell, its click area, Space
        /// toggling and the 20-pixel text offset.
        /// </summary>
        public bool ColumnCheck { get; set; }
        /// <summary>
        /// Turns on the row-header boxes, including the top-left corner box, and their click
        /// handling.
        /// </summary>
        public bool RowCheck { get; set; }

        public List<string> FieldsNotPrint
        {
            get
            {
                return _fieldsNotPrint;
            }
        }
        /// <summary>
        /// Before binding, every current column named STATE is fixed to 21 pixels, and each header
        /// mark that has a CHECK_ property is reset to 0 and its header cell repainted. After
        /// binding, _rowHeaders is rebuilt with one entry per grid row.
        /// </summary>
        public object DataSource
        {
            get
            {
                return base.DataSource;
            }
            set
            {
                // This loop runs over the columns present before base.DataSource is assigned.
                foreach (DataGridViewColumn column in DataGridView.Columns)
                {
                    if (column.Name == "STATE")
                    {
                        column.MinimumWidth = 21;
                        column.Width = 21;
                        column.Resizable = DataGridViewTriState.False;
                    }

                    string key = "CHECK_" + column.Name;
                    if (Properties.ContainsKey(key))
                    {
                        // The byte cast is needed because the CHECK_ properties are read back with
                        // a byte unboxing cast elsewhere.
                        Properties[key].SetValue(_header, (byte)0, null);
                        DataGridView.InvalidateCell(column.Index, -1);

                        // A header click on a check box sets NotSortable, and this restores
                        // sorting.
                        column.SortMode = DataGridViewColumnSortMode.Automatic;
                    }
                }

                base.DataSource = value;

                // The corner box starts unchecked for each new source.
                _topLeftHeaderCell = false;

                IList list = value as IList;

                _rowHeaders = new ICheckState[DataGridView.Rows.Count];
                // Only the first item is tested. If it implements ICheckState, the items
                // themselves act as row states, so checking a row writes into the data objects;
                // otherwise each row gets a fresh CheckState.
                if (list != null && list.Count > 0 && list[0] is ICheckState)
                {
                    for (int i = 0; i < _rowHeaders.Count; i++)
                    {
                        _rowHeaders[i] = list[i] as ICheckState;
                    }
                }
                else
                {
                    for (int i = 0; i < _rowHeaders.Count; i++)
                    {
                        _rowHeaders[i] = new CheckState();
                    }
                }
            }
        }
        /// <summary>
        /// Holds the column-header check values. Outside design mode it is created on first read as
        /// ES_COLLAPSE_GOODS_NEW, so painting and clicks always have an object; in design mode it
        /// may return null.
        /// </summary>
        [Browsable(false)]
        public object HeaderChecks
        {
            get
            {
                if (Utils.IsDesignMode(this))
                    return _header;
                return _header ?? (_header = new ES_COLLAPSE_GOODS_NEW());

            }
            set
            {
                // An equal object leaves the cache intact. Only a change of type, or a change to
                // or from null, drops the reflected property cache so Properties re-reads the new
                // type.
                if (_header != null && value != null && _header.Equals(value))
                {
                    return;
                }
                if (_header == null && value == null)
                {
                    return;
                }
                if (_header == null || value == null || _header.GetType() != value.GetType())
                {
                    Properties.Clear();
                    _properties = null;
                }
                _header = value;
            }
        }

        /// <summary>
        /// One check state per grid row, indexed like the grid's rows. It is rebuilt only in the
        /// DataSource setter.
        /// </summary>
        private IList<ICheckState> _rowHeaders;
        /// <summary>
        /// These brushes are copied from the grid's default styles in the constructor, so later
        /// style changes do not reach the custom painting. They are disposed when the grid is
        /// disposed.
        /// </summary>
        private readonly Brush _bodyBackSelBrush;
        private readonly Brush _bodyForeSelBrush;
        private readonly Brush _headerBackBrush;
        private readonly Brush _headerForeBrush;
        private readonly Brush _bodyBackBrush;
        private readonly Brush _bodyForeBrush;
        /// <summary>
        /// State of the corner check box. Toggling it sets every row state and every CHECK_ value
        /// on all items and the header.
        /// </summary>
        private bool _topLeftHeaderCell;
        private readonly Pen _pen;
        private object _header;
        /// <summary>
        /// Full-column mode returns every row. Full-row mode returns the grid's own SelectedRows
        /// order. Other modes collect the distinct owning rows of the selected cells and sort them
        /// by index, so cells B3, A1 and C3 give rows 1 and 3.
        /// </summary>
        public DataGridViewRow[] SelectedRows
        {
            get
            {
                switch (DataGridView.SelectionMode)
                {
                    case DataGridViewSelectionMode.FullColumnSelect:
                        DataGridViewRow[] rows1 = new DataGridViewRow[DataGridView.Rows.Count];
                        DataGridView.Rows.CopyTo(rows1, 0);
                        return rows1;
                    case DataGridViewSelectionMode.FullRowSelect:
                        DataGridViewRow[] rows2 = new DataGridViewRow[DataGridView.SelectedRows.Count];
                        DataGridView.SelectedRows.CopyTo(rows2, 0);
                        return rows2;
                    default:
                        List<DataGridViewRow> list = new List<DataGridViewRow>();
                        foreach (DataGridViewCell cell in DataGridView.SelectedCells)
                        {
                            if (!list.Contains(cell.OwningRow))
                            {
                                list.Add(cell.OwningRow);
                            }
                        }

                        list.Sort(delegate(DataGridViewRow a, DataGridViewRow b) { return a.Index.CompareTo(b.Index); });

                        return list.ToArray();
                }
            }
        }
        /// <summary>
        /// Null when nothing is selected. Otherwise it is the first entry of SelectedRows, which is
        /// the lowest index except in full-row mode.
        /// </summary>
        public DataGridViewRow SelectedRow
        {
            get
            {
                DataGridViewRow[] rows = SelectedRows;
                if (rows == null || rows.Length < 1)
                {
                    return null;
                }
                return rows[0];
            }
        }
        /// <summary>
        /// The getter returns -1 on an empty selection. The setter clamps to the row range and
        /// selects that single row.
        /// </summary>
        public int MinSelectedRowIndex
        {
            get
            {
                DataGridViewRow[] rows = SelectedRows;
                if (rows.Length == 0)
                {
                    return -1;
                }
                var rowIndexes = rows.Select(x => x.Index).ToList();
                return rowIndexes.Min();
            }
            set
            {
                if (DataGridView.Rows.Count < 1)
                {
                    return;
                }
                int index = value;
                if (index < 0)
                {
                    index = 0;
                }
                if (index > DataGridView.Rows.Count - 1)
                {
                    index = DataGridView.Rows.Count - 1;
                }
                SelectRow(index);
            }
        }
        public int MaxSelectedRowIndex
        {
            get
            {
                DataGridViewRow[] rows = SelectedRows;
                // The added -1 makes Max return -1 for an empty selection instead of throwing.
                var rowIndexes = rows.Select(x => x.Index).ToList();
                rowIndexes.Add(-1);
                return rowIndexes.Max();
            }
            set
            {
                if (DataGridView.Rows.Count < 1)
                {
                    return;
                }
                int index = value;
                if (index < 0)
                {
                    index = 0;
                }
                if (index > DataGridView.Rows.Count - 1)
                {
                    index = DataGridView.Rows.Count - 1;
                }

                // With no selection, start is -1, and SelectRow clamps -1 to row 0.
                int start = MinSelectedRowIndex;
                if (!DataGridView.MultiSelect)
                {
                    SelectRow(index);
                    return;
                }
                if (start > index)
                {
                    return;
                }
                // Each SelectRow call clears the selected cells before selecting its own row.
                for (int i = start; i <= index; i++)
                {
                    SelectRow(i);
                }
            }
        }
        /// <summary>
        /// Built lazily from the current HeaderChecks type. Duplicate names, such as a property
        /// hidden by new, keep the first entry returned by reflection.
        /// </summary>
        private Dictionary<string, PropertyInfo> Properties
        {
            get
            {
                if (_properties == null)
                {
                    _properties = new Dictionary<string, PropertyInfo>();
                    PropertyInfo[] properties = HeaderChecks.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
                    foreach (PropertyInfo pi in properties)
                    {
                        if (!_properties.ContainsKey(pi.Name))
                        {
                            _properties.Add(pi.Name, pi);
                        }
                    }
                }
                return _properties;
            }
        }
        public void InvalidateSelectedRows()
        {
            DataGridViewRow[] rows = SelectedRows;
            foreach (DataGridViewRow row in rows)
            {
                DataGridView.InvalidateRow(row.Index);
            }
        }
        /// <summary>
        /// Sets only the row-header states. It does not touch the CHECK_ values on items, and it
        /// does not repaint.
        /// </summary>
        public void SetCheckedRows(bool isChecked)
        {
            foreach (ICheckState checkState in _rowHeaders)
            {
                checkState.Checked = isChecked;
            }
        }
        public DataGridViewCell GetTopLeftSelectedCell()
        {
            if (DataGridView.Rows.Count < 1 || DataGridView.Columns.Count < 1)
            {
                return null;
            }

            // The bottom-right cell serves as the starting minimum, so any selected cell earlier
            // in row-then-column order replaces it. With no selected cells, the bottom-right cell
            // itself is returned.
            DataGridViewCell min = DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[DataGridView.Columns.Count - 1];
            foreach (DataGridViewCell cell in DataGridView.SelectedCells)
            {
                if (cell.RowIndex < min.RowIndex || (cell.RowIndex == min.RowIndex && cell.ColumnIndex < min.ColumnIndex))
                {
                    min = cell;
                }
            }
            return min;
        }
        /// <summary>
        /// Keeps the column of the first selected cell, or column 0, clears the whole selection,
        /// and moves the current cell there. This raises CurrentCellChanged and therefore may raise
        /// CurrentRowChanged.
        /// </summary>
        public void SelectRow(int rowIndex)
        {
            if (DataGridView.Rows.Count < 1)
            {
                return;
            }
            if (rowIndex < 0)
            {
                rowIndex = 0;
            }
            if (rowIndex > DataGridView.Rows.Count - 1)
            {
                rowIndex = DataGridView.Rows.Count - 1;
            }

            int col = DataGridView.SelectedCells.Count > 0 ? DataGridView.SelectedCells[0].ColumnIndex : 0;
            foreach (DataGridViewCell cell in DataGridView.SelectedCells)
            {
                cell.Selected = false;
            }
            DataGridView.Rows[rowIndex].Cells[col].Selected = true;
            DataGridView.CurrentCell = DataGridView.Rows[rowIndex].Cells[col];
        }
        #region Handlers
        
        /// <summary>
        /// Space flips every selected cell that has a CHECK_ property to one common value taken
        /// from the top-left selected cell. For example, a top-left value of 0 sets all those cells
        /// to 1, and 1 sets them to 0.
        /// </summary>
        private void DataGridViewKeyDown(object sender, KeyEventArgs e)
        {
            if (!ColumnCheck || e.KeyCode != Keys.Space)
            {
                return;
            }
            DataGridViewCell min = GetTopLeftSelectedCell();
            if (min == null)
            {
                return;
            }
            string key = "CHECK_" + DataGridView.Columns[min.ColumnIndex].Name;
            if (!Properties.ContainsKey(key))
            {
                return;
            }

            // Assumes the bound source implements IList, with item order matching row indexes.
            object obj = ((IList)DataGridView.DataSource)[min.RowIndex];
            byte checkValue = (byte)Properties[key].GetValue(obj, null);

            // Values above 1 are left as they are, and the key press changes nothing.
            if (checkValue > 1)
            {
                return;
            }
            checkValue = checkValue == 0 ? (byte)1 : (byte)0;
            try
            {
                DataGridView.SuspendLayout();
                foreach (DataGridViewCell cell in DataGridView.SelectedCells)
                {
                    key = "CHECK_" + DataGridView.Columns[cell.ColumnIndex].Name;
                    if (!Properties.ContainsKey(key))
                    {
                        continue;
                    }
                    obj = ((IList)DataGridView.DataSource)[cell.RowIndex];

                    Properties[key].SetValue(obj, checkValue, null);
                    DataGridView.InvalidateCell(cell);
                }
            }
            finally
            {
                DataGridView.ResumeLayout();
            }
        }
        /// <summary>
        /// Handles four click targets: the corner cell, a row header, a column header, and a body
        /// cell. A click counts only on the drawn box: column cells accept X from 0 to 18, matching
        /// the image drawn at Left+2 with width 16, and row headers accept X from 10 to 26,
        /// matching the image at Left+10.
        /// </summary>
        private void DataGridViewCellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 && e.ColumnIndex >= 0)
            {
                // Sorting is restored first, so a header click outside the box still sorts.
                DataGridView.Columns[e.ColumnIndex].SortMode = DataGridViewColumnSortMode.Automatic;
            }

            if (!ColumnCheck && e.ColumnIndex >= 0)
            {
                return;
            }
            if (!RowCheck && e.ColumnIndex < 0)
            {
                return;
            }
            if (e.ColumnIndex >= 0 && e.X > 18 || (e.ColumnIndex < 0 && (e.X < 10 || e.X > 26)))
            {
                return;
            }

            if (e.RowIndex < 0 && e.ColumnIndex >= 0)
            {
                // Set before the mouse-up so this header click toggles the mark instead of sorting
                // the column.
                DataGridView.Columns[e.ColumnIndex].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            try
            {
                DataGridView.SuspendLayout();
                byte checkValue;
                if (e.RowIndex < 0 && e.ColumnIndex < 0)
                {
                    _topLeftHeaderCell = !_topLeftHeaderCell;
                    checkValue = _topLeftHeaderCell ? (byte)1 : (byte)0;
                    foreach (ICheckState state in _rowHeaders)
                    {
                        state.Checked = _topLeftHeaderCell;
                    }
                    foreach (object dataItem in (IList)DataGridView.DataSource)
                    {
                        foreach (KeyValuePair<string, PropertyInfo> keyValue in Properties)
                        {
                            if (keyValue.Key.StartsWith("CHECK_"))
                            {
                                keyValue.Value.SetValue(dataItem, checkValue, null);
                            }
                        }
                    }
                    foreach (KeyValuePair<string, PropertyInfo> keyValue in Properties)
                    {
                        if (keyValue.Key.StartsWith("CHECK_"))
                        {
                            keyValue.Value.SetValue(HeaderChecks, checkValue, null);
                        }
                    }
                    DataGridView.Invalidate();
                    return;
                }
                // A row-header click writes the new row state as 1 or 0 into every CHECK_ property
                // of that item.
                if (e.RowIndex >= 0 && e.ColumnIndex < 0)
                {
                    _rowHeaders[e.RowIndex].Checked = !_rowHeaders[e.RowIndex].Checked;
                    checkValue = _rowHeaders[e.RowIndex].Checked ? (byte)1 : (byte)0;
                    foreach (KeyValuePair<string, PropertyInfo> keyValue in Properties)
                    {
                        if (keyValue.Key.StartsWith("CHECK_"))
                        {
                            keyValue.Value.SetValue(((IList)DataGridView.DataSource)[e.RowIndex], checkValue, null);
                        }
                    }
                    DataGridView.InvalidateRow(e.RowIndex);
                    return;
                }

                string key = "CHECK_" + DataGridView.Columns[e.ColumnIndex].Name;
                if (!Properties.ContainsKey(key))
                {
                    return;
                }
                // A column-header click (row -1) toggles the header object, and the new value is
                // then copied to every item in that column. Any nonzero value toggles to 0.
                object obj = e.RowIndex < 0 ? HeaderChecks : ((IList)DataGridView.DataSource)[e.RowIndex];
                checkValue = (byte)Properties[key].GetValue(obj, null);
                checkValue = checkValue == 0 ? (byte)1 : (byte)0;
                Properties[key].SetValue(obj, checkValue, null);
                DataGridView.InvalidateCell(e.ColumnIndex, e.RowIndex);
                if (e.RowIndex < 0 && e.ColumnIndex >= 0)
                {
                    foreach (object @object in (IList)DataGridView.DataSource)
                    {
                        Properties[key].SetValue(@object, checkValue, null);
                    }
                    DataGridView.InvalidateColumn(e.ColumnIndex);
                }
            }
            finally
            {
                DataGridView.ResumeLayout();
            }
        }

        /// <summary>
        /// Static caches, so each image is decoded once and shared by every instance.
        /// </summary>
        private static Image _checkEmpty;
        private static Image _checkGreen;
        private static Image _checkBad;
        private static Image _plusGreen;
        private static Image _plusViolet;
        private static Image _minus;

        private static Image CheckEmptyImage
        {
            get { return _checkEmpty ?? (_checkEmpty = GetStringAsImage(CheckEmptyString)); }
        }
        public static Image CheckGreenImage
        {
            get { return _checkGreen ?? (_checkGreen = GetStringAsImage(CheckGreenString)); }
        }
        public static Image CheckBadImage
        {
            get { return _checkBad ?? (_checkBad = GetStringAsImage(CheckBadString)); }
        }
        private static Image PlusGreenImage
        {
            get { return _plusGreen ?? (_plusGreen = GetStringAsImage(PlusGreenString)); }
        }
        private static Image PlusVioletImage
        {
            get { return _plusViolet ?? (_plusViolet = GetStringAsImage(PlusVioletString)); }
        }
        private static Image MinusImage
        {
            get { return _minus ?? (_minus = GetStringAsImage(MinusString)); }
        }

        /// <summary>
        /// Decodes the base64 text to bytes and builds an image from a temporary stream.
        /// </summary>
        private static Image GetStringAsImage(string resourceString)
        {
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(resourceString)))
            {
                return Image.FromStream(ms);
            }
        }
        
        /// <summary>
        /// Draws every column cell, headers included, and sets Handled so the default painting is
        /// skipped. The background is filled one pixel short, and a gray line is drawn along the
        /// bottom and right edges to form the grid. For a 22-pixel-high cell, the 16-pixel image
        /// top is Top + (22 - 16) / 2 - 1 = Top + 2.
        /// </summary>
        private void DataGridViewCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex < 0)
            {
                return;
            }
            string value = e.Value != null ? e.Value.ToString() : "";
            // DateTime.MinValue is shown as an empty cell.
            if (e.Value is DateTime && (DateTime)e.Value == DateTime.MinValue)
            {
                value = "";
            }

            // Text and STATE images start 20 pixels in when the check box occupies the left edge,
            // and 2 pixels in otherwise.
            int start = ColumnCheck && DataGridView.Columns[e.ColumnIndex].Name != "STATE" ? 20 : 2;
            string key = "CHECK_" + DataGridView.Columns[e.ColumnIndex].Name;
            bool isSelectedCell = e.RowIndex >= 0 && DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected;
            Brush backBrush = e.RowIndex < 0 ? _headerBackBrush : isSelectedCell ? _bodyBackSelBrush : _bodyBackBrush;
            Brush foreBrush = e.RowIndex < 0 ? _headerForeBrush : isSelectedCell ? _bodyForeSelBrush : _bodyForeBrush;
            object obj = e.RowIndex < 0 ? HeaderChecks : ((IList)DataGridView.DataSource)[e.RowIndex];

            e.Handled = true;

            e.Graphics.FillRectangle(backBrush, e.CellBounds.Left, e.CellBounds.Top, e.CellBounds.Right - e.CellBounds.Left - 1, e.CellBounds.Bottom - e.CellBounds.Top - 1);
            e.Graphics.DrawLines(_pen, new[]
                                           {
                                               new Point(e.CellBounds.Left, e.CellBounds.Bottom - 1),
                                               new Point(e.CellBounds.Right - 1, e.CellBounds.Bottom - 1),
                                               new Point(e.CellBounds.Right - 1, e.CellBounds.Top)
                                           });

            byte checkValue;
            if (!Properties.ContainsKey(key))
            {
                checkValue = 0;
            }
            else
            {
                checkValue = (byte)Properties[key].GetValue(obj, null);
            }
            // The header value is doubled before the image is chosen: header 1 becomes 2, which
            // shows CheckGreenImage, while a body value of 1 shows CheckBadImage.
            if (obj == HeaderChecks)
            {
                checkValue = Convert.ToByte(Convert.ToInt32(checkValue) * 2);
            }

            // STATE and COMMENT columns get no check box even when ColumnCheck is on.
            if (ColumnCheck && DataGridView.Columns[e.ColumnIndex].Name != "STATE" && DataGridView.Columns[e.ColumnIndex].Name != "COMMENT")
            {
                e.Graphics.DrawImage(GetImage(checkValue), e.CellBounds.Left + 2, e.CellBounds.Top + (e.CellBounds.Bottom - e.CellBounds.Top - 16) / 2 - 1, 16, 16);
            }

            // отрисовка значений или стейта
            if (DataGridView.Columns[e.ColumnIndex].Name == "STATE")
            {
                if (e.RowIndex >= 0)
                {
                    e.Graphics.DrawImage(GetImage(value), e.CellBounds.Left + start, e.CellBounds.Top + (e.CellBounds.Bottom - e.CellBounds.Top - 16) / 2 - 1, 16, 16);
                }
            }
            else
            {
                if (e.RowIndex >= 0 && (DataGridView.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn || DataGridView.Columns[e.ColumnIndex].CellTemplate.GetType() == typeof(DataGridViewCheckBoxCell)))
                {
                    // A bool column value is drawn through the same image map: true becomes 2 and
                    // false or null becomes 0.
                    checkValue = (byte)(e.Value != null && (bool)e.Value ? 2 : 0);
                    e.Graphics.DrawImage(GetImage(checkValue), e.CellBounds.Left + start, e.CellBounds.Top + (e.CellBounds.Bottom - e.CellBounds.Top - 16) / 2 - 1, 16, 16);
                }
                else
                {
                    float height = e.Graphics.MeasureString(value, DataGridView.Font).Height;
                    if (e.RowIndex < 0 || !FieldsNotPrint.Contains(DataGridView.Columns[e.ColumnIndex].Name))
                    {
                        // Centers the text vertically using its measured height. For a 22-pixel
                        // cell and 13-pixel text, the text starts at Top + 4.5.
                        e.Graphics.DrawString(value, DataGridView.Font, foreBrush, new RectangleF(e.CellBounds.Left + start, e.CellBounds.Top + (e.CellBounds.Bottom - e.CellBounds.Top - height) / 2, e.CellBounds.Right - e.CellBounds.Left - start, height));
                    }
                }
            }
            e.Graphics.Flush();
        }

        /// <summary>
        /// Maps a check value to an image: 1 to CheckBadImage, 2 to CheckGreenImage, and anything
        /// else, including 0, to CheckEmptyImage.
        /// </summary>
        private static Image GetImage(int state)
        {
            switch (state)
            {
                case 1:
                    return CheckBadImage;
                case 2:
                    return CheckGreenImage;
                default:
                    return CheckEmptyImage;
            }
        }
        /// <summary>
        /// Maps a STATE cell's text to an image: "RISK" and "OK" get their own images, and any
        /// other text, including empty, gets MinusImage.
        /// </summary>
        private static Image GetImage(string state)
        {
            switch (state)
            {
                case "RISK":
                    return PlusVioletImage;
                case "OK":
                    return PlusGreenImage;
                default:
                    return MinusImage;
            }
        }
        /// <summary>
        /// After each row paints, draws that row's header box and redraws the corner box, so the
        /// corner image is refreshed together with every visible row. Box states map to image 2
        /// when checked and 0 otherwise.
        /// </summary>
        private void DataGridViewRowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            if (!RowCheck)
            {
                return;
            }
            int start = _rowHeaders[e.RowIndex].Checked ? 2 : 0;
            e.Graphics.DrawImage(GetImage(start), e.RowBounds.Left + 10, e.RowBounds.Top + (e.RowBounds.Bottom - e.RowBounds.Top - 16) / 2 - 1, 16, 16);

            start = _topLeftHeaderCell ? 2 : 0;
            e.Graphics.DrawImage(GetImage(start), DataGridView.TopLeftHeaderCell.ContentBounds.Left + 10, (DataGridView.ColumnHeadersHeight - 16) / 2 - 1, 16, 16);
        }
        /// <summary>
        /// Brushes and the pen are released with the grid rather than in Dispose, since the
        /// painting handlers belong to the grid.
        /// </summary>
        private void DataGridViewDisposed(object sender, EventArgs e)
        {
            _bodyBackSelBrush.Dispose();
            _bodyForeSelBrush.Dispose();
            _headerBackBrush.Dispose();
            _headerForeBrush.Dispose();
            _bodyBackBrush.Dispose();
            _bodyForeBrush.Dispose();
            _pen.Dispose();
        }

        /// <summary>
        /// The last row index reported through CurrentRowChanged, with -1 meaning no current cell.
        /// </summary>
        private int _currentRowIndex = -1;

        private void DataGridViewCurrentCellChanged(object sender, EventArgs e)
        {
            int currentRowIndex = DataGridView.CurrentCell != null ? DataGridView.CurrentCell.RowIndex : -1;
            if (currentRowIndex == _currentRowIndex) return;
            _currentRowIndex = currentRowIndex;
            if (CurrentRowChanged != null) CurrentRowChanged(this, EventArgs.Empty);
        }
        #endregion
        /// <summary>
        /// Swaps the grid for the wait picture (blank). DoEvents lets the swap paint before the
        /// caller's blocking work starts, and can also run other queued input meanwhile.
        /// </summary>
        public void StartWaiting()
        {
            table.Visible = true;
            base.DataGridView.Visible = false;
            Application.DoEvents();
        }
        /// <summary>
        /// Restores the grid over the wait picture. DoEvents lets the swap repaint at once.
        /// </summary>
        public void StopWaiting()
        {
            table.Visible = false;
            base.DataGridView.Visible = true;

            Application.DoEvents();
        }
        
        public TableEditorCollapse()
        {
            // InitializeComponent must run first, because the handlers and picture setup below use
            // the panels, table and picture it creates.
            InitializeComponent();
            DataGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // The grid is 5 pixels shorter than the control.
            DataGridView.Size = new Size(Size.Width, Size.Height - 5);
            DataGridView.BorderStyle = BorderStyle.None;
            DataGridView.Location = new Point(0, 0);
            DataGridView.GridColor = Color.FromKnownColor(KnownColor.ActiveBorder);
            // SendToBack places the grid below the one-pixel border panels and the wait table, so
            // they stay on top.
            DataGridView.SendToBack();
            DataGridView.KeyDown += DataGridViewKeyDown;
            DataGridView.Disposed += DataGridViewDisposed;
            DataGridView.RowPostPaint += DataGridViewRowPostPaint;
            DataGridView.CellPainting += DataGridViewCellPainting;
            DataGridView.CellMouseDown += DataGridViewCellMouseDown;
            // Repainting the grid also repaints the bottom border panel.
            DataGridView.Invalidated += (senderHandler, eventHandler) => panelBottom.Invalidate();
            DataGridView.CurrentCellChanged += DataGridViewCurrentCellChanged;
            // The stream is kept open for the control's lifetime because an image loaded from a
            // stream needs that stream while it is used (a GIF reads its frames from it). It is
            // closed in Dispose.
            waitImageStream = new MemoryStream(Convert.FromBase64String(WaitString));
            picture.Image = Image.FromStream(waitImageStream);

            _headerBackBrush = new SolidBrush(DataGridView.ColumnHeadersDefaultCellStyle.BackColor);
            _headerForeBrush = new SolidBrush(DataGridView.ColumnHeadersDefaultCellStyle.ForeColor);
            _bodyBackSelBrush = new SolidBrush(DataGridView.DefaultCellStyle.SelectionBackColor);
            _bodyForeSelBrush = new SolidBrush(DataGridView.DefaultCellStyle.SelectionForeColor);
            _bodyBackBrush = new SolidBrush(DataGridView.DefaultCellStyle.BackColor);
            _bodyForeBrush = new SolidBrush(DataGridView.DefaultCellStyle.ForeColor);
            _pen = new Pen(Color.FromKnownColor(KnownColor.GrayText), 1f);
        }

        /// <summary>
        /// Disposes the designer components and the wait stream before the base control, which
        /// disposes its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                waitImageStream.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// One-pixel gray panels docked to each edge, which serve as the control's border.
        /// </summary>
        private Panel panelTop;
        private Panel panelBottom;
        private Panel panelLeft;
        private Panel panelRight;
        /// <summary>
        /// A 3 by 3 layout whose fixed 32-by-32 centre cell holds the wait picture. It stays hidden
        /// until StartWaiting.
        /// </summary>
        private TableLayoutPanel table;
        private PictureBox picture;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelTop = new System.Windows.Forms.Panel();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.panelRight = new System.Windows.Forms.Panel();
            this.table = new System.Windows.Forms.TableLayoutPanel();
            this.picture = new System.Windows.Forms.PictureBox();
            this.table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picture)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.Color.Gray;
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 25);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(396, 1);
            this.panelTop.TabIndex = 0;
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.Color.Gray;
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 176);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(396, 1);
            this.panelBottom.TabIndex = 1;
            // 
            // panelLeft
            // 
            this.panelLeft.BackColor = System.Drawing.Color.Gray;
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft.Location = new System.Drawing.Point(0, 26);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(1, 150);
            this.panelLeft.TabIndex = 2;
            // 
            // panelRight
            // 
            this.panelRight.BackColor = System.Drawing.Color.Gray;
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight.Location = new System.Drawing.Point(395, 26);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(1, 150);
            this.panelRight.TabIndex = 3;
            // 
            // table
            // 
            this.table.BackColor = System.Drawing.SystemColors.Window;
            this.table.ColumnCount = 3;
            this.table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.table.Controls.Add(this.picture, 1, 1);
            this.table.Dock = System.Windows.Forms.DockStyle.Fill;
            this.table.Location = new System.Drawing.Point(0, 25);
            this.table.Margin = new System.Windows.Forms.Padding(0);
            this.table.Name = "table";
            this.table.RowCount = 3;
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.table.Size = new System.Drawing.Size(396, 152);
            this.table.TabIndex = 0;
            this.table.Visible = false;
            // 
            // picture
            // 
            this.picture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picture.Location = new System.Drawing.Point(182, 60);
            this.picture.Margin = new System.Windows.Forms.Padding(0);
            this.picture.Name = "picture";
            this.picture.Size = new System.Drawing.Size(32, 32);
            this.picture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picture.TabIndex = 0;
            this.picture.TabStop = false;
            // 
            // TableEditorCollapse
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.panelLeft);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.table);
            this.Name = "TableEditorCollapse";
            this.Controls.SetChildIndex(this.table, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.panelBottom, 0);
            this.Controls.SetChildIndex(this.panelLeft, 0);
            this.Controls.SetChildIndex(this.panelRight, 0);
            this.table.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}
