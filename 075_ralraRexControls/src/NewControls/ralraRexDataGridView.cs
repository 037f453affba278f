/*
 * Wraps a WinForms DataGridView in a user control that numbers rows in the row header, shows one
 * context menu over column headers and another over the rest of the grid, and turns the six
 * built-in row commands into a single MenuAction event carrying an action code and the focused row
 * index. Selection changes flow from the grid's SelectionChanged into the FocusedGridCell setter,
 * which updates the tracked row and column and raises focus events only when an index actually
 * changes. Menu visibility and enablement live in two DataGridViewMenuItems objects that the
 * Refresh methods copy onto the menu items; Load applies both and, outside the designer, sets
 * icons and disables items for an empty grid. A small event-args class for refresh requests sits
 * alongside the control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Collections.Generic;
using ralraRex.MetaData.Client.GridViewSettings;
using System.ComponentModel;
using System.Globalization;
using ralraRex.CommonEx.Controls;
using DevExpress.XtraEditors.Controls;


namespace ralraRex.Controls.NewControls
{
    // DataGridViewMenuActionEventArgs and DataGridViewFocused{Cell,Column,Row}ChangedEventArgs stood here
    // a second time; the copies built are those in their own files (DataGridViewMenuActionEventArgs.cs ...).

    /// <summary>
    /// Событие обновления содержимого сетки
    /// </summary>
    public class DataGridViewRefreshEventArgs : EventArgs
    {
        /// <summary>
        /// The only constructor; the refresh type is fixed from here on, while the select model can
        /// still be replaced through DataSelectOperation.
        /// </summary>
        public DataGridViewRefreshEventArgs(ERefreshType refreshType, IDataSelectModel operation)
            : base()
        {
            _refreshType = refreshType;
            _dataOperation = operation;
        }

        /// <summary>
        /// The Hard initializer is always overwritten by the constructor, so RefreshType reports
        /// exactly the value passed in.
        /// </summary>
        private ERefreshType _refreshType = ERefreshType.Hard;
        public ERefreshType RefreshType
        {
            get { return _refreshType; }
        }

        /// <summary>
        /// Settable after construction, so a handler that receives these args can supply or replace
        /// the select model.
        /// </summary>
        private IDataSelectModel _dataOperation = null;
        public IDataSelectModel DataSelectOperation
        {
            get { return _dataOperation; }
            set { _dataOperation = value; }
        }
    }

    /// <summary>
    /// Контрол c грипидом
    /// </summary>                      
    public partial class ralraRexDataGridView : UserControl
    {
        /// <summary>
        /// Значение видимых элементов контекстного меню
        /// </summary>
        DataGridViewMenuItems _visibleMenuItems = new DataGridViewMenuItems();

        /// <summary>
        /// Значение доступных элементов контекстного меню
        /// </summary>
        DataGridViewMenuItems _enableMenuItems = new DataGridViewMenuItems();

        /// <summary>
        /// Тип контекстного меню
        /// </summary>
        EMenuType _menuType = EMenuType.AutoMenu;

        /// <summary>
        /// Текущая строка в гриде
        /// </summary>
        private DataGridViewRow _FocusedGridRow = null;

        /// <summary>
        /// Текущая колонка в гриде
        /// </summary>
        private DataGridViewColumn _FocusedGridColumn = null;

        /// <summary>
        /// Текущая ячейка в гриде
        /// </summary>
        private DataGridViewCell _FocusedGridCell = null;

        /// <summary>
        /// Контекстное меню
        /// </summary>
        private ContextMenuStrip _contextMenuManual = null;

        /// <summary>
        /// Контекстное меню сетки
        /// </summary>
        private ContextMenuStrip _tableContextMenu;

        /// <summary>
        /// Контекстное меню заголовка сетки
        /// </summary>
        private ContextMenuStrip _headerContextMenu;

        /// <summary>
        /// Пользовательское контекстное меню. Используется для типов меню ManualMenu и MixedMenu.
        /// </summary>
        [Browsable(true)]
        [Category("MiscMenu")]
        [Description("Пользовательское контекстное меню. Используется для типов меню ManualMenu и MixedMenu.")]
        public ContextMenuStrip ManualContextMenu
        {
            get { return _contextMenuManual; }
            // Besides storing the menu, this makes it the menu shown over cells right away, so
            // OnMouseDown uses it on the next right click whatever the MenuType was before.
            set
            {
                if (_menuType != 0)
                    _menuType = EMenuType.ManualMenu;

                _contextMenuManual = value;
                _tableContextMenu = _contextMenuManual;
            }
        }

        /// <summary>
        /// Тип контекстного меню
        /// </summary>
        [Browsable(true)]
        [Category("MiscMenu")]
        [Description("Тип меню")]
        public EMenuType MenuType
        {
            get { return _menuType; }
            set
            {
                _menuType = value;
                // Re-points the menu shown over cells: AutoMenu selects the designer-built
                // pumContext, ManualMenu selects whatever ManualContextMenu holds at this moment,
                // which may be null, in which case OnMouseDown shows nothing over cells; any other
                // value throws.
                switch (value)
                {
                    case EMenuType.AutoMenu:
                        _tableContextMenu = pumContext;
                        break;
                    case EMenuType.ManualMenu:
                        _tableContextMenu = ManualContextMenu;
                        break;
                    default:
                        throw new Exception(string.Format("Неизвестный тип настройки меню - [{0}]", value.ToString()));
                }
            }
        }

        /// <summary>
        /// Видимые элементы меню.
        /// </summary>
        [Browsable(true)]
        [Category("MiscMenu")]
        [Description("Видимые элементы меню")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DataGridViewMenuItems VisibleMenuItems
        {
            get { return _visibleMenuItems; }
            // Assigning a whole object applies it to the menu items immediately; changing flags on
            // the object returned by the getter has no effect until RefreshVisibleMenuItems is
            // called.
            set
            {
                _visibleMenuItems = value;
                RefreshVisibleMenuItems();
            }
        }

        /// <summary>
        /// Доступные элементы меню.
        /// </summary>
        [Category("MiscMenu")]
        [Browsable(true)]
        [Description("Доступные элементы меню")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DataGridViewMenuItems EnableMenuItems
        {
            get { return _enableMenuItems; }
            // Same rule as VisibleMenuItems: only assignment, or a later RefreshEnableMenuItems
            // call, pushes the flags onto the items.
            set
            {
                _enableMenuItems = value;
                RefreshEnableMenuItems();
            }
        }

        /// <summary>
        /// Текущая сфокусированная строка
        /// </summary>
        [Browsable(false)]
        [Description("Текущая сфокусированная строка")]
        protected DataGridViewRow FocusedGridRow
        {
            get { return _FocusedGridRow; }
        }

        /// <summary>
        /// Текущая сфокусированная колонка
        /// </summary>
        [Browsable(false)]
        [Description("Текущая сфокусированная колонка")]
        protected DataGridViewColumn FocusedGridColumn
        {
            get { return _FocusedGridColumn; }
        }

        /// <summary>
        /// Текущая сфокусированная ячейка
        /// </summary>
        [Browsable(false)]
        [Description("Текущая сфокусированная ячейка")]
        protected DataGridViewCell FocusedGridCell
        {
            get { return _FocusedGridCell; }
            set
            {
                // A cell at the same column and row index as the current one is ignored, so
                // repeated SelectionChanged notifications for one position raise no events.
                if (value != null && _FocusedGridCell != null)
                {
                    if (value.ColumnIndex == _FocusedGridCell.ColumnIndex && value.RowIndex == _FocusedGridCell.RowIndex)
                        return;
                }
                else if (value == null && _FocusedGridRow == null)
                    return;
                _FocusedGridCell = value;
                // A non-null cell pushes its owning row and column through SetGridRow and
                // SetGridColumn, which raise their own events only when the index differs; a null
                // cell leaves the tracked row and column as they were.
                if (_FocusedGridCell != null)
                {
                    this.SetGridRow(_FocusedGridCell.OwningRow);
                    this.SetGridColumn(_FocusedGridCell.OwningColumn);
                }
                // The cell event fires after any row and column events, with the inner Grid rather
                // than this control as sender.
                FocusedCellChanged(Grid, new DataGridViewFocusedCellChangedEventArgs(_FocusedGridCell));
            }
        }

        /// <summary>
        /// Грид
        /// </summary>
        [Browsable(true)]
        [Category("Misc")]
        [Description("Грид")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DataGridView Grid
        {
            // Exposes the inner grid so callers add columns and bind data on it directly; Content
            // serialization lets the designer write the grid's settings through this property.
            get { return grid; }
        }

        #region Обработчики событий

        /// <summary>
        /// Обрабочик инициации события меню
        /// </summary>
        [Browsable(true)]
        [Category("Misc")]
        [Description("Событие инициации элемента меню")]
        public event DataGridViewMenuActionEventHandler MenuAction;

        /// <summary>
        /// Обработчик изменения сфокусированной строки
        /// </summary>
        [Browsable(true)]
        [Category("Misc")]
        [Description("Событие изменения сфокусированной строки")]
        public event DataGridViewFocusedRowChangedEventHandler FocusedRowChanged;

        /// <summary>
        /// Обработчик изменения сфокусированной колонки
        /// </summary>
        [Browsable(true)]
        [Category("Misc")]
        [Description("Событие изменения сфокусированной колонки")]
        public event DataGridViewFocusedColumnChangedEventHandler FocusedColumnChanged;

        /// <summary>
        /// Обработчик изменения сфокусированной ячейки
        /// </summary>
        [Browsable(true)]
        [Category("Misc")]
        [Description("Событие изменения сфокусированной ячейки")]
        public event DataGridViewFocusedCellChangedEventHandler FocusedCellChanged;

        /// <summary>
        /// Обработчик запроса востановления настроек по умолчанию
        /// </summary>
        [Browsable(true)]
        [Category("Misc")]
        [Description("Событие запроса востановления настроек по умолчанию")]
        public event EventHandler RestoreDefaultSettings;
        #endregion

        /// <summary>
        /// These empty hooks are attached to the matching events in the constructor, so derived
        /// classes can react by overriding them instead of subscribing, and the events have at
        /// least this handler attached when raised.
        /// </summary>
        protected virtual void OnMenuAction(object sender, DataGridViewMenuActionEventArgs e)
        { }
        protected virtual void OnFocusedRowChanged(object sender, DataGridViewFocusedRowChangedEventArgs e)
        { }
        protected virtual void OnFocusedColumnChanged(object sender, DataGridViewFocusedColumnChangedEventArgs e)
        { }
        protected virtual void OnFocusedCellChanged(object sender, DataGridViewFocusedCellChangedEventArgs e)
        { }
        protected virtual void OnRestoreDefault(EventArgs e)
        {
            // RestoreDefaultSettings gets no built-in subscriber, hence the null check before
            // raising it with this control as sender.
            if (RestoreDefaultSettings != null)
                RestoreDefaultSettings(this, e);
        }
        #region Конструкторы
        public ralraRexDataGridView()
        {
            // Must run first: the grid and menu fields used below and by every handler are created
            // here.
            this.InitializeComponent();
            MenuAction += new DataGridViewMenuActionEventHandler(OnMenuAction);
            FocusedRowChanged += new DataGridViewFocusedRowChangedEventHandler(OnFocusedRowChanged);
            FocusedColumnChanged += new DataGridViewFocusedColumnChangedEventHandler(OnFocusedColumnChanged);
            FocusedCellChanged += new DataGridViewFocusedCellChangedEventHandler(OnFocusedCellChanged);

            // With generation off, binding a data source adds no columns; columns come only from
            // code or from UpdateColumns.
            grid.AutoGenerateColumns = false;
            InitializeHeaderContextMenu();
        }

        /// <summary>
        /// Builds the column-header menu in code: one item opens the column settings dialog, the
        /// other only raises RestoreDefaultSettings, leaving the actual reset to subscribers.
        /// </summary>
        void InitializeHeaderContextMenu()
        {
            ToolStripMenuItem miGridCustomize = new ToolStripMenuItem("Настройка видимых столбцов");
            miGridCustomize.Click += OnGridCustomize;

            ToolStripMenuItem miGridRestoreDefault = new ToolStripMenuItem("Настройки по умолчанию");
            miGridRestoreDefault.Click += (param0, param1) => OnRestoreDefault(EventArgs.Empty);

            _headerContextMenu = new ContextMenuStrip();
            _headerContextMenu.Items.Add(miGridCustomize);
            _headerContextMenu.Items.Add(miGridRestoreDefault);
        }

        #endregion

        #region Events Handlers
        /// <summary>
        /// Обработчик пункта для добавления строки
        /// </summary>
        private void miInsert_Click(object sender, System.EventArgs e)
        {
            try
            {
                // A grid without columns ignores the command.
                if (this.Grid.Columns.Count == 0)
                    return;
                // Adding has no target row, so index 0 is passed; all six built-in commands pass
                // an empty string as the second argument.
                DataGridViewMenuActionEventArgs ea = new DataGridViewMenuActionEventArgs(EDataGridViewAction.AddRow, string.Empty, 0, false);
                // MenuAction is invoked directly; an exception thrown by any handler is caught
                // below and shown in a message box instead of leaving this method.
                MenuAction(sender, ea);
                if (ea.Cancel == true)
                    return;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Обрабочик пункта для удаления строки
        /// </summary>
        private void miDelete_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (this.Grid.Columns.Count == 0)
                    return;
                // The index comes from the row tracked by SetGridRow through selection changes,
                // not from Grid.CurrentRow.
                int index = FocusedGridRow.Index;
                DataGridViewMenuActionEventArgs ea = new DataGridViewMenuActionEventArgs(EDataGridViewAction.DelRow, string.Empty, index, false);
                MenuAction(sender, ea);
                if (ea.Cancel == true)
                    return;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Обработчик пункта востановления строки
        /// </summary>
        private void miRestore_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (this.Grid.Columns.Count == 0)
                    return;
                // Same pattern as delete: the focused row's index goes out with the RestoreRow
                // action.
                int index = FocusedGridRow.Index;
                DataGridViewMenuActionEventArgs ea = new DataGridViewMenuActionEventArgs(EDataGridViewAction.RestoreRow, string.Empty, index, false);
                MenuAction(sender, ea);
                if (ea.Cancel == true)
                    return;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Обработчик пункта корректировки текущей строки грида
        /// </summary>
        private void miEdit_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (this.Grid.Columns.Count == 0)
                    return;
                // Editing targets the tracked focused row, exactly as delete and restore do.
                int index = FocusedGridRow.Index;
                DataGridViewMenuActionEventArgs ea = new DataGridViewMenuActionEventArgs(EDataGridViewAction.EditRow, string.Empty, index, false);
                MenuAction(sender, ea);
                if (ea.Cancel == true)
                    return;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Обработчик пункта размножения строки
        /// </summary>
        private void miCopy_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (this.Grid.Columns.Count == 0)
                    return;
                // The copy command also names its source row by the tracked focused row's index.
                int index = FocusedGridRow.Index;
                DataGridViewMenuActionEventArgs ea = new DataGridViewMenuActionEventArgs(EDataGridViewAction.CopyRow, string.Empty, index, false);
                MenuAction(sender, ea);
                if (ea.Cancel == true)
                    return;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Обработчик пункта обновления всего грида
        /// </summary>
        private void miRefreshAll_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (this.Grid.Columns.Count == 0)
                    return;
                // Even the whole-grid refresh sends the focused row's index, so handlers receive
                // the current position along with the request.
                int index = FocusedGridRow.Index;
                DataGridViewMenuActionEventArgs ea = new DataGridViewMenuActionEventArgs(EDataGridViewAction.RefreshAll, string.Empty, index, false);
                MenuAction(sender, ea);
                if (ea.Cancel == true)
                    return;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Обработчик изменения сфокусированной ячейки грида
        /// </summary>
        private void grid_SelectionChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Only the first selected cell is used; with MultiSelect off and CellSelect mode
                // set in the designer, at most one cell is selected. An empty selection passes
                // null to FocusedGridCell.
                if (this.Grid.SelectedCells.Count > 0)
                    this.FocusedGridCell = this.Grid.SelectedCells[0];
                else
                    this.FocusedGridCell = null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Обработчик загрузки формы
        /// </summary>
        private void ralraRexDataGridView_Load(object sender, System.EventArgs e)
        {
            // Visibility and enablement are applied before the design-mode check, so designer-set
            // flags show in the designer as well.
            this.RefreshVisibleMenuItems();
            this.RefreshEnableMenuItems();

            // Icons and the grid-based enable state are set only at run time; each MetaButtons
            // entry used here is cast to MetaButton, and an exception from that cast leaves Load.
            if (DesignerDetector.IsComponentInDesignMode(this) == false)
            {
                this.miInsert.Image = ((MetaButton)AppManager.MetaButtons["add"]).Image;
                this.miEdit.Image = ((MetaButton)AppManager.MetaButtons["edit"]).Image;
                this.miCopy.Image = ((MetaButton)AppManager.MetaButtons["copy"]).Image;
                this.miDelete.Image = ((MetaButton)AppManager.MetaButtons["delmark"]).Image;
                this.miRestore.Image = ((MetaButton)AppManager.MetaButtons["delrest"]).Image;
                this.miRefreshAll.Image = ((MetaButton)AppManager.MetaButtons["refresh"]).Image;

                // Runs once, so the enable state reflects the grid's rows and columns at load
                // time; later data changes do not update it here.
                this.RefreshMenuItemsState();
            }
        }

        private void OnCellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A right click on a data cell moves CurrentCell there, which fires SelectionChanged
            // and updates the tracked row before a context-menu command reads FocusedGridRow.
            if ((e.Button & MouseButtons.Right) != MouseButtons.Right) return;
            // Clicks on column headers and row headers report index -1 and leave the current cell
            // unchanged.
            if (e.ColumnIndex < 0) return;
            if (e.RowIndex < 0) return;
            this.Grid.CurrentCell = this.Grid[e.ColumnIndex, e.RowIndex];
        }

        private void OnRowPostPaint(object sender, System.Windows.Forms.DataGridViewRowPostPaintEventArgs e)
        {
            // Row numbers are painted only while the row header column is shown.
            if (!grid.RowHeadersVisible) return;
            using (SolidBrush b = new SolidBrush(e.InheritedRowStyle.ForeColor))
            {
                // Numbers are one-based: row index 4 paints "5".
                string strRowNumber = (e.RowIndex + 1).ToString(CultureInfo.CurrentUICulture);
                SizeF size = e.Graphics.MeasureString(strRowNumber, e.InheritedRowStyle.Font);
                // The text starts 20 px into the row and is centred vertically, 1 px higher: a 22
                // px row with a 13 px text height gives top + (22 - 13) / 2 - 1 = top + 3.5.
                RectangleF bounds = new RectangleF(
                    new PointF(e.RowBounds.Location.X + 20, e.RowBounds.Location.Y + (e.RowBounds.Height -(float)Math.Round(size.Height))/2-1),
                    size);

                // The number is drawn only if it ends left of the header's right edge, pulled in
                // by 18 px when the row has error text; with RowHeadersWidth 55 and the row
                // starting at x 0, a 10 px wide number ends at 30 and is drawn under both limits,
                // 55 and 37.
                if (bounds.Right < this.Grid.RowHeadersWidth - (string.IsNullOrEmpty(e.ErrorText) ? 0: 18))
                e.Graphics.DrawString(strRowNumber, e.InheritedRowStyle.Font, b, bounds);
            }
        }
        /// <summary>
        /// Отображение контекстного меню
        /// </summary>
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            // Only a column-header hit picks the header menu; cells, row headers and empty space
            // all get the table menu, which may be null.
            if ((e.Button & MouseButtons.Right) == MouseButtons.Right)
            {
                DataGridView dgv = (DataGridView)sender;
                DataGridView.HitTestInfo hitTestInfo = dgv.HitTest(e.X, e.Y);

                if (hitTestInfo.Type == DataGridViewHitTestType.ColumnHeader)
                {
                    if (this._headerContextMenu != null)
                        this._headerContextMenu.Show(dgv, e.X, e.Y);
                }
                else
                {
                    if (this._tableContextMenu != null)
                        this._tableContextMenu.Show(dgv, e.X, e.Y);
                }
            }
        }
        #endregion

        void OnGridCustomize(object sender, EventArgs e)
        {
            // The dialog works on the live grid; on OK its added columns come first, followed by
            // the rest, and that order is the one in which they are put back.
            using (var form = new GridsSettingsEditorForm(Grid))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    var columns = new List<DataGridViewColumn>();

                    columns.AddRange(form.GetAddedColumns());
                    columns.AddRange(form.GetNotAddedColumns());

                    UpdateColumns(columns);
                }
            }
        }

        void UpdateColumns(List<DataGridViewColumn> columns)
        {
            SuspendLayout();

            // Clearing and re-adding fires ColumnAdded for each column, so grid_ColumnAdded sets
            // every one back to automatic sorting.
            Grid.Columns.Clear();
            Grid.Columns.AddRange(columns.ToArray());

            ResumeLayout();
        }

        #region Private methods

        void SetGridColumn(DataGridViewColumn pColumn)
        {
            // Columns are compared by index, so another column object at the same index raises
            // nothing; a change from null to null is also skipped.
            if (pColumn != null && _FocusedGridColumn != null)
            {
                if (pColumn.Index == _FocusedGridColumn.Index)
                    return;
            }
            else if (pColumn == null && _FocusedGridColumn == null)
                return;
            _FocusedGridColumn = pColumn;
            FocusedColumnChanged(Grid, new DataGridViewFocusedColumnChangedEventArgs(_FocusedGridColumn));
        }

        /// <summary>
        /// Same rule as SetGridColumn, applied to rows; it is reached only through the
        /// FocusedGridCell setter.
        /// </summary>
        void SetGridRow(DataGridViewRow pRow)
        {
            if (pRow != null && _FocusedGridRow != null)
            {
                if (pRow.Index == _FocusedGridRow.Index)
                    return;
            }
            else if (pRow == null && _FocusedGridRow == null)
                return;
            _FocusedGridRow = pRow;
            FocusedRowChanged(Grid, new DataGridViewFocusedRowChangedEventArgs(_FocusedGridRow));
        }

        /// <summary>
        /// Each of the six flags drives the Visible property of its built-in item, wherever that
        /// item currently sits, including a menu it was moved to by SetAutoMenuItems.
        /// </summary>
        void _setVisibleMenuItems(DataGridViewMenuItems pMenuItems)
        {
            this.miInsert.Visible = pMenuItems.AllowAddRowItem;
            this.miEdit.Visible = pMenuItems.AllowEditRowItem;
            this.miCopy.Visible = pMenuItems.AllowCopyRowItem;
            this.miDelete.Visible = pMenuItems.AllowDeleteRowItem;
            this.miRestore.Visible = pMenuItems.AllowRestoreRowItem;
            this.miRefreshAll.Visible = pMenuItems.AllowRefreshAllRowItem;
        }

        /// <summary>
        /// Установка свойств доступности пунктов контекстного меню
        /// </summary>
        void _setEnableMenuItems(DataGridViewMenuItems pMenuItems)
        {
            // Same one-to-one mapping as visibility, but onto Enabled, so an item can be visible
            // yet greyed out.
            this.miInsert.Enabled = pMenuItems.AllowAddRowItem;
            this.miEdit.Enabled = pMenuItems.AllowEditRowItem;
            this.miCopy.Enabled = pMenuItems.AllowCopyRowItem;
            this.miDelete.Enabled = pMenuItems.AllowDeleteRowItem;
            this.miRestore.Enabled = pMenuItems.AllowRestoreRowItem;
            this.miRefreshAll.Enabled = pMenuItems.AllowRefreshAllRowItem;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Reapplies the current objects; needed after changing flags on the object returned by
        /// VisibleMenuItems or EnableMenuItems.
        /// </summary>
        public void RefreshVisibleMenuItems()
        {
            _setVisibleMenuItems(this.VisibleMenuItems);
        }
        public void RefreshEnableMenuItems()
        {
            _setEnableMenuItems(this.EnableMenuItems);
        }

        /// <summary>
        /// Установка доступных элементов контекстного меню по маске
        /// </summary>        
        public void SetVisibleMenuItem(Int64 pMask, bool pIsEnable)
        {
            // Builds a fresh settings object from the mask and assigns it through the property, so
            // the menu updates at once; the previous settings are replaced, not merged with the
            // mask.
            var items = new DataGridViewMenuItems();
            items.SetValuesByBitMask(pMask, pIsEnable);
            this.VisibleMenuItems = items;
        }

        /// <summary>
        ///Установка не доступных элементов контекстного меню по маске
        /// </summary>       
        public void SetEnableMenuItem(Int64 pMask, bool pIsEnable)
        {
            // Works like SetVisibleMenuItem, but replaces the enablement settings.
            var items = new DataGridViewMenuItems();
            items.SetValuesByBitMask(pMask, pIsEnable);
            this.EnableMenuItems = items;

        }

        /// <summary>
        /// Обновление состояний пунктов меню
        /// </summary>
        void RefreshMenuItemsState()
        {
            // Edits the EnableMenuItems object in place; with no rows, everything but Add is
            // turned off whether or not columns exist, so an empty grid leaves only Add enabled.
            if (Grid.Columns.Count == 0)
                EnableMenuItems.SetAll(false);
            if (Grid.Rows.Count == 0)
            {
                EnableMenuItems.SetAll(false);
                EnableMenuItems.AllowAddRowItem = true;
            }
            this.RefreshEnableMenuItems();
        }
        public void SetAutoMenuItems(ref ContextMenuStrip pMenu)
        {
            // The items are copied to an array first because adding a ToolStripItem to another
            // strip removes it from pumContext, which would change the collection during
            // enumeration.
            var items = new ToolStripItem[pumContext.Items.Count];
            pumContext.Items.CopyTo(items, 0);
            // Each item is moved rather than duplicated and then belongs to pMenu; items already
            // in pMenu are left where they are.
            foreach (ToolStripMenuItem menuItem in items)
                if (pMenu.Items.Contains(menuItem) == false)
                    pMenu.Items.Add(menuItem);
        }

        /// <summary>
        /// Returns the built-in item for an action, or null when the action matches none of the six
        /// cases.
        /// </summary>
        public ToolStripMenuItem GetAutoMenuItem(EDataGridViewAction pAction)
        {
            ToolStripMenuItem item = null;
            switch (pAction)
            {
                case EDataGridViewAction.AddRow:
                    item = this.miInsert;
                    break;
                case EDataGridViewAction.EditRow:
                    item = this.miEdit;
                    break;
                case EDataGridViewAction.CopyRow:
                    item = this.miCopy;
                    break;
                case EDataGridViewAction.DelRow:
                    item = this.miDelete;
                    break;
                case EDataGridViewAction.RestoreRow:
                    item = this.miRestore;
                    break;
                case EDataGridViewAction.RefreshAll:
                    item = this.miRefreshAll;
                    break;
            }
            return item;
        }
        #endregion

        private void grid_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
            // Overrides the sort mode of every column added to the grid, whatever mode it was
            // created with.
            e.Column.SortMode = DataGridViewColumnSortMode.Automatic;
        }

        #region Aditional deligate for grid events

        /// <summary>
        /// The delegate types are nested in this class, so outside code names them through
        /// ralraRexDataGridView.
        /// </summary>
        public delegate void DataGridViewMenuActionEventHandler(object sender, DataGridViewMenuActionEventArgs e);

        /// <summary>
        /// Обработчик события изменения сфокусированной строки грида
        /// </summary>
        public delegate void DataGridViewFocusedRowChangedEventHandler(object sender, DataGridViewFocusedRowChangedEventArgs e);

        /// <summary>
        ///  Обработчик события изменения сфокусированной колонки
        /// </summary>
        public delegate void DataGridViewFocusedColumnChangedEventHandler(object sender, DataGridViewFocusedColumnChangedEventArgs e);

        /// <summary>
        /// Обработчик события изменения сфокусированной ячейки
        /// </summary>
        public delegate void DataGridViewFocusedCellChangedEventHandler(object sender, DataGridViewFocusedCellChangedEventArgs e);

        #endregion
    }
}
