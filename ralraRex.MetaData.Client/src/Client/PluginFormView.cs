/*
 * A window built from a MetaPlugin description. The constructor creates a GridController for each
 * MetaGrid: Down grids become detail tabs and the rest become master lists. It then creates plugin
 * components, placing them in the filter panel or as detail tabs, and lays everything out; data
 * loads on OnLoad through RefreshForm. RefreshForm first lets components push filter values into
 * grid parameters, then reloads the non-detail grids. OnMasterRowChanged copies the master row's
 * columns into detail grid parameters and reloads those grids. The same window serves as a
 * row-picker dialog through Show and ConfirmSelection, and it periodically saves draft documents
 * supplied by AutoSaveGetObject subscribers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Форма плагина по его описанию (MetaPlugin): компоненты фильтра сверху, таблицы (верхние -
    /// списки, нижние - на закладках подробностей), кнопки действий. Открывается окном программы
    /// или диалогом выбора строк.
    /// </summary>
    public class PluginFormView : Form, IPluginForm
    {
        /// <summary>Как часто форма просит документ для автосохранения.</summary>
        private const int AutoSaveInterval = 5 * 60 * 1000;

        private readonly MetaPlugin metaPlugin;
        /// <summary>
        /// All grids in MetaGrids order. Index 0 is the grid returned by Grid() and used by
        /// SimpleFilter.RefreshData.
        /// </summary>
        private readonly List<GridController> gridControllers = new List<GridController>();
        private readonly List<IPluginComponent> componentList = new List<IPluginComponent>();
        /// <summary>
        /// Panels created from components; each receives the master row in OnMasterRowChanged.
        /// </summary>
        private readonly List<Interfaces.IPluginGridPanel> gridPanels = new List<Interfaces.IPluginGridPanel>();
        private readonly ToolStrip toolStrip = new ToolStrip();
        private readonly FlowLayoutPanel filterPanel = new FlowLayoutPanel();
        private readonly TabControl tabDetail = new TabControl();
        private readonly ToolStripButton buttonSelect = new ToolStripButton("Выбрать");
        private readonly ToolStripButton buttonPin = new ToolStripButton("Закрепить");
        /// <summary>
        /// A Windows Forms timer, so AutoSave runs on the UI thread. It is enabled only while
        /// AutoSaveGetObject has subscribers.
        /// </summary>
        private readonly Timer autoSaveTimer = new Timer();
        private ESelectMode selectMode;
        /// <summary>
        /// The first non-Down grid. Only its row changes drive the detail grids, and it is the grid
        /// ConfirmSelection checks first.
        /// </summary>
        private GridController masterGrid;

        public PluginFormView(MetaPlugin metaPlugin)
            : this(metaPlugin, new DataService_BL())
        {
        }

        public PluginFormView(MetaPlugin metaPlugin, IDataService dataService)
        {
            if (metaPlugin == null)
                throw new ArgumentNullException("metaPlugin");
            this.metaPlugin = metaPlugin;
            // Mnemocode names both the form and its settings, and it also serves as the caption
            // when Name is empty.
            Name = metaPlugin.Mnemocode;
            Text = string.IsNullOrEmpty(metaPlugin.Name) ? metaPlugin.Mnemocode : metaPlugin.Name;
            SettingsName = metaPlugin.Mnemocode;
            Width = 900;
            Height = 600;
            KeyPreview = true;
            // Grids are built before components, so grid detail tabs come ahead of component panel
            // tabs. BuildLayout then needs the master list and the filled tab control.
            BuildToolStrip();
            List<GridController> masters = BuildGrids(dataService);
            BuildComponents();
            BuildLayout(masters);
            // Five minutes, but ticks only start once a handler subscribes to AutoSaveGetObject.
            autoSaveTimer.Interval = AutoSaveInterval;
            autoSaveTimer.Tick += (s, e) => AutoSave();
        }

        #region Построение формы

        private void BuildToolStrip()
        {
            toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            ToolStripButton buttonRefresh = new ToolStripButton("Обновить");
            buttonRefresh.Click += (s, e) => RefreshForm(true);
            toolStrip.Items.Add(buttonRefresh);
            buttonSelect.Click += (s, e) => ConfirmSelection();
            // Select is shown only in a select mode, and Pin only when Pinnable is set.
            buttonSelect.Visible = false;
            toolStrip.Items.Add(buttonSelect);
            // CheckOnClick makes Pin a toggle, and its Checked state is what Pinned reports.
            buttonPin.CheckOnClick = true;
            buttonPin.Visible = false;
            toolStrip.Items.Add(buttonPin);
        }

        private List<GridController> BuildGrids(IDataService dataService)
        {
            List<GridController> masters = new List<GridController>();
            foreach (MetaGrid metaGrid in metaPlugin.MetaGrids)
            {
                GridController controller = new GridController(this, metaGrid, dataService);
                gridControllers.Add(controller);
                // Passing the current tab count as the index appends the tab, so detail tabs
                // follow the MetaGrids order.
                if (metaGrid.GridPosition == EGridPosition.Down)
                    AddTabPageDetail(controller, tabDetail.TabPages.Count);
                else
                    masters.Add(controller);
            }
            // Null when every grid is a Down grid.
            masterGrid = masters.Count > 0 ? masters[0] : null;
            return masters;
        }

        private void BuildLayout(List<GridController> masters)
        {
            Control top = BuildMasters(masters);
            tabDetail.Dock = DockStyle.Fill;
            Control body;
            // There are three layouts. With no detail tabs only the masters show; with no masters
            // only the tabs show; with both, a horizontal split puts the masters above the tabs.
            // body is null only when there are neither grids nor tabs.
            if (tabDetail.TabPages.Count == 0)
                body = top;
            else if (top == null)
                body = tabDetail;
            else
            {
                SplitContainer split = new SplitContainer();
                split.Orientation = Orientation.Horizontal;
                split.Dock = DockStyle.Fill;
                split.Panel1.Controls.Add(top);
                split.Panel2.Controls.Add(tabDetail);
                body = split;
            }
            if (body != null)
            {
                body.Dock = DockStyle.Fill;
                Controls.Add(body);
            }
            // Windows Forms docks the last-added control first. Adding the Fill body first and the
            // toolbar last therefore puts the toolbar at the very top, the filter panel under it,
            // and the body in the remaining space.
            filterPanel.Dock = DockStyle.Top;
            filterPanel.AutoSize = true;
            Controls.Add(filterPanel);
            toolStrip.Dock = DockStyle.Top;
            Controls.Add(toolStrip);
        }

        private static Control BuildMasters(List<GridController> masters)
        {
            if (masters.Count == 0)
                return null;
            // A single master is placed directly, without a splitter.
            if (masters.Count == 1)
                return masters[0].GridControlPanel;
            // Левая таблица (или первая) - слева, остальные - справа одна под другой.
            GridController left = masters.Find(g => g.MetaGrid.GridPosition == EGridPosition.Left) ?? masters[0];
            SplitContainer split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            split.Panel1.Controls.Add(left.GridControlPanel);
            Control right = null;
            // With masters A (Left), B and C, right becomes B, then a split with B above C. A
            // fourth grid D nests that split again: (B over C) above D.
            foreach (GridController grid in masters)
            {
                if (grid == left)
                    continue;
                if (right == null)
                    right = grid.GridControlPanel;
                else
                {
                    SplitContainer inner = new SplitContainer();
                    inner.Orientation = Orientation.Horizontal;
                    inner.Dock = DockStyle.Fill;
                    inner.Panel1.Controls.Add(right);
                    inner.Panel2.Controls.Add(grid.GridControlPanel);
                    right = inner;
                }
            }
            split.Panel2.Controls.Add(right);
            return split;
        }

        private void BuildComponents()
        {
            foreach (MetaComponent metaComponent in metaPlugin.Components)
            {
                object instance;
                try
                {
                    // A failure to create a component is logged and that component is skipped, so
                    // the rest of the form is still built.
                    instance = MetaNetType.CreateInstance(metaComponent.MetaNetType);
                }
                catch (Exception ex)
                {
                    Logger.ErrorException(string.Format("Компонент {0} ({1}) не создан", metaComponent, metaComponent.MetaNetType), ex);
                    continue;
                }
                // The panel test comes first, so a type that is both a panel and an
                // IPluginComponent is only added as a tab and is never initialized.
                Interfaces.IPluginGridPanel panel = instance as Interfaces.IPluginGridPanel;
                if (panel != null)
                {
                    // Панель подробностей - отдельная закладка.
                    gridPanels.Add(panel);
                    // The tab text and key use Name, falling back to Mnemocode when Name is empty.
                    string key = string.IsNullOrEmpty(metaComponent.Name) ? metaComponent.Mnemocode : metaComponent.Name;
                    TabPage page = new TabPage(key) { Name = key };
                    panel.Control.Dock = DockStyle.Fill;
                    page.Controls.Add(panel.Control);
                    tabDetail.TabPages.Add(page);
                    continue;
                }
                IPluginComponent component = instance as IPluginComponent;
                // Instances of any other type are ignored.
                if (component == null)
                    continue;
                component.Initialize(this, metaComponent);
                componentList.Add(component);
                // A component with no control still receives RefreshData calls.
                if (component.Control != null)
                    filterPanel.Controls.Add(component.Control);
            }
        }

        /// <summary>
        /// Ставит таблицу detail на закладку подробностей с номером index (ключ и текст закладки -
        /// имя таблицы).
        /// </summary>
        public void AddTabPageDetail(GridController detail, int index)
        {
            if (detail == null)
                return;
            string key = string.IsNullOrEmpty(detail.MetaGrid.Name) ? detail.MetaGrid.Mnemocode : detail.MetaGrid.Name;
            TabPage page = new TabPage(key);
            page.Name = key;
            page.Controls.Add(detail.GridControlPanel);
            // An out-of-range index appends the tab; for example, index 7 with 2 tabs becomes 2.
            if (index < 0 || index > tabDetail.TabPages.Count)
                index = tabDetail.TabPages.Count;
            tabDetail.TabPages.Insert(index, page);
        }

        #endregion

        #region IPluginForm

        public MetaPlugin MetaPlugin
        {
            get { return metaPlugin; }
        }

        public List<IPluginComponent> ComponentList
        {
            get { return componentList; }
        }

        /// <summary>Каталог (папка) документов формы; 0 - без каталогов.</summary>
        public long CatalogId { get; set; }

        public List<GridController> GridControllers
        {
            get { return gridControllers; }
        }

        public GridController Grid()
        {
            return Grid(0);
        }

        public GridController Grid(int index)
        {
            // An out-of-range index gives null instead of throwing.
            return index >= 0 && index < gridControllers.Count ? gridControllers[index] : null;
        }

        public GridController Grid(EGridPosition position)
        {
            // Returns the first grid with that position, or null.
            return gridControllers.Find(g => g.MetaGrid.GridPosition == position);
        }

        /// <summary>Таблица по коду (или имени); null, если такой нет.</summary>
        public GridController Grid(string name)
        {
            // Mnemocode is checked across all grids before Name, so a code match wins even if
            // another grid's name also matches.
            return gridControllers.Find(g => string.Equals(g.MetaGrid.Mnemocode, name, StringComparison.OrdinalIgnoreCase))
                ?? gridControllers.Find(g => string.Equals(g.MetaGrid.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The explicit interface members return the same controllers as the public overloads.
        /// </summary>
        IGridController IPluginForm.Grid()
        {
            return Grid();
        }

        IGridController IPluginForm.Grid(int index)
        {
            return Grid(index);
        }

        IGridController IPluginForm.Grid(EGridPosition position)
        {
            return Grid(position);
        }

        IGridController IPluginForm.Grid(string name)
        {
            return Grid(name);
        }

        public void RefreshForm()
        {
            RefreshForm(true);
        }

        /// <summary>
        /// Обновляет компоненты и загружает таблицы списка (подробности загружаются по строке
        /// списка). reload = false - только компоненты.
        /// </summary>
        public void RefreshForm(bool reload)
        {
            // The finally block restores the cursor even when a refresh throws.
            SetCursorWait();
            try
            {
                // Components run first, so filter values are already in grid parameters when the
                // grids reload.
                foreach (IPluginComponent component in componentList)
                    component.RefreshData();
                if (!reload)
                    return;
                foreach (GridController grid in gridControllers)
                {
                    // Detail grids are skipped here because they load from the master row in
                    // OnMasterRowChanged.
                    if (grid.MetaGrid.GridPosition != EGridPosition.Down)
                        grid.RefreshData();
                }
            }
            finally
            {
                SetCursorNormal();
            }
        }

        /// <summary>Загружает данные формы.</summary>
        public void Initialize()
        {
            RefreshForm(true);
        }

        /// <summary>Загружает данные формы (описание metaPlugin - описание этой формы).</summary>
        public void Initialize(MetaPlugin metaPlugin)
        {
            // Accepts null, this same description or one with the same Mnemocode; the form is only
            // reloaded, never rebuilt.
            if (metaPlugin != null && metaPlugin != this.metaPlugin && metaPlugin.Mnemocode != this.metaPlugin.Mnemocode)
                throw new ArgumentException(string.Format("Форма построена по описанию {0}", this.metaPlugin.Mnemocode), "metaPlugin");
            RefreshForm(true);
        }

        /// <summary>
        /// Первый элемент формы типа controlType: компонент плагина (и не элемент управления)
        /// или элемент управления формы.
        /// </summary>
        public object FindControl(Type controlType)
        {
            // Each component is tested before its controls, and all components are tested before
            // the form's own control tree, which also contains their controls.
            foreach (IPluginComponent component in componentList)
            {
                if (controlType.IsInstanceOfType(component))
                    return component;
                Control found = FindControl(component.Control, controlType);
                if (found != null)
                    return found;
            }
            return FindControl(this, controlType);
        }

        /// <summary>
        /// A depth-first search that tests the parent before its children and returns the first
        /// match in Controls order.
        /// </summary>
        private static Control FindControl(Control parent, Type controlType)
        {
            if (parent == null)
                return null;
            if (controlType.IsInstanceOfType(parent))
                return parent;
            foreach (Control child in parent.Controls)
            {
                Control found = FindControl(child, controlType);
                if (found != null)
                    return found;
            }
            return null;
        }

        public void SetCursorWait()
        {
            Cursor = Cursors.WaitCursor;
        }

        public void SetCursorNormal()
        {
            Cursor = Cursors.Default;
        }

        #endregion

        #region Выбор строк

        /// <summary>Режим выбора строк; ESelectMode.None - обычное окно списка.</summary>
        public ESelectMode SelectMode
        {
            get { return selectMode; }
            set
            {
                selectMode = value;
                // Select is visible in every mode except None, and grids allow multiple selection
                // only in Multi.
                buttonSelect.Visible = value != ESelectMode.None;
                foreach (GridController grid in gridControllers)
                    grid.MultiSelect = value == ESelectMode.Multi;
            }
        }

        /// <summary>Строки выбраны (после закрытия диалога выбора).</summary>
        public bool SelectResult { get; private set; }

        /// <summary>Пользователь выбрал строки.</summary>
        public event EventHandler Selected;

        /// <summary>Перед выбором строк: обработчик может отменить выбор (Cancel).</summary>
        public event System.ComponentModel.CancelEventHandler Selecting;

        /// <summary>Можно ли закрепить форму выбора, чтобы выбирать несколько раз.</summary>
        public bool Pinnable
        {
            get { return buttonPin.Visible; }
            set { buttonPin.Visible = value; }
        }

        /// <summary>Форма закреплена: после выбора она остаётся открытой.</summary>
        public bool Pinned
        {
            get { return buttonPin.Checked; }
            set { buttonPin.Checked = value; }
        }

        /// <summary>
        /// Ставит форму в центр экрана (вызывается и снаружи, например из обработчика загрузки).
        /// </summary>
        public new void CenterToScreen()
        {
            base.CenterToScreen();
        }

        /// <summary>
        /// Показывает форму диалогом выбора строк в режиме selectMode.
        /// </summary>
        public DialogResult Show(ESelectMode selectMode)
        {
            SelectMode = selectMode;
            // Reset so the result of an earlier selection does not carry over into this dialog.
            SelectResult = false;
            // Only the default location is replaced; a StartPosition set by the caller is kept.
            if (StartPosition == FormStartPosition.WindowsDefaultLocation)
                StartPosition = FormStartPosition.CenterScreen;
            return ShowDialog();
        }

        /// <summary>
        /// Подтверждение выбора: есть текущая строка - выбор сделан; незакреплённая форма
        /// закрывается.
        /// </summary>
        public void ConfirmSelection()
        {
            if (selectMode == ESelectMode.None)
                return;
            // masterGrid is null only when all grids are Down grids, and then the first grid is
            // used.
            GridController grid = masterGrid ?? Grid();
            // With no current row nothing happens and the dialog stays open.
            if (grid == null || grid.SelectedRow() == null)
                return;
            // A local copy of the delegate is taken before the null test and the call.
            System.ComponentModel.CancelEventHandler selecting = Selecting;
            if (selecting != null)
            {
                System.ComponentModel.CancelEventArgs args = new System.ComponentModel.CancelEventArgs();
                selecting(this, args);
                if (args.Cancel)
                    return;
            }
            // SelectResult is set before Selected is raised, so handlers can read it.
            SelectResult = true;
            EventHandler selected = Selected;
            if (selected != null)
                selected(this, EventArgs.Empty);
            // A pinned form stays open for the next selection, and DialogResult is left unset.
            if (Pinned)
                return;
            // Setting DialogResult closes a modal dialog; a window shown modeless has to be closed
            // explicitly.
            DialogResult = DialogResult.OK;
            if (!Modal)
                Close();
        }

        #endregion

        #region Подробности

        /// <summary>Закладки таблиц подробностей.</summary>
        public TabControl TabDetail
        {
            get { return tabDetail; }
        }

        public ToolStrip ToolStrip
        {
            get { return toolStrip; }
        }

        /// <summary>
        /// Сменилась строка списка: таблицы подробностей получают её поля параметрами (@ПОЛЕ) и
        /// загружаются заново.
        /// </summary>
        internal void OnMasterRowChanged(GridController grid, DataRow row)
        {
            // Row changes in other master grids are ignored.
            if (grid != masterGrid)
                return;
            // Panels receive every row change, including a null row.
            foreach (Interfaces.IPluginGridPanel panel in gridPanels)
                panel.RefreshData(grid, row);
            foreach (GridController detail in gridControllers)
            {
                if (detail.MetaGrid.GridPosition != EGridPosition.Down)
                    continue;
                // A null row clears the detail grid without running a query.
                if (row == null)
                {
                    detail.DataSource = null;
                    continue;
                }
                // Every column of the master row becomes a parameter named @ plus the column name;
                // for example, a column ID_DOC holding 42 sets @ID_DOC to 42.
                foreach (DataColumn column in row.Table.Columns)
                    detail.SetParameterValue("@" + column.ColumnName, row[column]);
                // A failure in one detail grid is logged and the remaining details still load.
                try
                {
                    detail.RefreshData();
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }
            }
        }

        #endregion

        #region Настройки и автосохранение

        /// <summary>Имя, под которым хранятся настройки формы.</summary>
        public string SettingsName { get; set; }

        /// <summary>Добавка к имени настроек (одна форма в разных местах программы).</summary>
        public string SettingsSuffix { get; set; }

        /// <summary>
        /// The private backing event; the public AutoSaveGetObject wraps it so it can switch the
        /// timer.
        /// </summary>
        private event EventHandler<AutoSaveGetObjectEventArgs> autoSaveGetObject;

        /// <summary>
        /// Форма редактирования отдаёт документ, который форма плагина периодически сохраняет
        /// черновиком.
        /// </summary>
        public event EventHandler<AutoSaveGetObjectEventArgs> AutoSaveGetObject
        {
            add
            {
                autoSaveGetObject += value;
                // Any subscription starts the timer.
                autoSaveTimer.Enabled = true;
            }
            remove
            {
                autoSaveGetObject -= value;
                // The timer stops when the last handler is removed.
                autoSaveTimer.Enabled = autoSaveGetObject != null;
            }
        }

        /// <summary>
        /// Просит документы у подписчиков и сохраняет их черновиками в папке настроек
        /// пользователя (AutoSave\ПЛАГИН\Unique.xml).
        /// </summary>
        public void AutoSave()
        {
            // A snapshot of the delegate, so handlers added or removed during the loop do not
            // affect this pass.
            EventHandler<AutoSaveGetObjectEventArgs> handlers = autoSaveGetObject;
            if (handlers == null)
                return;
            // Each handler is called on its own, so a handler that throws or returns no Document
            // does not stop the others.
            foreach (EventHandler<AutoSaveGetObjectEventArgs> handler in handlers.GetInvocationList())
            {
                AutoSaveGetObjectEventArgs args = new AutoSaveGetObjectEventArgs();
                try
                {
                    handler(this, args);
                    if (args.Document == null)
                        continue;
                    // The folder is AutoSave under the config folder of the logged-in user, or of
                    // null when nobody is logged in, then the plugin Mnemocode, or PLUGIN when
                    // that is null.
                    string dir = Path.Combine(Utils.ConfigDir(SecurityContextEx.IsLogin() ? SecurityContextEx.Context.User : null), "AutoSave", metaPlugin.Mnemocode ?? "PLUGIN");
                    Directory.CreateDirectory(dir);
                    // The file is named after Unique, so a later draft with the same Unique
                    // overwrites the previous one.
                    args.Document.Save(Path.Combine(dir, args.Unique + ".xml"));
                }
                catch (Exception ex)
                {
                    Logger.ErrorException(ex);
                }
            }
        }

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Nothing is loaded in the designer.
            if (DesignMode)
                return;
            try
            {
                // A loading error is shown to the user instead of escaping OnLoad, so the window
                // still opens.
                RefreshForm(true);
            }
            catch (Exception ex)
            {
                Logger.ShowError(ex);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The timer is stopped first, so no AutoSave runs after the window closes.
            autoSaveTimer.Enabled = false;
            base.OnFormClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is not in a component container, so it is disposed here with the form.
            if (disposing)
                autoSaveTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
