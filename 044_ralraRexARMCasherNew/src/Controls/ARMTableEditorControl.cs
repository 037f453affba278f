using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using ralraRex.ARMCasher;
using ralraRex.ARMCasherNew.Forms.GridFormatter;

namespace ralraRex.ARMCasherNew.Controls
{
    /// <summary>
    /// Таблица окон кассы: DataGridView, привязанная к списку через BindingSource, с
    /// контекстным меню (настройка видимости колонок), сортировкой по щелчку на заголовке и
    /// раскраской строк товаров. Раскладка колонок (ширина, порядок, видимость) сохраняется
    /// для каждого пользователя Windows по имени таблицы Mnemocode.
    /// </summary>
    public class ARMTableEditorControl : UserControl
    {
        private readonly DataGridView _grid;
        private readonly BindingSource _bindingSource;
        private readonly ContextMenuStrip _contextMenu;
        private readonly ToolStripMenuItem _menuItemVisibilitySettings;
        private CharacterCasing _columnHeaderCharacterCasing = CharacterCasing.Normal;
        private bool _coloring;
        private bool _layoutRestored;
        private string _sortProperty;
        private ListSortDirection _sortDirection;

        public ARMTableEditorControl()
        {
            _bindingSource = new BindingSource();
            _contextMenu = new ContextMenuStrip();
            _menuItemVisibilitySettings = new ToolStripMenuItem("Настройка колонок...", null, (s, e) => ShowColumnSettings());
            _contextMenu.Items.Add(_menuItemVisibilitySettings);

            _grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                AutoGenerateColumns = true,
                BackgroundColor = SystemColors.Window,
                BorderStyle = BorderStyle.None,
                MultiSelect = false,
                ReadOnly = true,
                RowHeadersWidth = 24,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                ContextMenuStrip = _contextMenu,
                DataSource = _bindingSource
            };
            _grid.DataBindingComplete += (s, e) => OnDataBindingComplete();
            _grid.ColumnHeaderMouseClick += Grid_ColumnHeaderMouseClick;
            _grid.ColumnWidthChanged += (s, e) => SaveLayout();
            _grid.ColumnDisplayIndexChanged += (s, e) => SaveLayout();
            Controls.Add(_grid);
            SupportsSorting = true;
            EnableInteractiveSorting = true;
        }

        #region Свойства для дизайнера

        /// <summary>Имя таблицы: ключ сохранённой раскладки колонок.</summary>
        [DefaultValue(null)]
        public string Mnemocode { get; set; }

        /// <summary>Регистр заголовков колонок.</summary>
        [DefaultValue(CharacterCasing.Normal)]
        public CharacterCasing ColumnHeaderCharacterCasing
        {
            get { return _columnHeaderCharacterCasing; }
            set
            {
                _columnHeaderCharacterCasing = value;
                ApplyHeaderCasing();
            }
        }

        /// <summary>По умолчанию сортировать товары по убыванию наценки (MARGIN).</summary>
        [DefaultValue(false)]
        public bool ApplyMarginSortByDefault { get; set; }

        /// <summary>Таблица только для просмотра (строки не выбираются мышью и клавишами).</summary>
        [DefaultValue(false)]
        public bool Disabled
        {
            get { return !_grid.Enabled; }
            set { _grid.Enabled = !value; }
        }

        /// <summary>Не рисовать номер строки в заголовке строки.</summary>
        [DefaultValue(false)]
        public bool DoNotUseCustomRowHeader { get; set; }

        /// <summary>Поиск по первым буквам в текущей колонке при наборе текста в таблице.</summary>
        [DefaultValue(false)]
        public bool SearchingEnabled { get; set; }

        /// <summary>Таблицу можно сортировать (Sort, Sorter).</summary>
        [DefaultValue(true)]
        public bool SupportsSorting { get; set; }

        /// <summary>Кассир может сортировать щелчком по заголовку колонки.</summary>
        [DefaultValue(true)]
        public bool EnableInteractiveSorting { get; set; }

        /// <summary>Список объектов, по типу элементов которого строятся колонки (может быть null).</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object ObjectList { get; set; }

        /// <summary>Источник строк (список объектов).</summary>
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DataSource
        {
            get { return _bindingSource.DataSource; }
            set
            {
                _bindingSource.DataSource = value;
                if (value != null && ApplyMarginSortByDefault && _sortProperty == null && HasProperty(value, "MARGIN"))
                    Sort("MARGIN", ListSortDirection.Descending);
                else if (value != null && _sortProperty != null)
                    Sort(_sortProperty, _sortDirection);
            }
        }

        #endregion

        [Browsable(false)]
        public DataGridView DataGridView => _grid;

        [Browsable(false)]
        public BindingSource BindingSource => _bindingSource;

