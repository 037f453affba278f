/*
 * Drives one table of a plugin form from its MetaGrid description. The constructor builds the
 * panel, hooks the view's focus, double-click and key events, and creates toolbar buttons and
 * event actions from the description. RefreshData gathers parameters from form components,
 * SetFilterValues and SetParameterValue, and loads rows through CustomDataSource or a SQL Server
 * query. It then binds them, builds columns once, restores the current row by Guid or id, and
 * raises PageLoaded and dataLoaded. Each change of the current row recomputes the enabled buttons,
 * runs row-focus actions and notifies the form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Security;
using ralraRex.MetaData.Server;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Обработчик окончания загрузки данных таблицы.
    /// </summary>
    public delegate void GridDataLoadedHandler(GridController controller);

    /// <summary>
    /// Таблица формы плагина: строки по запросу описания таблицы (MetaGrid) с параметрами её
    /// фильтров, колонки описания, кнопки действий (IPluginGridAction) и события таблицы.
    /// </summary>
    public class GridController : IGridController
    {
        private readonly IPluginForm pluginForm;
        private readonly MetaGrid metaGrid;
        private readonly IDataService dataService;
        private readonly GridControlPanel panel;
        /// <summary>
        /// Holds parameters added by SetParameterValue that match no filter parameter.
        /// GetFiltersForList appends it after the grid's filters, so these values also reach the
        /// query.
        /// </summary>
        private readonly MetaFilter extraParameters = new MetaFilter();
        private readonly List<ActionItem> actions = new List<ActionItem>();
        private readonly List<IPluginGridAction> focusedRowActions = new List<IPluginGridAction>();
        private readonly List<IPluginGridAction> doubleClickActions = new List<IPluginGridAction>();
        /// <summary>
        /// Table currently bound to the grid; Bind disposes the previous one once a new one is
        /// bound.
        /// </summary>
        private DataTable dataSource;
        /// <summary>
        /// Set on the first Bind so columns are built only once; later loads reuse them.
        /// </summary>
        private bool columnsCreated;

        /// <summary>Кнопка таблицы и действие, которое она выполняет.</summary>
        private class ActionItem
        {
            public MetaActionPluginGrid Meta;
            public IPluginGridAction Action;
            public ToolStripButton Button;
        }

        /// <summary>
        /// Таблица без списка (без формы и запроса): для контроллеров, которые сохраняют
        /// документ вне формы списка; обновление даёт пустую таблицу.
        /// </summary>
        public GridController()
            : this(null, new MetaGrid())
        {
        }

        /// <summary>
        /// Uses a new DataService_BL as the source of the connection string.
        /// </summary>
        public GridController(IPluginForm pluginForm, MetaGrid metaGrid)
            : this(pluginForm, metaGrid, new DataService_BL())
        {
        }

        public GridController(IPluginForm pluginForm, MetaGrid metaGrid, IDataService dataService)
        {
            // pluginForm may be null, and every use of it checks for that. metaGrid is required
            // because the panel name, columns, filters and actions are all read from it.
            if (metaGrid == null)
                throw new ArgumentNullException("metaGrid");
            this.pluginForm = pluginForm;
            this.metaGrid = metaGrid;
            this.dataService = dataService;
            extraParameters.Name = "PARAMETERS";
            // The panel must exist before the event hooks, because GridView is reached through it.
            // CreateActions fills the panel's toolbar, so it runs last.
            panel = new GridControlPanel(this);
            GridView.FocusedRowChanged += OnFocusedRowChanged;
            GridView.DoubleClick += OnDoubleClick;
            GridView.KeyDown += OnKeyDown;
            CreateActions();
        }

        #region Свойства

        public IPluginForm PluginForm
        {
            get { return pluginForm; }
        }

        public MetaGrid MetaGrid
        {
            get { return metaGrid; }
        }

        public IDataService DataService
        {
            get { return dataService; }
        }

        /// <summary>Строки таблицы (последняя загрузка).</summary>
        public DataTable DataSource
        {
            get { return dataSource; }
            // Also binds the table to the grid. The previous table is not disposed here; only Bind
            // does that.
            set
            {
                dataSource = value;
                GridControl.DataSource = value;
            }
        }

        /// <summary>Панель таблицы: кнопки действий и сама таблица.</summary>
        public GridControlPanel GridControlPanel
        {
            get { return panel; }
        }

        public GridControlEx GridControl
        {
            get { return panel.GridControl; }
        }

        public GridView GridView
        {
            get { return (GridView)panel.GridControl.MainView; }
        }

        /// <summary>Выбор нескольких строк.</summary>
        public bool MultiSelect
        {
            get { return GridView.OptionsSelection.MultiSelect; }
            set { GridView.OptionsSelection.MultiSelect = value; }
        }

        /// <summary>Источник строк вместо запроса к базе.</summary>
        public ICustomDataSourceComponent CustomDataSource { get; set; }

        /// <summary>Вызывается с командой запроса перед её выполнением.</summary>
        public EventHandler<PreprocessCommandEventArgs> PreprocessCommand { get; set; }

        /// <summary>Строки загружены (после каждой загрузки).</summary>
        public event EventHandler<PageLoadEventAgrs> PageLoaded;

        /// <summary>Загрузка данных закончена.</summary>
        public event GridDataLoadedHandler dataLoaded;

        /// <summary>Колонка создана по описанию таблицы.</summary>
        public event EventHandler<CustomizeColumnEventArgs> CustomizeColumn;

        /// <summary>Сменилась текущая строка.</summary>
        public event Action FocusedRowChanged;

        public bool IsFirstItem
        {
            // A handle of 0, or any negative handle such as the one used when no row is focused,
            // counts as first.
            get { return GridView.FocusedRowHandle <= 0; }
        }

        public bool IsLastItem
        {
            get { return GridView.FocusedRowHandle >= GridView.RowCount - 1; }
        }

        #endregion

        #region Загрузка данных

        /// <summary>
        /// Фильтры таблицы с их параметрами и параметры, заданные через SetParameterValue.
        /// </summary>
        public List<MetaFilter> GetFiltersForList()
        {
            // The list is new, but it holds the grid's own MetaFilter objects. Values written here
            // stay in the description and are seen by later calls.
            List<MetaFilter> filters = new List<MetaFilter>(metaGrid.MetaFilterList);
            // Фильтр с кодом компонента формы (IDataSourceFilterValues) берёт значения у него.
            foreach (MetaFilter filter in filters)
            {
                IPluginComponent component = pluginForm == null || pluginForm.ComponentList == null ? null
                    : pluginForm.ComponentList.Find(c => c.MetaComponent != null && c.MetaComponent.Mnemocode == filter.Mnemocode);
                IDataSourceFilterValues source = component as IDataSourceFilterValues;
                if (source == null)
                    continue;
                ArrayList values = source.GetValues(filter);
                // Values are assigned by position and missing ones become null. For example, a
                // component returning [5] for a two-parameter filter sets the first parameter to 5
                // and the second to null.
                for (int i = 0; i < filter.ParamList.Count; i++)
                    filter.ParamList[i].Value2 = values != null && i < values.Count ? values[i] : null;
            }
            // Extra parameters always come last, after every grid filter.
            filters.Add(extraParameters);
            return filters;
        }

        /// <summary>
        /// Строки по запросу query с параметрами фильтров: из источника CustomDataSource или из
        /// базы.
        /// </summary>
        public DataTable LoadTable(string query, List<MetaFilter> filters)
        {
            // A CustomDataSource replaces the database entirely, even when the query is empty.
            if (CustomDataSource != null)
                return CustomDataSource.LoadTable(query, filters, EFilterKind.ralraRexClient);
            // With no query the result is an empty table named after the grid, which is what the
            // parameterless constructor's grid gets on every refresh.
            if (string.IsNullOrEmpty(query))
                return new DataTable(metaGrid.Mnemocode);
            List<MetaParameter> parameters = new List<MetaParameter>();
            // Parameters of all filters are flattened into one list, in filter order.
            foreach (MetaFilter filter in filters)
                parameters.AddRange(filter.ParamList);
            // A connection is opened and closed for each call; the returned table stays filled
            // after the connection is gone.
            using (SqlConnection connection = new SqlConnection(dataService.ConnectionString))
            {
                connection.Open();
                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    // A timeout of 0 lets the command run without a time limit.
                    command.CommandTimeout = 0;
                    DBCommon.AddParameters(command, typeof(SqlParameter), parameters);
                    // The hook runs after parameters are added and before execution, so handlers
                    // see and can change the final command.
                    EventHandler<PreprocessCommandEventArgs> preprocess = PreprocessCommand;
                    if (preprocess != null)
                        preprocess(this, new PreprocessCommandEventArgs(command, EFilterKind.ralraRexClient));
                    DataTable table = new DataTable(metaGrid.Mnemocode);
                    using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                        adapter.Fill(table);
                    return table;
                }
            }
        }

        /// <summary>
        /// Загружает строки заново; текущей остаётся строка с тем же идентификатором.
        /// </summary>
        public void RefreshData()
        {
            // The current row's Guid and id are read before reloading, because the bound table is
            // about to be replaced.
            Guid guid = RowGuid();
            long id = RowId();
            DataTable table = LoadTable(metaGrid.QueryCommon, GetFiltersForList());
            Bind(table);
            // Focus is restored by the Guid column first, then by the id column. If neither finds
            // the row, for example because it is gone, OnFocusedRowChanged is called directly so
            // the buttons and dependent views follow whatever row is now current.
            if (!SelectRow(RowGuidColumn, guid) && !SelectRow(metaGrid.RowId, id))
                OnFocusedRowChanged(this, null);
            // PageLoaded, then dataLoaded, fire after every reload, once focus has already been
            // restored.
            EventHandler<PageLoadEventAgrs> pageLoaded = PageLoaded;
            if (pageLoaded != null)
                pageLoaded(this, new PageLoadEventAgrs(table));
            GridDataLoadedHandler loaded = dataLoaded;
            if (loaded != null)
                loaded(this);
        }

        private void Bind(DataTable table)
        {
            // Update is locked in try/finally so the view redraws once and is unlocked even if
            // column creation throws.
            GridView.BeginUpdate();
            try
            {
                DataTable old = dataSource;
                DataSource = table;
                if (!columnsCreated)
                    CreateColumns();
                // The previous table is disposed only after the grid has switched away from it;
                // binding the same table again keeps it.
                if (old != null && old != table)
                    old.Dispose();
            }
            finally
            {
                GridView.EndUpdate();
            }
        }

        private void CreateColumns()
        {
            // The flag is set before the early return, so a description without columns leaves the
            // view's existing columns untouched on every load.
            columnsCreated = true;
            if (metaGrid.Columns.Count == 0)
                return;
            GridView.Columns.Clear();
            int index = 0;
            foreach (MetaGridColumn metaColumn in metaGrid.Columns)
            {
                GridColumn column = new GridColumn();
                column.Name = metaColumn.FieldName;
                column.FieldName = metaColumn.FieldName;
                column.Caption = metaColumn.Caption;
                column.Width = metaColumn.Width;
                // The Tag keeps the MetaGridColumn, so CustomizeColumn handlers and later code can
                // reach the description from the column.
                column.Tag = metaColumn;
                if (!string.IsNullOrEmpty(metaColumn.Format))
                {
                    column.DisplayFormat.FormatType = FormatType.Custom;
                    column.DisplayFormat.FormatString = metaColumn.Format;
                }
                GridView.Columns.Add(column);
                column.Visible = metaColumn.Visible;
                // Visible columns get consecutive indexes in description order. For example,
                // visible, hidden, visible gives indexes 0 and 1.
                if (metaColumn.Visible)
                    column.VisibleIndex = index++;
                EventHandler<CustomizeColumnEventArgs> customize = CustomizeColumn;
                if (customize != null)
                    customize(this, new CustomizeColumnEventArgs(column));
            }
        }

        public void RefreshRow()
        {
            RefreshData();
        }

        /// <summary>
        /// After the reload the given row is selected. If it is not found, focus stays where
        /// RefreshData left it.
        /// </summary>
        public void RefreshRow(Guid rowGuid)
        {
            RefreshData();
            SelectRowByGuid(rowGuid);
        }

        public void RefreshRow(long rowId)
        {
            RefreshData();
            SelectRowById(rowId);
        }

        /// <summary>
        /// Selects by the description's code column, using the same normalized comparison as the
        /// other lookups.
        /// </summary>
        public void RefreshRow(string rowCode)
        {
            RefreshData();
            SelectRow(metaGrid.RowCode, rowCode);
        }

        public void RefreshGrid(DataRowItem item)
        {
            RefreshData();
            SelectRow(item);
        }

        #endregion

        #region Параметры

        /// <summary>
        /// Searches grid filters first, then the extra parameters, by name ignoring case, and
        /// returns the first match. Calling GetFiltersForList here also refreshes the values taken
        /// from form components.
        /// </summary>
        private MetaParameter FindParameter(string name)
        {
            foreach (MetaFilter filter in GetFiltersForList())
            {
                foreach (MetaParameter parameter in filter.ParamList)
                {
                    if (string.Equals(parameter.Name, name, StringComparison.OrdinalIgnoreCase))
                        return parameter;
                }
            }
            return null;
        }

        public object GetParameterValue(string name)
        {
            MetaParameter parameter = FindParameter(name);
            if (parameter == null)
                return null;
            // Value2 holds the value set at run time; when it is null, the parameter's Value is
            // returned.
            return parameter.Value2 ?? parameter.Value;
        }

        /// <summary>
        /// Значение параметра запроса (параметра фильтра или нового); null - значение по описанию.
        /// </summary>
        public void SetParameterValue(string name, object value)
        {
            MetaParameter parameter = FindParameter(name);
            // An unknown name adds an Object-typed parameter to the extra parameters. Later calls
            // find and overwrite it instead of adding a duplicate.
            if (parameter == null)
            {
                parameter = new MetaParameter();
                parameter.Name = name;
                parameter.Type = EDbType.Object;
                extraParameters.ParamList.Add(parameter);
            }
            parameter.Value2 = value;
        }

        /// <summary>
        /// Значения фильтра filterName: параметры фильтра по порядку получают значения values.
        /// </summary>
        public void SetFilterValues(string filterName, ArrayList values)
        {
            // Matches by Name or Mnemocode ignoring case, and sets every matching filter. Values
            // are assigned by position, and a null list clears all of them.
            foreach (MetaFilter filter in metaGrid.MetaFilterList)
            {
                if (!string.Equals(filter.Name, filterName, StringComparison.OrdinalIgnoreCase)
                    && !string.Equals(filter.Mnemocode, filterName, StringComparison.OrdinalIgnoreCase))
                    continue;
                for (int i = 0; i < filter.ParamList.Count; i++)
                    filter.ParamList[i].Value2 = values != null && i < values.Count ? values[i] : null;
            }
        }

        /// <summary>
        /// Значения параметров фильтра filterName (по имени или коду) по порядку; пусто, если
        /// такого фильтра нет.
        /// </summary>
        public ArrayList GetFilterValues(string filterName)
        {
            ArrayList values = new ArrayList();
            foreach (MetaFilter filter in metaGrid.MetaFilterList)
            {
                if (!string.Equals(filter.Name, filterName, StringComparison.OrdinalIgnoreCase)
                    && !string.Equals(filter.Mnemocode, filterName, StringComparison.OrdinalIgnoreCase))
                    continue;
                foreach (MetaParameter parameter in filter.ParamList)
                    values.Add(parameter.Value2);
                // Stops at the first matching filter, unlike SetFilterValues.
                break;
            }
            return values;
        }

        #endregion

        #region Строки

        private string RowGuidColumn
        {
            get { return metaGrid.RowGuid; }
        }

        public DataRow SelectedRow()
        {
            return GridView.GetDataRow(GridView.FocusedRowHandle);
        }

        public DataRow FocusedRow()
        {
            return SelectedRow();
        }

        public List<DataRow> SelectedRows()
        {
            List<DataRow> rows = new List<DataRow>();
            foreach (int handle in GridView.GetSelectedRows())
            {
                DataRow row = GridView.GetDataRow(handle);
                // Rows marked deleted or detached are skipped.
                if (row != null && row.RowState != DataRowState.Deleted && row.RowState != DataRowState.Detached)
                    rows.Add(row);
            }
            // With no usable selected rows it falls back to the focused row, so the list is empty
            // only when no data row is focused.
            if (rows.Count == 0)
            {
                DataRow row = SelectedRow();
                if (row != null)
                    rows.Add(row);
            }
            return rows;
        }

        /// <summary>Выбранные строки элементами (идентификатор, Guid, код, текст).</summary>
        public List<DataRowItem> SelectedDataRowItems
        {
            // Each selected row is wrapped together with this controller.
            get { return SelectedRows().ConvertAll(row => new DataRowItem(this, row)); }
        }

        public long RowId()
        {
            return RowId(SelectedRow());
        }

        public long RowId(DataRow row)
        {
            // No row, no id column in the description, or a row without that column all give 0.
            // The ?? keeps a null column name out of HasField. The Guid, text and code readers
            // below follow the same pattern, giving Guid.Empty or an empty string.
            return row == null || !row.HasField(metaGrid.RowId ?? string.Empty) ? 0 : row.GetLong(metaGrid.RowId);
        }

        public Guid RowGuid()
        {
            return RowGuid(SelectedRow());
        }

        public Guid RowGuid(DataRow row)
        {
            return row == null || !row.HasField(RowGuidColumn ?? string.Empty) ? Guid.Empty : row.GetGuid(RowGuidColumn);
        }

        public string RowText()
        {
            return RowText(SelectedRow());
        }

        public string RowText(DataRow row)
        {
            return row == null || !row.HasField(metaGrid.RowText ?? string.Empty) ? string.Empty : row.GetString(metaGrid.RowText);
        }

        public string RowCode(DataRow row)
        {
            return row == null || !row.HasField(metaGrid.RowCode ?? string.Empty) ? string.Empty : row.GetString(metaGrid.RowCode);
        }

        private DataRow FindRow(string column, object value)
        {
            // Returns null when no table is bound or the column name is empty or absent from the
            // table.
            if (dataSource == null || string.IsNullOrEmpty(column) || !dataSource.Columns.Contains(column))
                return null;
            // Linear scan in table order; the first non-deleted row whose normalized value equals
            // the normalized search value wins.
            foreach (DataRow row in dataSource.Rows)
            {
                if (row.RowState != DataRowState.Deleted && Equals(Normalize(row[column]), Normalize(value)))
                    return row;
            }
            return null;
        }

        /// <summary>
        /// Makes cell values and search values comparable across types. Null and DBNull become
        /// null, a string that parses as a Guid becomes that Guid, other strings are trimmed, and
        /// other convertible values become decimal. So a bigint cell 42 matches an int 42 (both
        /// 42m) and a cell " abc " matches "abc". A numeric string "42" stays a string and does not
        /// match 42.
        /// </summary>
        private static object Normalize(object value)
        {
            if (value == null || value == DBNull.Value)
                return null;
            if (value is Guid)
                return value;
            if (value is string)
            {
                Guid guid;
                return Guid.TryParse((string)value, out guid) ? (object)guid : ((string)value).Trim();
            }
            if (value is IConvertible)
            {
                try
                {
                    // A FormatException from the conversion leaves the value as it is.
                    return Convert.ToDecimal(value);
                }
                catch (FormatException)
                {
                }
            }
            return value;
        }

        private bool SelectRow(string column, object value)
        {
            DataRow row = FindRow(column, value);
            if (row == null)
                return false;
            // The table index is mapped to a view row handle; a negative handle leaves focus
            // unchanged and returns false.
            int handle = GridView.GetRowHandle(dataSource.Rows.IndexOf(row));
            if (handle < 0)
                return false;
            // Selection is cleared first so that in multi-select mode only the found row ends up
            // selected.
            GridView.ClearSelection();
            GridView.FocusedRowHandle = handle;
            GridView.SelectRow(handle);
            return true;
        }

        public DataRow LoadRowById(long id)
        {
            // Looks among the loaded rows first, and reloads only when the row is missing, then
            // searches once more. It returns null if the row is still absent; the reload also
            // moves focus as RefreshData does.
            DataRow row = FindRow(metaGrid.RowId, id);
            if (row == null)
            {
                RefreshData();
                row = FindRow(metaGrid.RowId, id);
            }
            return row;
        }

        public DataRow LoadRowByGuid(Guid id)
        {
            DataRow row = FindRow(RowGuidColumn, id);
            if (row == null)
            {
                RefreshData();
                row = FindRow(RowGuidColumn, id);
            }
            return row;
        }

        public void SelectRowById(long id)
        {
            SelectRow(metaGrid.RowId, id);
        }

        /// <summary>Делает текущей строку с идентификатором id.</summary>
        public void SetFocusedRow(long id)
        {
            SelectRowById(id);
        }

        public void SelectRowByGuid(Guid id)
        {
            SelectRow(RowGuidColumn, id);
        }

        /// <summary>Делает текущей строку с тем же Guid, что у строки row.</summary>
        public void SetFocusedRowByGuid(DataRow row)
        {
            SelectRowByGuid(RowGuid(row));
        }

        /// <summary>Делает текущей строку элемента (по Guid, иначе по идентификатору).</summary>
        public void SelectRow(DataRowItem item)
        {
            if (item == null)
                return;
            // The Guid is used when the item has one and the grid finds it; otherwise it falls
            // back to the id.
            if (!(item.Guid != Guid.Empty && SelectRow(RowGuidColumn, item.Guid)))
                SelectRow(metaGrid.RowId, item.Id);
        }

        public void SelectLastRow()
        {
            if (GridView.RowCount > 0)
                GridView.FocusedRowHandle = GridView.RowCount - 1;
        }

        public void DeleteRow(long id)
        {
            DataRow row = FindRow(metaGrid.RowId, id);
            if (row != null)
            {
                // Removes the row from the local table only; nothing is sent to the database. The
                // view is then refreshed to drop it.
                dataSource.Rows.Remove(row);
                GridView.RefreshData();
            }
        }

        public bool HasNext()
        {
            return GridView.FocusedRowHandle < GridView.RowCount - 1;
        }

        public bool HasPrev()
        {
            return GridView.FocusedRowHandle > 0;
        }

        public void NextItem()
        {
            GridView.MoveNext();
        }

        public void PrevItem()
        {
            GridView.MovePrev();
        }

        public DataRowItem Next()
        {
            // Returns null without moving when already at the last row; otherwise moves focus and
            // wraps the new current row. Prev mirrors this at the first row.
            if (!HasNext())
                return null;
            NextItem();
            return new DataRowItem(this, SelectedRow());
        }

        public DataRowItem Prev()
        {
            if (!HasPrev())
                return null;
            PrevItem();
            return new DataRowItem(this, SelectedRow());
        }

        #endregion

        #region Форма

        /// <summary>Делает таблицу текущей (её страница и фокус).</summary>
        public void Activate()
        {
            Control control = GridControl;
            // Walks up the parent chain and selects every enclosing tab page, so nested tab
            // controls all reveal the grid before it takes focus.
            for (Control child = control; child != null && child.Parent != null; child = child.Parent)
            {
                TabPage page = child.Parent as TabPage;
                TabControl tabs = page == null ? null : page.Parent as TabControl;
                if (tabs != null)
                    tabs.SelectedTab = page;
            }
            GridControl.Focus();
        }

        public bool IsNullOrPluginFormDisposed()
        {
            Form form = pluginForm as Form;
            // A missing form counts as disposed; a plugin form that is not a Form is treated as
            // alive.
            return pluginForm == null || (form != null && (form.IsDisposed || form.Disposing));
        }

        /// <summary>Таблицы нет или её форма закрыта.</summary>
        public static bool IsNullOrPluginFormDisposed(GridController gridController)
        {
            // A null controller also counts as disposed, so callers can test it without a separate
            // null check.
            return gridController == null || gridController.IsNullOrPluginFormDisposed();
        }

        public static bool IsNullOrPluginFormDisposed(IGridController gridController)
        {
            return gridController == null || gridController.IsNullOrPluginFormDisposed();
        }

        #endregion

        #region Действия

        private void CreateActions()
        {
            // Only visible action descriptions get buttons, added to the toolbar in description
            // order.
            foreach (MetaActionPluginGrid metaAction in metaGrid.MetaActionGrid)
            {
                if (!metaAction.Visible)
                    continue;
                ActionItem item = new ActionItem();
                item.Meta = metaAction;
                // When the type cannot be created or is not an IPluginGridAction, Action is null.
                // The button is still added, but UpdateActions disables it and Execute ignores it.
                item.Action = CreateAction(metaAction.NetType, metaAction.ToString());
                item.Button = new ToolStripButton(metaAction.Text);
                // The tooltip falls back to the button text.
                item.Button.ToolTipText = string.IsNullOrEmpty(metaAction.ToolTip) ? metaAction.Text : metaAction.ToolTip;
                Image image = AppManager.ButtonImage(metaAction.ButtonCode);
                if (image != null)
                {
                    item.Button.Image = image;
                    item.Button.DisplayStyle = ToolStripItemDisplayStyle.Image;
                }
                item.Button.Tag = metaAction;
                item.Button.Click += OnActionClick;
                panel.ToolStrip.Items.Add(item.Button);
                actions.Add(item);
            }
            // Only row-focus and double-click events are routed. Other event kinds, and events
            // whose type cannot be created, are skipped.
            foreach (MetaBaseObject gridEvent in metaGrid.Events)
            {
                MetaGridEvent metaEvent = gridEvent as MetaGridEvent;
                if (metaEvent == null)
                    continue;
                IPluginGridAction action = CreateAction(metaEvent.NetType, metaEvent.ToString());
                if (action == null)
                    continue;
                if (metaEvent is MetaGridRowFocusedChanged)
                    focusedRowActions.Add(action);
                else if (metaEvent is MetaGridDoubleClick)
                    doubleClickActions.Add(action);
            }
        }

        private static IPluginGridAction CreateAction(MetaNetType netType, string name)
        {
            try
            {
                // A created object that is not an IPluginGridAction gives null through the
                // as-cast; a creation exception is logged and also gives null.
                return MetaNetType.CreateInstance(netType) as IPluginGridAction;
            }
            catch (Exception ex)
            {
                Logger.ErrorException(string.Format("Действие {0} ({1}) не создано", name, netType), ex);
                return null;
            }
        }

        /// <summary>
        /// Разрешено ли пользователю действие: действия создания и изменения и действия с
        /// проверкой прав (IPluginGridSecurityAction) даются правами на плагин в каталоге формы.
        /// </summary>
        private bool Allowed(ActionItem item)
        {
            MetaActionPluginGrid metaAction = item.Meta;
            // Actions other than Create and Edit are always allowed, unless they implement
            // IPluginGridSecurityAction.
            if (metaAction.ActionButton != EActionPluginGrid.Create && metaAction.ActionButton != EActionPluginGrid.Edit
                && !(item.Action is IPluginGridSecurityAction))
                return true;
            // Without a form, a plugin description or a security context, the check is skipped and
            // the action is allowed.
            if (pluginForm == null || pluginForm.MetaPlugin == null || SecurityContextEx.Context == null)
                return true;
            // Permission is asked for the plugin id, the form's catalog id as a string and the
            // action's id.
            return SecurityContextEx.Context.TryPermission(pluginForm.MetaPlugin.Id, pluginForm.CatalogId.ToString(), metaAction.Id);
        }

        private void UpdateActions()
        {
            DataRow row = SelectedRow();
            foreach (ActionItem item in actions)
            {
                // A button is enabled only when its action exists, is permitted, and IsEnabled
                // accepts the current row, which may be null. An exception from IsEnabled is
                // logged and disables the button.
                bool enabled = item.Action != null && Allowed(item);
                if (enabled)
                {
                    try
                    {
                        enabled = item.Action.IsEnabled(this, row);
                    }
                    catch (Exception ex)
                    {
                        Logger.ErrorException(ex);
                        enabled = false;
                    }
                }
                item.Button.Enabled = enabled;
            }
        }

        /// <summary>
        /// Выполняет действие таблицы над текущей строкой, если оно разрешено.
        /// </summary>
        public void ExecuteAction(MetaActionPluginGrid metaAction)
        {
            // Matches by reference, so only the same MetaActionPluginGrid instance held by the
            // description finds its action.
            ActionItem item = actions.Find(a => a.Meta == metaAction);
            if (item != null)
                Execute(item);
        }

        private void Execute(ActionItem item)
        {
            // Permission and IsEnabled are checked again here, so calls from ExecuteAction,
            // double-click or keys obey the same rules as a click on an enabled button.
            if (item.Action == null || !Allowed(item))
                return;
            DataRow row = SelectedRow();
            if (!item.Action.IsEnabled(this, row))
                return;
            // The normal cursor is restored in finally even when the action throws; the exception
            // still reaches the caller.
            try
            {
                if (pluginForm != null)
                    pluginForm.SetCursorWait();
                item.Action.Execute(this, row);
            }
            finally
            {
                if (pluginForm != null)
                    pluginForm.SetCursorNormal();
            }
            // Button states are recomputed after the action, which may have changed the data or
            // the current row; this is skipped when the action throws.
            UpdateActions();
        }

        /// <summary>
        /// Выполняет первое действие вида kind (создание, изменение, удаление).
        /// </summary>
        public bool ExecuteAction(EActionPluginGrid kind)
        {
            // Takes the first action of that kind in description order. It returns true whenever
            // such an action exists, even if Execute then declines to run it.
            ActionItem item = actions.Find(a => a.Meta.ActionButton == kind);
            if (item == null)
                return false;
            Execute(item);
            return true;
        }

        private void OnActionClick(object sender, EventArgs e)
        {
            try
            {
                // Errors from the action are shown to the user instead of escaping the click
                // handler.
                Execute(actions.Find(item => item.Button == sender));
            }
            catch (Exception ex)
            {
                Logger.ShowError(ex);
            }
        }

        private void OnFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Order: buttons first, then row-focus event actions, then FocusedRowChanged
            // subscribers, then the master-row notification to PluginFormView. The event arguments
            // are never read, since RefreshData passes null.
            UpdateActions();
            DataRow row = SelectedRow();
            foreach (IPluginGridAction action in focusedRowActions)
            {
                if (action.IsEnabled(this, row))
                    action.Execute(this, row);
            }
            Action handler = FocusedRowChanged;
            if (handler != null)
                handler();
            PluginFormView view = pluginForm as PluginFormView;
            if (view != null)
                view.OnMasterRowChanged(this, row);
        }

        private void OnDoubleClick(object sender, EventArgs e)
        {
            PluginFormView view = pluginForm as PluginFormView;
            // In selection mode a double-click confirms the selection instead of running any
            // action.
            if (view != null && view.SelectMode != ESelectMode.None)
            {
                view.ConfirmSelection();
                return;
            }
            DataRow row = SelectedRow();
            // Configured double-click actions replace the default; only when there are none does
            // it fall back to the first Edit action.
            if (doubleClickActions.Count > 0)
            {
                foreach (IPluginGridAction action in doubleClickActions)
                {
                    if (action.IsEnabled(this, row))
                        action.Execute(this, row);
                }
                return;
            }
            ExecuteAction(EActionPluginGrid.Edit);
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            PluginFormView view = pluginForm as PluginFormView;
            // Enter confirms the selection only in selection mode; F5 reloads the data; other keys
            // are left to the view.
            if (e.KeyCode == Keys.Enter && view != null && view.SelectMode != ESelectMode.None)
            {
                view.ConfirmSelection();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.F5)
            {
                RefreshData();
                e.Handled = true;
            }
        }

        #endregion
    }
}
