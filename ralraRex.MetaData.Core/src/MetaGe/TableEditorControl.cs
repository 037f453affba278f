/*
 * Wraps a DataGridViewEx bound through a BindingSource and adds metadata-driven columns, sorting,
 * saved layout, typed search, row numbers and a context menu. Columns come from Initialize when a
 * MetaTableEditor is given. Otherwise the DataSource setter builds them by reflection over the row
 * type, so Initialize should run before rows are assigned. The chosen sort property and direction
 * are kept in fields and applied again on every DataSource assignment. The disabled flag is
 * checked by the edit handler and by both menu paths. Column width and order are written to the
 * registry through Utils, keyed by mnemocode, whenever the description allows it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace ralraRex.MetaData.Core.MetaGe
{
    /// <summary>
    /// Таблица редактора строк документа: показывает список объектов (DataSource) через
    /// BindingSource. Колонки задаёт описание MetaTableEditor (Initialize), а без него - свойства
    /// строки, отмеченные TableField или GridAttribute, с заголовком из GridAttribute или
    /// DisplayName.
    /// </summary>
    public class TableEditorControl : UserControl
    {
        private readonly DataGridViewEx dataGridView;
        private readonly BindingSource bindingSource;
        private readonly ContextMenuStrip contextMenuGrid;
        private readonly ToolStripMenuItem menuAddRow;
        private readonly ToolStripMenuItem menuDelRow;
        private MetaTableEditor metaTableEditor;
        private string mnemocode;
        /// <summary>
        /// Typed search, sorting and header-click sorting are on by default; each can be turned off
        /// separately.
        /// </summary>
        private bool searchingEnabled = true;
        private CharacterCasing columnHeaderCharacterCasing = CharacterCasing.Normal;
        private bool doNotUseCustomRowHeader;
        private bool supportsSorting = true;
        private bool enableInteractiveSorting = true;
        private bool disabled;
        /// <summary>
        /// Null until Sort first succeeds. While it is null, ApplySort does nothing.
        /// </summary>
        private string sortProperty;
        private ListSortDirection sortDirection;
        /// <summary>
        /// Buffer and timestamp for typed search. A keystroke more than a second after the last one
        /// starts a new buffer.
        /// </summary>
        private string searchText = string.Empty;
        private DateTime lastSearchKey = DateTime.MinValue;

        public TableEditorControl()
        {
            bindingSource = new BindingSource();
            dataGridView = new DataGridViewEx();
            contextMenuGrid = new ContextMenuStrip();
            menuAddRow = new ToolStripMenuItem("Добавить строку");
            menuDelRow = new ToolStripMenuItem("Удалить строку");
            contextMenuGrid.Items.Add(menuAddRow);
            contextMenuGrid.Items.Add(menuDelRow);
            // The handlers check disabled again, so the commands are not raised on a read-only
            // table even if the menu is reached some other way.
            menuAddRow.Click += delegate { if (ContextMenuAddRow != null && !disabled) ContextMenuAddRow(); };
            menuDelRow.Click += delegate { if (ContextMenuDelRow != null && !disabled) ContextMenuDelRow(); };
            contextMenuGrid.Opening += ContextMenuGrid_Opening;

            dataGridView.Dock = DockStyle.Fill;
            // No columns are generated automatically; they come only from Initialize or
            // BuildColumnsFromItemType.
            dataGridView.AutoGenerateColumns = false;
            // With no new-row placeholder, RowCount equals the number of bound items, which typed
            // search and row numbering depend on.
            dataGridView.AllowUserToAddRows = false;
            dataGridView.AllowUserToDeleteRows = false;
            dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridView.ContextMenuStrip = contextMenuGrid;
            dataGridView.DataSource = bindingSource;
            dataGridView.CellBeginEdit += DataGridView_CellBeginEdit;
            dataGridView.CellEndEdit += DataGridView_CellEndEdit;
            dataGridView.ColumnHeaderMouseClick += DataGridView_ColumnHeaderMouseClick;
            dataGridView.RowPostPaint += DataGridView_RowPostPaint;
            dataGridView.KeyPress += DataGridView_KeyPress;
            // Any change the user makes to width or order is saved at once. SaveLayout ignores
            // changes made while a layout is being restored.
            dataGridView.ColumnWidthChanged += delegate { SaveLayout(); };
            dataGridView.ColumnDisplayIndexChanged += delegate { SaveLayout(); };
            Controls.Add(dataGridView);
        }

        #region События

        /// <summary>
        /// Перед правкой ячейки; Cancel запрещает правку.
        /// </summary>
        public event DataGridViewCellCancelEventHandler GridCellBeginEdit;

        /// <summary>
        /// После правки ячейки.
        /// </summary>
        public event DataGridViewCellEventHandler GridCellEndEdit;

        /// <summary>
        /// Команда контекстного меню «Добавить строку».
        /// </summary>
        public event ContextMenuDelegate ContextMenuAddRow;

        /// <summary>
        /// Команда контекстного меню «Удалить строку».
        /// </summary>
        public event ContextMenuDelegate ContextMenuDelRow;

        #endregion

        #region Свойства

        /// <summary>
        /// Загрузчик форм плагинов клиента (по коду плагина); клиент задаёт его при запуске
        /// (MetaData.Client, AppManager).
        /// </summary>
        public static Func<string, IPluginForm> PluginViewLoader { get; set; }

        /// <summary>
        /// Форма плагина с кодом mnemocode (ещё не показанная), через загрузчик клиента: её
        /// таблицы отдают строки этого редактора контроллерам.
        /// </summary>
        public IPluginForm GetPluginView(string mnemocode)
        {
            // Throws InvalidOperationException when no loader has been set.
            if (PluginViewLoader == null)
                throw new InvalidOperationException("Не задан загрузчик форм плагинов");
            return PluginViewLoader(mnemocode);
        }

        [Browsable(false)]
        public DataGridView DataGridView
        {
            get { return dataGridView; }
        }

        [Browsable(false)]
        public BindingSource BindingSource
        {
            get { return bindingSource; }
        }

        [Browsable(false)]
        public ContextMenuStrip ContextMenuGrid
        {
            get { return contextMenuGrid; }
        }

        /// <summary>
        /// Список строк (объектов или таблица данных).
        /// </summary>
        [Browsable(false), DefaultValue(null)]
        public object DataSource
        {
            get { return bindingSource.DataSource; }
            set
            {
                // Columns are rebuilt from the row type only when no metadata description was
                // given. The saved sort is then applied to the new list.
                bindingSource.DataSource = value;
                if (metaTableEditor == null)
                    BuildColumnsFromItemType();
                ApplySort();
            }
        }

        /// <summary>
        /// Строки таблицы как список.
        /// </summary>
        [Browsable(false), DefaultValue(null)]
        public IList ObjectList
        {
            // Returns null when the source is not an IList, for example a DataTable placed in the
            // binding source.
            get { return bindingSource.DataSource as IList; }
            set { DataSource = value; }
        }

        /// <summary>
        /// Код описания таблицы в метаданных.
        /// </summary>
        [DefaultValue(null)]
        public string Mnemocode
        {
            get { return mnemocode; }
            set { mnemocode = value; }
        }

        /// <summary>
        /// Набор текста в таблице ищет строку, у которой значение текущей колонки начинается с
        /// набранного.
        /// </summary>
        [DefaultValue(true)]
        public bool SearchingEnabled
        {
            get { return searchingEnabled; }
            set { searchingEnabled = value; }
        }

        /// <summary>
        /// Регистр заголовков колонок.
        /// </summary>
        [DefaultValue(CharacterCasing.Normal)]
        public CharacterCasing ColumnHeaderCharacterCasing
        {
            get { return columnHeaderCharacterCasing; }
            set
            {
                columnHeaderCharacterCasing = value;
                // Applies the new casing to the header text currently shown. Switching back to
                // Normal therefore leaves upper- or lower-cased headers unchanged.
                foreach (DataGridViewColumn column in dataGridView.Columns)
                    column.HeaderText = ApplyCasing(column.HeaderText);
            }
        }

        /// <summary>
        /// Не выводить номера строк в заголовках строк.
        /// </summary>
        [DefaultValue(false)]
        public bool DoNotUseCustomRowHeader
        {
            get { return doNotUseCustomRowHeader; }
            set
            {
                doNotUseCustomRowHeader = value;
                dataGridView.Invalidate();
            }
        }

        /// <summary>
        /// Строки можно упорядочивать (методом Sort и щелчком по заголовку).
        /// </summary>
        [DefaultValue(true)]
        public bool SupportsSorting
        {
            get { return supportsSorting; }
            set { supportsSorting = value; }
        }

        /// <summary>
        /// Щелчок по заголовку колонки упорядочивает строки.
        /// </summary>
        [DefaultValue(true)]
        public bool EnableInteractiveSorting
        {
            get { return enableInteractiveSorting; }
            set { enableInteractiveSorting = value; }
        }

        /// <summary>
        /// Таблица только для чтения: правка и команды меню запрещены.
        /// </summary>
        [DefaultValue(false)]
        public bool Disabled
        {
            get { return disabled; }
            set
            {
                disabled = value;
                // Also makes the grid itself read-only. DataGridView_CellBeginEdit and the menu
                // check the same flag.
                dataGridView.ReadOnly = value;
            }
        }

        /// <summary>
        /// Номер текущей строки; -1, если строк нет.
        /// </summary>
        [Browsable(false)]
        public int CurrentRowIndex
        {
            // Position can stay 0 when the list is empty, so the count check is what turns that
            // case into -1.
            get { return bindingSource.Count == 0 ? -1 : bindingSource.Position; }
            set
            {
                // Out-of-range values, including -1, are ignored and leave the position as it was.
                if (value >= 0 && value < bindingSource.Count)
                    bindingSource.Position = value;
            }
        }

        #endregion

        #region Методы

        /// <summary>
        /// Колонки по описанию таблицы в метаданных.
        /// </summary>
        public void Initialize(MetaTableEditor metaTableEditor)
        {
            // Stored before the columns are rebuilt, because the DataSource setter and SaveLayout
            // later test this field.
            this.metaTableEditor = metaTableEditor;
            dataGridView.Columns.Clear();
            if (metaTableEditor == null)
            {
                // A null description means columns come from the current row type, as when
                // DataSource is set without Initialize.
                BuildColumnsFromItemType();
                return;
            }
            // The description's mnemocode replaces any value set earlier and becomes part of the
            // registry keys for the saved layout.
            mnemocode = metaTableEditor.Mnemocode;
            foreach (MetaGeColumn metaColumn in metaTableEditor.Columns)
            {
                DataGridViewColumn column = metaColumn.GetColumn();
                column.HeaderText = ApplyCasing(column.HeaderText);
                // Programmatic mode keeps the grid from sorting on its own and still lets Sort
                // draw the sort arrows.
                column.SortMode = DataGridViewColumnSortMode.Programmatic;
                dataGridView.Columns.Add(column);
            }
            // The layout is restored only after every column has been added, because display
            // indexes are checked against the final column count.
            if (metaTableEditor.SaveSettings)
                RestoreLayout();
        }

        /// <summary>
        /// Колонка по имени свойства строки; null, если такой нет.
        /// </summary>
        public DataGridViewColumn GetColumn(string propertyName)
        {
            foreach (DataGridViewColumn column in dataGridView.Columns)
            {
                // Matches either the bound property or the column name, ignoring case, and returns
                // the first column that fits.
                if (string.Equals(column.DataPropertyName, propertyName, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(column.Name, propertyName, StringComparison.OrdinalIgnoreCase))
                    return column;
            }
            return null;
        }

        /// <summary>
        /// Текущий объект строки; null, если строк нет.
        /// </summary>
        public object FocusedItem()
        {
            return bindingSource.Count == 0 ? null : bindingSource.Current;
        }

        /// <summary>
        /// Перечитывает строки из списка, сохраняя текущую строку.
        /// </summary>
        public void RefreshData()
        {
            int position = bindingSource.Position;
            // False tells the binding source the item schema is unchanged; it only re-reads the
            // values.
            bindingSource.ResetBindings(false);
            // The old position is restored only if the list still has that many rows after the
            // refresh.
            if (position >= 0 && position < bindingSource.Count)
                bindingSource.Position = position;
            dataGridView.Invalidate();
        }

        /// <summary>
        /// Перечитывает строки и делает текущей первую из items.
        /// </summary>
        public void RefreshGrid(IEnumerable items)
        {
            bindingSource.ResetBindings(false);
            if (items == null)
                return;
            // The first item that is still in the list becomes current. Items no longer present
            // are skipped, and if none are found the position is left alone.
            foreach (object item in items)
            {
                int index = bindingSource.IndexOf(item);
                if (index >= 0)
                {
                    bindingSource.Position = index;
                    break;
                }
            }
        }

        /// <summary>
        /// Упорядочивает строки по свойству; список объектов упорядочивается на месте.
        /// </summary>
        public void Sort(string propertyName, ListSortDirection direction)
        {
            // When sorting is off, or no property is given, the call is ignored and the previous
            // sort stays recorded.
            if (!supportsSorting || string.IsNullOrEmpty(propertyName))
                return;
            sortProperty = propertyName;
            sortDirection = direction;
            ApplySort();
            foreach (DataGridViewColumn column in dataGridView.Columns)
            {
                // Only columns bound to the sorted property show an arrow; all others are cleared.
                column.HeaderCell.SortGlyphDirection = string.Equals(column.DataPropertyName, propertyName, StringComparison.OrdinalIgnoreCase)
                    ? (direction == ListSortDirection.Ascending ? SortOrder.Ascending : SortOrder.Descending)
                    : SortOrder.None;
            }
        }

        #endregion

        #region Внутреннее

        /// <summary>
        /// Set during RestoreLayout, so the width and order changes it makes do not trigger
        /// SaveLayout.
        /// </summary>
        private bool restoringLayout;

        /// <summary>
        /// Запоминает ширину и порядок колонок пользователя (если это разрешено описанием).
        /// </summary>
        private void SaveLayout()
        {
            // Saving needs a description that allows it and a mnemocode to build the key from.
            if (restoringLayout || metaTableEditor == null || !metaTableEditor.SaveSettings || string.IsNullOrEmpty(mnemocode))
                return;
            foreach (DataGridViewColumn column in dataGridView.Columns)
                Utils.RegistrySave(LayoutKey(column), string.Format("{0};{1}", column.Width, column.DisplayIndex));
        }

        private void RestoreLayout()
        {
            if (string.IsNullOrEmpty(mnemocode))
                return;
            restoringLayout = true;
            try
            {
                foreach (DataGridViewColumn column in dataGridView.Columns)
                {
                    string saved = Utils.RegistryLoad(LayoutKey(column));
                    if (string.IsNullOrEmpty(saved))
                        continue;
                    string[] parts = saved.Split(';');
                    // Each value is applied only if valid: a width below the column minimum is
                    // skipped, and so is a display index outside 0 to Count-1. For example, 80;1
                    // on a three-column grid with minimum 5 sets width 80 and position 1.
                    int width = Utils.GetInt(parts[0]);
                    if (width >= column.MinimumWidth)
                        column.Width = width;
                    if (parts.Length > 1)
                    {
                        int index = Utils.GetInt(parts[1]);
                        if (index >= 0 && index < dataGridView.Columns.Count)
                            column.DisplayIndex = index;
                    }
                }
            }
            finally
            {
                restoringLayout = false;
            }
        }

        private string LayoutKey(DataGridViewColumn column)
        {
            // Keys combine the table mnemocode and the column name, for example
            // TableEditor$Orders$Price, so tables and their columns never share an entry.
            return string.Format("TableEditor${0}${1}", mnemocode, column.Name);
        }

        private void ApplySort()
        {
            if (sortProperty == null)
                return;
            // A source that can sort itself, such as a DataView, gets a sort string like Price
            // DESC, and the sort is left to it.
            if (bindingSource.SupportsSorting)
            {
                bindingSource.Sort = sortProperty + (sortDirection == ListSortDirection.Ascending ? " ASC" : " DESC");
                return;
            }
            IList list = bindingSource.List;
            // Otherwise the list is reordered in place. Fewer than two items, read-only lists and
            // fixed-size lists such as arrays are left as they are.
            if (list == null || list.Count < 2 || list.IsReadOnly || list.IsFixedSize)
                return;
            // The current item is kept so it can be made current again after the rows move.
            object current = bindingSource.Count > 0 ? bindingSource.Current : null;
            List<object> items = new List<object>();
            foreach (object item in list)
                items.Add(item);
            PropertyDescriptor property = null;
            foreach (object item in items)
            {
                if (item != null)
                {
                    // The property is looked up on the first non-null item, ignoring case. If none
                    // is found, the list is left unsorted.
                    property = TypeDescriptor.GetProperties(item).Find(sortProperty, true);
                    break;
                }
            }
            if (property == null)
                return;
            int sign = sortDirection == ListSortDirection.Ascending ? 1 : -1;
            List<object> sorted = new List<object>(items);
            // Устойчивая сортировка: равные значения сохраняют прежний порядок.
            sorted.Sort((a, b) =>
            {
                // A null item compares as a null value, and Comparer.Default places nulls before
                // all other values, so nulls come first in ascending order.
                int result = Comparer.Default.Compare(a == null ? null : property.GetValue(a), b == null ? null : property.GetValue(b));
                // Ties are broken by position in the snapshot, so equal values keep their order.
                // For example, two rows with price 5 at positions 0 and 3 stay in that order.
                return result != 0 ? sign * result : items.IndexOf(a).CompareTo(items.IndexOf(b));
            });
            bool raise = bindingSource.RaiseListChangedEvents;
            // List change events are switched off while the items are written back one by one, so
            // bound views do not react to each assignment. A single ResetBindings afterwards
            // refreshes the grid.
            bindingSource.RaiseListChangedEvents = false;
            try
            {
                for (int i = 0; i < sorted.Count; i++)
                    list[i] = sorted[i];
            }
            finally
            {
                bindingSource.RaiseListChangedEvents = raise;
            }
            bindingSource.ResetBindings(false);
            if (current != null)
                bindingSource.Position = bindingSource.IndexOf(current);
        }

        /// <summary>
        /// Колонки по свойствам типа строки, отмеченным TableField, в порядке объявления.
        /// </summary>
        private void BuildColumnsFromItemType()
        {
            Type itemType = ItemType();
            // If no row type can be found, or it is plain object, the existing columns are left
            // untouched, because Clear comes after this check.
            if (itemType == null || itemType == typeof(object))
                return;
            dataGridView.Columns.Clear();
            if (typeof(System.Data.DataRowView).IsAssignableFrom(itemType))
            {
                // For data views, each table column becomes one grid column, with its caption as
                // the header.
                System.Data.DataView view = bindingSource.List as System.Data.DataView;
                if (view == null)
                    return;
                foreach (System.Data.DataColumn dataColumn in view.Table.Columns)
                    dataGridView.Columns.Add(CreateColumn(dataColumn.ColumnName, dataColumn.Caption, dataColumn.DataType));
                return;
            }
            foreach (PropertyInfo property in itemType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Write-only properties and indexers cannot be shown as cells, so they are
                // skipped.
                if (!property.CanRead || property.GetIndexParameters().Length > 0)
                    continue;
                GridAttribute grid = (GridAttribute)Attribute.GetCustomAttribute(property, typeof(GridAttribute), true);
                // Only properties marked with GridAttribute or TableField become columns.
                if (grid == null && !Attribute.IsDefined(property, typeof(TableField), true))
                    continue;
                string caption = property.Name;
                DisplayNameAttribute displayName = (DisplayNameAttribute)Attribute.GetCustomAttribute(property, typeof(DisplayNameAttribute), true);
                if (displayName != null && !string.IsNullOrEmpty(displayName.DisplayName))
                    caption = displayName.DisplayName;
                // Caption priority: GridAttribute.Caption first, then a non-empty DisplayName,
                // then the property name.
                if (grid != null && grid.Caption != null)
                    caption = grid.Caption;
                DataGridViewColumn column = CreateColumn(property.Name, caption, property.PropertyType);
                // A property without a setter, or one that GridAttribute marks read-only, gives a
                // read-only column.
                column.ReadOnly = !property.CanWrite || (grid != null && grid.ReadOnly);
                dataGridView.Columns.Add(column);
            }
        }

        private DataGridViewColumn CreateColumn(string propertyName, string caption, Type type)
        {
            // Nullable types are unwrapped, so bool? gets a checkbox and decimal? gets the number
            // format, like their plain types.
            Type valueType = Nullable.GetUnderlyingType(type) ?? type;
            DataGridViewColumn column = valueType == typeof(bool) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
            column.Name = propertyName;
            column.DataPropertyName = propertyName;
            column.HeaderText = ApplyCasing(caption);
            column.SortMode = DataGridViewColumnSortMode.Programmatic;
            if (valueType == typeof(decimal))
            {
                // Decimals show two decimals with group separators and are right-aligned. Dates
                // show day, month and year only.
                column.DefaultCellStyle.Format = "N2";
                column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            }
            else if (valueType == typeof(DateTime))
            {
                column.DefaultCellStyle.Format = "dd.MM.yyyy";
            }
            return column;
        }

        private Type ItemType()
        {
            IList list = bindingSource.List;
            if (list == null)
                return null;
            // Rows of a DataView are exposed as DataRowView.
            if (list is System.Data.DataView)
                return typeof(System.Data.DataRowView);
            // A typed int indexer, such as List<T>, gives the row type even when the list is
            // empty.
            PropertyInfo indexer = list.GetType().GetProperty("Item", new[] { typeof(int) });
            if (indexer != null && indexer.PropertyType != typeof(object))
                return indexer.PropertyType;
            // For an untyped list, the runtime type of the first element is used. An empty list or
            // a null first element gives null, so no columns are built.
            return list.Count > 0 && list[0] != null ? list[0].GetType() : null;
        }

        private string ApplyCasing(string text)
        {
            if (text == null)
                return null;
            switch (columnHeaderCharacterCasing)
            {
                case CharacterCasing.Upper:
                    // ToUpper and ToLower use the current culture.
                    return text.ToUpper();
                case CharacterCasing.Lower:
                    return text.ToLower();
                default:
                    return text;
            }
        }

        private void ContextMenuGrid_Opening(object sender, CancelEventArgs e)
        {
            // A menu item shows only when something subscribes to its event. Delete is also
            // disabled when there are no rows.
            menuAddRow.Visible = ContextMenuAddRow != null;
            menuDelRow.Visible = ContextMenuDelRow != null;
            menuAddRow.Enabled = !disabled;
            menuDelRow.Enabled = !disabled && bindingSource.Count > 0;
        }

        private void DataGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // The edit is cancelled before subscribers run, so on a read-only table they cannot
            // allow it. Otherwise they receive the same arguments and may set Cancel.
            if (disabled)
            {
                e.Cancel = true;
                return;
            }
            if (GridCellBeginEdit != null)
                GridCellBeginEdit(this, e);
        }

        private void DataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (GridCellEndEdit != null)
                GridCellEndEdit(this, e);
        }

        private void DataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A click outside the column headers (index below 0) is ignored.
            if (!enableInteractiveSorting || !supportsSorting || e.ColumnIndex < 0)
                return;
            string property = dataGridView.Columns[e.ColumnIndex].DataPropertyName;
            // Clicking the column already sorted ascending switches it to descending. Any other
            // click sorts ascending.
            ListSortDirection direction = property == sortProperty && sortDirection == ListSortDirection.Ascending
                ? ListSortDirection.Descending : ListSortDirection.Ascending;
            Sort(property, direction);
        }

        private void DataGridView_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // Numbers are not drawn when they are turned off, when row headers are hidden, or when
            // KizLabeling is set.
            if (doNotUseCustomRowHeader || !dataGridView.RowHeadersVisible || dataGridView.KizLabeling != null)
                return;
            string number = (e.RowIndex + 1).ToString();
            // Row numbers are one-based and right-aligned in the header, 4 pixels in from its
            // right edge.
            Rectangle bounds = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, dataGridView.RowHeadersWidth - 4, e.RowBounds.Height);
            // Falls back to the control's font when the header style has none.
            TextRenderer.DrawText(e.Graphics, number, dataGridView.RowHeadersDefaultCellStyle.Font ?? Font, bounds,
                dataGridView.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }

        /// <summary>
        /// Поиск набором: буквы, набранные подряд (с паузой меньше секунды), ищутся в начале
        /// значений текущей колонки начиная с текущей строки.
        /// </summary>
        private void DataGridView_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only printable characters count, and only when a cell is current and not being
            // edited.
            if (!searchingEnabled || char.IsControl(e.KeyChar) || dataGridView.IsCurrentCellInEditMode || dataGridView.CurrentCell == null)
                return;
            DateTime now = DateTime.Now;
            // For example, typing a and then b 300 ms later searches for ab. A pause of more than
            // a second restarts with the new character alone.
            searchText = (now - lastSearchKey).TotalMilliseconds > 1000 ? e.KeyChar.ToString() : searchText + e.KeyChar;
            lastSearchKey = now;
            int column = dataGridView.CurrentCell.ColumnIndex;
            int start = Math.Max(0, dataGridView.CurrentCell.RowIndex);
            for (int i = 0; i < dataGridView.RowCount; i++)
            {
                // The search starts at the current row and wraps past the last row back to the
                // top, checking every row once.
                int row = (start + i) % dataGridView.RowCount;
                object value = dataGridView.Rows[row].Cells[column].FormattedValue;
                // Compares the displayed text, ignoring case, so the search sees formatted values
                // such as dates as they are shown.
                if (value != null && value.ToString().StartsWith(searchText, StringComparison.CurrentCultureIgnoreCase))
                {
                    dataGridView.CurrentCell = dataGridView.Rows[row].Cells[column];
                    // Handled is set only on a match, so unmatched keys continue to the grid.
                    e.Handled = true;
                    return;
                }
            }
        }

        #endregion
    }
}