        [Browsable(false)]
        public ContextMenuStrip ContextMenuGrid => _contextMenu;

        /// <summary>Пункт меню настройки колонок.</summary>
        [Browsable(false)]
        public ToolStripMenuItem MenuItemVisibilitySettings => _menuItemVisibilitySettings;

        /// <summary>Сортировщик строк (по умолчанию — GridSorterSimple).</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GridSorter Sorter { get; set; }

        [Browsable(false)]
        public DataGridViewRowCollection Rows => _grid.Rows;

        [Browsable(false)]
        public DataGridViewColumnCollection Columns => _grid.Columns;

        [Browsable(false)]
        public DataGridViewCell CurrentCell
        {
            get { return _grid.CurrentCell; }
            set { _grid.CurrentCell = value; }
        }

        /// <summary>Индекс текущей строки (-1 — строк нет); установка делает строку текущей.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CurrentRowIndex
        {
            get { return _bindingSource.Count == 0 ? -1 : _bindingSource.Position; }
            set
            {
                if (_bindingSource.Count == 0)
                    return;
                _bindingSource.Position = Math.Max(0, Math.Min(value, _bindingSource.Count - 1));
            }
        }

        /// <summary>Колонка по имени или по имени свойства (null — нет такой).</summary>
        public DataGridViewColumn GetColumn(string name)
        {
            return _grid.Columns.Cast<DataGridViewColumn>()
                .FirstOrDefault(c => c.Name == name || c.DataPropertyName == name);
        }

        public void GoToLastRow()
        {
            if (_bindingSource.Count > 0)
                _bindingSource.Position = _bindingSource.Count - 1;
        }

        /// <summary>Перечитывает строки из источника (после изменения объектов списка).</summary>
        public void RefreshData()
        {
            int position = _bindingSource.Position;
            _bindingSource.ResetBindings(false);
            if (position >= 0 && position < _bindingSource.Count)
                _bindingSource.Position = position;
        }

        public void RefreshDataSource()
        {
            RefreshData();
        }

        /// <summary>Раскрашивает строки товаров (сроки годности, наценка, акции) по настройкам кассы.</summary>
        public void EnableColoring()
        {
            if (_coloring)
                return;
            _coloring = true;
            GoodsColorController controller = null;
            _grid.CellFormatting += (sender, e) =>
            {
                if (controller == null)
                    controller = new GoodsColorController();
                controller.goodsGrid_CellFormatting(sender, new CustomDataGridViewCellFormattingEventArgs(e));
            };
        }

        /// <summary>
        /// Настройка колонок доступна администратору; checkPermission = false — доступна всем.
        /// </summary>
        public void CheckAllowEditGridPermission(bool checkPermission)
        {
            _menuItemVisibilitySettings.Enabled = !checkPermission || ArmSecurityManager.CurrentUserIsAdmin;
        }

        #region Сортировка

        /// <summary>Сортирует строки по свойству propertyName.</summary>
        public void Sort(string propertyName, ListSortDirection direction)
        {
            if (!SupportsSorting || string.IsNullOrEmpty(propertyName))
                return;
            _sortProperty = propertyName;
            _sortDirection = direction;
            (Sorter ?? (Sorter = new GridSorterSimple(this))).Sort(propertyName, direction);
            foreach (DataGridViewColumn column in _grid.Columns)
                column.HeaderCell.SortGlyphDirection = column.DataPropertyName == propertyName
                    ? (direction == ListSortDirection.Ascending ? SortOrder.Ascending : SortOrder.Descending)
                    : SortOrder.None;
        }

        /// <summary>Снимает сортировку (новые данные показываются в порядке источника).</summary>
        public void RemoveSort()
        {
            _sortProperty = null;
            foreach (DataGridViewColumn column in _grid.Columns)
                column.HeaderCell.SortGlyphDirection = SortOrder.None;
        }

        private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (!EnableInteractiveSorting || e.Button != MouseButtons.Left || e.ColumnIndex < 0)
                return;
            string property = _grid.Columns[e.ColumnIndex].DataPropertyName;
            ListSortDirection direction = property == _sortProperty && _sortDirection == ListSortDirection.Ascending
                ? ListSortDirection.Descending
                : ListSortDirection.Ascending;
            Sort(property, direction);
        }

        private static bool HasProperty(object source, string property)
        {
            Type itemType = ItemType(source);
            return itemType != null && itemType.GetProperty(property) != null;
        }

        private static Type ItemType(object source)
        {
            IList list = source as IList;
            if (list == null)
                return null;
            Type type = list.GetType();
            if (type.IsGenericType)
                return type.GetGenericArguments()[0];
            return list.Count > 0 && list[0] != null ? list[0].GetType() : null;
        }

        /// <summary>Сортировщик строк таблицы.</summary>
        public abstract class GridSorter
        {
            public abstract void Sort(string propertyName, ListSortDirection direction);
        }

        /// <summary>
        /// Сортирует список-источник по значению свойства (null — в начале) и перепривязывает его;
        /// текущей остаётся та же строка.
        /// </summary>
        public class GridSorterSimple : GridSorter
        {
            private readonly ARMTableEditorControl _control;

            public GridSorterSimple(ARMTableEditorControl control)
            {
                _control = control;
            }

            public override void Sort(string propertyName, ListSortDirection direction)
            {
                IList list = _control.BindingSource.DataSource as IList;
                Type itemType = ItemType(list);
                PropertyInfo property = itemType == null ? null : itemType.GetProperty(propertyName);
                if (list == null || property == null || list.IsReadOnly || list.IsFixedSize)
                    return;
                object current = _control.BindingSource.Current;
                List<object> items = list.Cast<object>().ToList();
                Func<object, object> key = item => item == null ? null : property.GetValue(item, null);
                items = (direction == ListSortDirection.Ascending
                    ? items.OrderBy(key, Comparer<object>.Default)
                    : items.OrderByDescending(key, Comparer<object>.Default)).ToList();
                list.Clear();
                foreach (object item in items)
                    list.Add(item);
                _control.BindingSource.ResetBindings(false);
                if (current != null)
                {
                    int position = _control.BindingSource.IndexOf(current);
                    if (position >= 0)
                        _control.BindingSource.Position = position;
                }
            }
        }

        #endregion

        #region Колонки

        private void OnDataBindingComplete()
        {
            ApplyHeaderCasing();
            if (!DoNotUseCustomRowHeader)
                foreach (DataGridViewRow row in _grid.Rows)
                    row.HeaderCell.Value = (row.Index + 1).ToString();
            if (!_layoutRestored && _grid.Columns.Count > 0)
            {
                _layoutRestored = true;
                RestoreLayout();
            }
        }

        private void ApplyHeaderCasing()
        {
            if (_grid == null)
                return;
            foreach (DataGridViewColumn column in _grid.Columns)
            {
                string text = column.HeaderText ?? string.Empty;
                if (_columnHeaderCharacterCasing == CharacterCasing.Upper)
                    column.HeaderText = text.ToUpperInvariant();
                else if (_columnHeaderCharacterCasing == CharacterCasing.Lower)
                    column.HeaderText = text.ToLowerInvariant();
            }
        }

        private void ShowColumnSettings()
        {
            using (Form form = new Form())
            {
                CheckedListBox list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
                List<DataGridViewColumn> columns = _grid.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).ToList();
                foreach (DataGridViewColumn column in columns)
                    list.Items.Add(string.IsNullOrEmpty(column.HeaderText) ? column.Name : column.HeaderText, column.Visible);
                Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                form.Text = "Колонки таблицы";
                form.StartPosition = FormStartPosition.CenterParent;
                form.Size = new Size(320, 420);
                form.Controls.Add(list);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;
                for (int i = 0; i < columns.Count; i++)
                    columns[i].Visible = list.GetItemChecked(i);
                SaveLayout();
            }
        }

        private string LayoutFile()
        {
            if (string.IsNullOrEmpty(Mnemocode) || DesignMode)
                return null;
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "ralraRex", "ARMCasher", "Grids", Mnemocode + ".xml");
        }

        private void SaveLayout()
        {
            string file = LayoutFile();
            if (file == null || !_layoutRestored)
                return;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                new XElement("GRID",
                    _grid.Columns.Cast<DataGridViewColumn>().Select(c => new XElement("COLUMN",
                        new XAttribute("NAME", c.Name),
                        new XAttribute("WIDTH", c.Width),
                        new XAttribute("INDEX", c.DisplayIndex),
                        new XAttribute("VISIBLE", c.Visible)))).Save(file);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        private void RestoreLayout()
        {
            string file = LayoutFile();
            if (file == null || !File.Exists(file))
                return;
            try
            {
                foreach (XElement element in XElement.Load(file).Elements("COLUMN"))
                {
                    DataGridViewColumn column = _grid.Columns[(string)element.Attribute("NAME")];
                    if (column == null)
                        continue;
                    column.Width = Math.Max(10, (int)element.Attribute("WIDTH"));
                    column.Visible = (bool)element.Attribute("VISIBLE");
                    int index = (int)element.Attribute("INDEX");
                    if (index >= 0 && index < _grid.Columns.Count)
                        column.DisplayIndex = index;
                }
            }
            catch (Exception ex) when (ex is IOException || ex is System.Xml.XmlException || ex is FormatException || ex is NullReferenceException)
            {
            }
        }

        #endregion
    }
}
