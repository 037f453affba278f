/*
 * Edits one inventory statement (INVENTORY_VED) whose rows (INVENTORY_VED_ITEM) are bound straight
 * to the tecItems grid. Object2Control loads the document into the controls, sets isProc from
 * DOC_STATE, picks the cell-formatting delegates and creates addItemsHelper; Control2Object writes
 * the controls back, including the totals that CalculateSummary leaves in the Tag of each total
 * box. Rows come from the search panel, the Actions menu (stock remains, TCD data read live or
 * from a file) and the copy and edit dialogs. Each path loads rows through InventoryController,
 * passes them through addItemsHelper for CODE_1C and store place, then recomputes totals and
 * resets the grid. Object2Control must run before any path that touches addItemsHelper, which is
 * null until then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ralraRex.Client.Core.Controls;
using ralraRex.Client.Core.OptionsEx;
using ralraRex.Client.Core.Store;
using ralraRex.Client.Core.TCD;
using ralraRex.Client.Core.TCD_Gardelia;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Controls;
using ralraRex.CommonEx.StockFilter.New;
using ralraRex.Dictionary.Client;
using ralraRex.Inventory.Client.InventorySved;
using ralraRex.Inventory.Client.InventorySved.Correct;
using ralraRex.Inventory.Client.InventoryVed.New.BusinessObject;
using ralraRex.Inventory.Client.InventoryVed.New.Server;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Parsers;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData;
using ralraRex.MetaData.Client.PluginFilter;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Extensions;
using ralraRex.MetaData.MetaGe;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.Compilation;

namespace ralraRex.Inventory.Client.InventoryVed.New.Client
{
    public partial class InventoryVedForm :
        BaseForm,
        IBaseFormMethods,
            IKizView<INVENTORY_VED_ITEM>
    {
        #region Private Fields


        /// <summary>
        /// Business-layer object used throughout: the STU contractor id, system options, TCD lot
        /// and goods lookups, barcode-to-lot lookups and KIZ lot loading.
        /// </summary>
        private readonly INVENTORY_VED_BL _bl = new INVENTORY_VED_BL();
        /// <summary>
        /// Backs the Actions button. Its items are added in the Load handler, and each adder first
        /// checks the caption so that an item is never added twice.
        /// </summary>
        private readonly ContextMenu _menu = new ContextMenu();
        /// <summary>
        /// Supplies UseColoring, which decides whether the advanced shortage/excess coloring is
        /// used, and GetRowColor, which picks that color.
        /// </summary>
        private readonly InventoryCorrectRowStyle rowStyle = new InventoryCorrectRowStyle();


        /// <summary>
        /// Created in the constructor with this form as its IKizView. It attaches KIZ codes to rows
        /// and exposes the NotReady and NotUnique flags that IsKizError reads.
        /// </summary>
        readonly KizController<INVENTORY_VED_ITEM> _kizController;

        /// <summary>
        /// Loaded once in the constructor. Only when it is non-empty do the coloring methods paint
        /// rows by their ERROR code.
        /// </summary>
        string _idContractorStu;
        /// <summary>
        /// Format for the computed shortage and excess cells: group separators and no decimals, so
        /// 1234.6 is shown as 1,235 under a culture that groups with commas.
        /// </summary>
        const string numberFormatPattern = "n0";

        /// <summary>
        /// Context-menu twins of the toolbar buttons. They share text, image and click handler with
        /// the buttons and add the shortcuts Insert, F2, Delete and F3.
        /// </summary>
        ToolStripMenuItem _tsmiAdd;
        ToolStripMenuItem _tsmiCopy;
        ToolStripMenuItem _tsmiDel;
        ToolStripMenuItem _tsmiEdit;

        /// <summary>
        /// Cache for ShowEditWindowOnBarcodeScan. It stays null until the property is first read.
        /// </summary>
        bool? _showEditWindowOnBarcodeScan;
        /// <summary>
        /// Created in Object2Control. CalculateSummary, BindingSource_ListChanged, the menu actions
        /// and store_ValueChanged all depend on it being set.
        /// </summary>
        AddItemsHelperInventoryVedInternal addItemsHelper;
        /// <summary>
        /// Built in code rather than in the designer. The Load handler puts it into panelSearch,
        /// and searchPanel_BeforePluginShow copies its state into the KizOnly filter of both plugin
        /// types.
        /// </summary>
        readonly CheckBox _checkKizOnly;

        /// <summary>
        /// True when DOC_STATE is exactly "PROC". It decides which formatting delegate is installed
        /// and which shortage/excess pair drives the row colors.
        /// </summary>
        bool isProc;

        /// <summary>
        /// Grid columns found by name in InitThings. While one stays null, the formatting methods
        /// leave that column's cells as the grid formats them.
        /// </summary>
        DataGridViewColumn shortageBeforeProcColumn;
        DataGridViewColumn excessBeforeProcColumn;
        DataGridViewColumn shortageColumn;
        DataGridViewColumn excessColumn;

        /// <summary>
        /// Scratch values rewritten for the row of each cell being formatted. The calculated-fields
        /// step fills them and the coloring step then reads them within the same delegate call, so
        /// that order must be kept.
        /// </summary>
        decimal shortage;
        decimal excess;
        decimal shortageBeforeProc;
        decimal excessBeforeProc;

        /// <summary>
        /// Delegate that formats one cell of one row. A single CellFormatting handler is subscribed
        /// once and always calls whichever delegate is stored here.
        /// </summary>
        Action<object, DataGridViewCellFormattingEventArgs, INVENTORY_VED_ITEM> cellFormattinAction;

        /// <summary>
        /// Set when inline editing of the QUANTITY column begins. Only QUANTITY is copied from the
        /// current row; every other field keeps its default value.
        /// </summary>
        INVENTORY_VED_ITEM _inventoryVedItemBeforeEdit;

        #endregion

        #region properties

        /// <summary>
        /// Открывать окно редактирования товара при сканировании штрихкода
        /// </summary>
        public bool ShowEditWindowOnBarcodeScan
        {
            // Reads the option lazily and keeps it for the lifetime of the form, so a change to
            // the option made while the form is open has no effect.
            get
            {
                if (!_showEditWindowOnBarcodeScan.HasValue)
                {
                    var sysOption = SysOption.GetValue("SHOW_EDIT_WINDOW_ON_BARCODE_SEARCH");
                    // True only when the option text equals "Да" exactly. A missing option or any
                    // other text gives false.
                    _showEditWindowOnBarcodeScan = sysOption != null && sysOption == "Да";
                }

                return _showEditWindowOnBarcodeScan.Value;
            }
        }

        #endregion

        #region ctor

        public InventoryVedForm()
        {
            // Must come first, because every control wired up below is created by
            // InitializeComponent.
            InitializeComponent();

            // Needs the designer controls in place, since the controller reaches searchPanel and
            // tecItems through the IKizView members of this form.
            _kizController = new KizController<INVENTORY_VED_ITEM>(this, true);

            //отключаем кнопки перехода между документами
            DisableNextPrevButtons();
            // Двойной щелчок открывает форму редактирования
            tecItems.DataGridView.CellDoubleClick += OnGridMouseDoubleClick;
            // Enter on a row opens the edit dialog; see OnGridKeyDown.
            tecItems.DataGridView.KeyDown += OnGridKeyDown;
            // Each added or changed row gets its CODE_1C and store place filled as soon as the
            // list reports it.
            tecItems.BindingSource.ListChanged += BindingSource_ListChanged;
            // Begin/end handlers guard inline edits and recompute totals after each one.
            tecItems.GridCellBeginEdit += OnGridCellBeginEdit;
            tecItems.GridCellEndEdit += OnGridCellEndEdit;


            // Stays subscribed only until InitThings has found all four computed columns; the
            // handler then detaches itself.
            tecItems.DataGridView.ColumnStateChanged += DataGridView_ColumnStateChanged;

            // The context-menu items reuse the toolbar's handlers, so a click in either place does
            // the same thing.
            _tsmiAdd = new ToolStripMenuItem(tsbAdd.Text, tsbAdd.Image, OnAddItems, Keys.Insert);
            _tsmiEdit = new ToolStripMenuItem(tsbEdit.Text, tsbEdit.Image, OnEditItem, Keys.F2);
            _tsmiDel = new ToolStripMenuItem(tsbDel.Text, tsbDel.Image, OnDelItems, Keys.Delete);
            _tsmiCopy = new ToolStripMenuItem(tsbCopy.Text, tsbCopy.Image, OnCopyItem, Keys.F3);

            // Read once here. The coloring methods only test whether the value is empty.
            _idContractorStu = _bl.GetIdContractorSTU();

            // The same value 23 is used for the store control's DocumentTypeId and for the
            // LoadKizLot call.
            searchPanel.IdTable = 23L;
            // BeforePluginShow configures the lookup plugins before they open; ValuesChanged
            // receives the lots or goods the user picked or scanned.
            searchPanel.BeforePluginShow += searchPanel_BeforePluginShow;
            searchPanel.ValuesChanged += searchPanel_ValuesChanged;
            searchPanel.KizSpecialValidation = true;

            // Only configured here. The Load handler places it into panelSearch next to the other
            // filter checkboxes.
            _checkKizOnly = new CheckBox();
            _checkKizOnly.AutoSize = true;
            _checkKizOnly.Dock = DockStyle.Left;
            _checkKizOnly.Name = "_checkKizOnly";
            _checkKizOnly.Text = "Только КИЗ";
            _checkKizOnly.UseVisualStyleBackColor = true;
            // Static reset called on every construction of the form.
            INVENTORY_VED_BL.ResetSysOptionKizInventoryWarning();
        }

        #endregion

        #region Grid

        /// <summary>
        /// Subscribes the CellFormatting handler only on the first call, while the delegate is
        /// still null. Later calls (one per Object2Control) only swap the delegate, so handlers
        /// never pile up. There are four combinations: proc or saved, crossed with advanced or
        /// simple coloring.
        /// </summary>
        void SetUpGridCellFormatting()
        {
            if (cellFormattinAction == null)
                tecItems.DataGridView.CellFormatting +=
                    (o, e) =>
                    {
                        // Looks the row up through the binding source by row index. Rows that are
                        // not INVENTORY_VED_ITEM are skipped.
                        var gridItem = tecItems.BindingSource[e.RowIndex] as INVENTORY_VED_ITEM;
                        if (gridItem != null)
                            cellFormattinAction(o, e, gridItem);
                    };

            // Advanced coloring also colors rows by shortage/excess; simple coloring only marks
            // error codes and rows with zero retail price.
            if (rowStyle.UseColoring)
            {
                // A processed statement also computes the before-processing quantities, and
                // advanced coloring then uses those instead of the current ones.
                if (isProc)
                    cellFormattinAction = (o, e, i) =>
                        {
                            // Computed first so that the coloring call below sees this row's
                            // shortage and excess values.
                            CellFormattingCalculatedFieldsForProc(i, o, e);
                            CellFormattingColoringAdvanced(i, e);
                        };
                else
                    cellFormattinAction = (o, e, i) =>
                        {
                            CellFormattingCalculatedFieldsForSave(i, o, e);
                            CellFormattingColoringAdvanced(i, e);
                        };
            }
            else
            {
                if (isProc)
                    cellFormattinAction = (o, e, i) =>
                        {
                            CellFormattingCalculatedFieldsForProc(i, o, e);
                            CellFormattingColoringSimple(i, e);
                        };
                else
                    cellFormattinAction = (o, e, i) =>
                        {
                            CellFormattingCalculatedFieldsForSave(i, o, e);
                            CellFormattingColoringSimple(i, e);
                        };
            }
        }

        /// <summary>
        /// Fires whenever a column changes state, which gives InitThings a chance to find columns
        /// that appear after binding.
        /// </summary>
        void DataGridView_ColumnStateChanged(object sender, DataGridViewColumnStateChangedEventArgs e)
        {
            INVENTORY_VED oDoc = (INVENTORY_VED)EditObject;

            // Only fills references that are still null; references already found are kept.
            InitThings(oDoc);

            // Once all four columns are known the handler removes itself. If any column never
            // exists it stays subscribed and retries on each later change.
            if (shortageBeforeProcColumn != null && excessBeforeProcColumn != null
                && shortageColumn != null && excessColumn != null)
                tecItems.DataGridView.ColumnStateChanged -= DataGridView_ColumnStateChanged;
        }

        #endregion

        #region IDocumentView Members

        /// <summary>
        /// Read by the KIZ code and mirrored into REQUIRED_SCAN_KIZ by CheckKizScan_CheckedChanged.
        /// </summary>
        public bool RequiredScanKiz => checkKizScan.Checked;

        public string DocumentType => "Инвентаризационная ведомость";

        #endregion

        #region Form

        /// <summary>
        /// Загрузка формы
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InventoryFormNew_Load(object sender, EventArgs e)
        {
            // Replaces the table editor's own context menu items with the four edit actions.
            tecItems.ContextMenuGrid.Items.Clear();
            tecItems.ContextMenuGrid.Items.AddRange(new ToolStripItem[]
            {
                _tsmiAdd, _tsmiEdit, _tsmiDel, _tsmiCopy
            });
            // Full-row multi-select is what lets OnDelItems remove several selected rows at once.
            tecItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecItems.DataGridView.MultiSelect = true;
            tecItems.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;

            // The stock-remains column is removed only when the option is exactly "0"; any other
            // value keeps it.
            if (SysOption.GetValue("SHOW_INVENTORY_VED_IN_STORE_COLUMN") == "0")
            {
                tecItems.DataGridView.Columns.Remove("QUANTITY_REM");
            }

            // Создаем презентатор, контроллирующий вывод информацию по кизам в presantation
            searchPanel.KizPresenter = new InventoryKizPresenter(tecItems);

            // Items appear in the Actions menu in this call order. FillQuantity and RemoveErrors
            // only register their menu items; the work is done by the click handlers.
            AddMenuItemRemains(); // получить остатки
            AddMenuItemRemainsKizOnly(); // получить остатки маркированные
            AddMenuItemMissingRemains(); //получить недостающие остатки
            AddMenuItemGetTCDData(); //Получить данные с ТСД
            AddMenuItemGetTCDDataFromFile(); // Загрузить данные с ТСД из файла и получить остатки
            AddMenuItemGetLotsByTCDData(); // получить остатки по данным с тсд
            AddMenuItemGetTCDGoods(); // Первоначальная инвентаризация из тсд
            FillQuantity(); // Заполнить факт. кол-во документальными остатками
            RemoveErrors(); // Удалить строки, в которых не удалось подставить код АП

            // Rebuilds the search strip so that _checkKizOnly is included. WinForms docks the
            // last-added control first, so from the left the order is checkEs, checkSearch,
            // chkRemainsOnly, _checkKizOnly, and searchPanel (Fill) takes the remaining width.
            panelSearch.Controls.Clear();
            panelSearch.Controls.Add(searchPanel);
            panelSearch.Controls.Add(_checkKizOnly);
            panelSearch.Controls.Add(chkRemainsOnly);
            panelSearch.Controls.Add(checkSearch); // Подбирать из ТО
            panelSearch.Controls.Add(checkEs); // ЕС
        }

        void OnGridCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // In a read-only document every inline edit is cancelled before any value changes.
            if (!CanModify)
            {
                e.Cancel = true;
                return;
            }
            _inventoryVedItemBeforeEdit = new INVENTORY_VED_ITEM();
            var current = tecItems.BindingSource.Current as INVENTORY_VED_ITEM;
            // Only the QUANTITY column is guarded; other editable columns proceed normally.
            if (current != null && e.ColumnIndex >= 0 && tecItems.DataGridView.Columns[e.ColumnIndex].DataPropertyName == "QUANTITY")
            {
                _inventoryVedItemBeforeEdit.QUANTITY = current.QUANTITY;
                // && binds before ||. An edit is refused when mandatory scanning is on and the
                // row's KIZ is whole (NUMERATOR >= DENOMINATOR), or whenever the row already has a
                // KIZ attached. Example: scanning off and two KIZ attached means refused; scanning
                // on, NUMERATOR 1, DENOMINATOR 3 and no KIZ means allowed.
                e.Cancel = checkKizScan.Checked && current.NUMERATOR >= current.DENOMINATOR ||
                           current.Kiz.Count > 0;
            }
        }

        void OnGridCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            var item = tecItems.BindingSource.Current;
            // Totals are recomputed after every inline edit, and then only the current row is
            // re-read from its data.
            CalculateSummary();
            GridReset(true);
        }


        void BindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            var inventory = (INVENTORY_VED)EditObject;

            // Only added and changed rows are processed; removals, moves and resets are ignored.
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                case ListChangedType.ItemChanged:
                    var addedItem = new List<INVENTORY_VED_ITEM>
                    {
                        (INVENTORY_VED_ITEM) tecItems.BindingSource[e.NewIndex]
                    };

                    // Works on a one-element list, so only the affected row is initialised and not
                    // the whole document.
                    addItemsHelper.InitCode1C(addedItem);
                    addItemsHelper.RefreshItemsStorePlace(addedItem, inventory.ID_CONTRACTOR);
                    break;
            }
        }

        void InitCode1C()
        {
            // Null when the grid's DataSource is not a List of rows.
            var items = tecItems.DataSource as List<INVENTORY_VED_ITEM>;
            addItemsHelper.InitCode1C(items);
        }

        #endregion

        #region MenuItems

        /// <summary>
        /// Сформировать меню при нажатии на кнопку/сформировать контекстное меню для грида
        /// </summary>
        private void AddMenuItemRemains()
        {
            // Compares the visible caption, which makes a second Load of the same form harmless.
            foreach (MenuItem item in _menu.MenuItems)
                if (item.Text == "Получить остатки")
                    return;

            MenuItem mi = _menu.MenuItems.Add("Получить остатки");
            mi.Click += MenuItemRemains_Click;
        }
        private void AddMenuItemRemainsKizOnly()
        {
            foreach (MenuItem item in _menu.MenuItems)
                if (item.Text == "Получить остатки, только маркированный товар")
                    return;

            MenuItem mi = _menu.MenuItems.Add("Получить остатки, только маркированный товар");
            mi.Click += MenuItemRemainsKizOnly_Click;
        }
        private void AddMenuItemMissingRemains()
        {
            const string menuText = "Получить недостающие остатки";

            // Same duplicate guard as the other adders, written with LINQ and a case-sensitive
            // compare.
            bool menuItemExists = _menu.MenuItems.OfType<MenuItem>().Any(a => String.Compare(a.Text, menuText) == 0);

            if (!menuItemExists)
            {
                MenuItem mi = _menu.MenuItems.Add(menuText);
                mi.Click += MenuItemMissingRemains_Click;
            }
        }
        private void AddMenuItemGetTCDData()
        {
            foreach (MenuItem item in _menu.MenuItems)
                if (item.Text == "Получить данные с ТСД")
                    return;

            MenuItem mi = _menu.MenuItems.Add("Получить данные с ТСД");
            mi.Click += MenuItemGetTCDData_Click;
        }
        private void AddMenuItemGetTCDDataFromFile()
        {
            foreach (MenuItem item in _menu.MenuItems)
                if (item.Text == "Получить остатки по данным с ТСД (из файла)")
                    return;

            MenuItem mi = _menu.MenuItems.Add("Получить остатки по данным с ТСД (из файла)");
            mi.Click += MenuItemGetTCDDataFromFile_Click;
        }
        private void AddMenuItemGetLotsByTCDData()
        {
            foreach (MenuItem item in _menu.MenuItems)
                if (item.Text == "Получить остатки по данным с ТСД")
                    return;

            MenuItem mi = _menu.MenuItems.Add("Получить остатки по данным с ТСД");
            mi.Click += MenuItemGetLotsByTCDData_Click;
        }
        private void AddMenuItemGetTCDGoods()
        {
            foreach (MenuItem item in _menu.MenuItems)
                if (item.Text == "Первоначальная инвентаризация из ТСД")
                    return;

            MenuItem mi = _menu.MenuItems.Add("Первоначальная инвентаризация из ТСД");
            mi.Click += MenuItemGetTCDGoods_Click;
        }

        /// <summary>
        /// Only registers the menu item; OnFillQuantityClick does the filling.
        /// </summary>
        private void FillQuantity()
        {
            foreach (MenuItem item in _menu.MenuItems)
                if (item.Text == "Заполнять факт.кол-во документальными")
                    return;

            MenuItem mi = _menu.MenuItems.Add("Заполнять факт.кол-во документальными");
            mi.Click += OnFillQuantityClick;
        }
        /// <summary>
        /// Only registers the menu item; OnRemoveErrorsClick does the removal.
        /// </summary>
        private void RemoveErrors()
        {
            foreach (MenuItem item in _menu.MenuItems)
                if (item.Text == "Удалить ошибочные")
                    return;

            MenuItem mi = _menu.MenuItems.Add("Удалить ошибочные");
            mi.Click += OnRemoveErrorsClick;
        }

        /// <summary>
        /// Получить остатки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItemRemains_Click(object sender, EventArgs e)
        {
            GetRemains(false);
        }

        private void MenuItemRemainsKizOnly_Click(object sender, EventArgs e)
        {
            GetRemains(true);
        }

        /// <summary>
        /// Replaces every row with the remains of the chosen store and store place. With kizOnly,
        /// only marked goods are loaded.
        /// </summary>
        private void GetRemains(bool kizOnly)
        {
            // Asks for confirmation only when rows exist; an empty statement is filled without a
            // prompt.
            if (tecItems.BindingSource.Count > 0)
            {
                string query = "Текущие позиции будут удалены!" + Environment.NewLine + Environment.NewLine + "Получить остатки ?" +
                               Environment.NewLine;
                if (MessageBox.Show(query, "Предупреждение", MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Exclamation
                        ) != DialogResult.Yes)
                {
                    return;
                }
            }

            var inventoryVed = (INVENTORY_VED)EditObject;

            var templates = new List<Template>();
            // A single template describes the whole request: the store, the optional store place
            // and the marked-only flag.
            Template template = new Template();
            template.ID_STORE = store.Store.Id;
            template.ID_STORE_PLACE = mpStorePlace.Guid;
            template.KIZ_ONLY = kizOnly;
            templates.Add(template);

            List<INVENTORY_VED_ITEM> items = ((InventoryController)_controller).LoadItems(templates);

            // Checked before Clear, so an empty result leaves the existing rows untouched.
            if (items.Count < 1)
            {
                MessageBox.Show("На выбранном складе нет остатков!", "Информация", MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                return;
            }

            // The counted quantity starts at zero and is filled later by scanning, TCD data or the
            // fill action.
            items.ForEach(_item => _item.QUANTITY = 0);

            inventoryVed.ITEMS.Clear();
            inventoryVed.ITEMS.AddRange(items);

            // The helper runs on the whole list after AddRange, so every new row gets a CODE_1C
            // and a store place.
            addItemsHelper.InitCode1C(inventoryVed.ITEMS);
            addItemsHelper.RefreshItemsStorePlace(inventoryVed.ITEMS, inventoryVed.ID_CONTRACTOR);

            // false: the list contents changed but not its schema, so the column layout is kept.
            tecItems.BindingSource.ResetBindings(false);
            CalculateSummary();
        }

        /// <summary>
        /// Получает остатки лотов, отсутствующих в ведомости
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItemMissingRemains_Click(object sender, EventArgs e)
        {
            // Adds only the remains whose lot is not yet in the statement, with a zero count.
            // Existing rows keep their quantities.
            if (tecItems.BindingSource.Count > 0)
            {
                var choice = MessageBox.Show("Получить недостающие остатки?" + Environment.NewLine, "Предупреждение", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Exclamation);

                if (choice != DialogResult.Yes) return;
            }

            var inventoryVed = (INVENTORY_VED)EditObject;

            // Unlike GetRemains there is no KIZ_ONLY flag, so marked and unmarked remains are both
            // loaded.
            var templates = new List<Template>
            {
                new Template
                {
                    ID_STORE = store.Store.Id,
                    ID_STORE_PLACE = mpStorePlace.Guid
                }
            };

            var remains = ((InventoryController)_controller).LoadItems(templates);

            if (remains.Count < 1)
            {
                MessageBox.Show("На выбранном складе нет остатков!", "Информация", MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                return;
            }

            List<INVENTORY_VED_ITEM> items;

            if (inventoryVed.ITEMS.Any())
            {
                var remainsQuery = remains.AsQueryable();
                var invVedQuery = inventoryVed.ITEMS.AsQueryable();
                // Rows are matched by ID_LOT. Remains without a partner come out with Item2 null
                // and are the ones kept. Example: remains for lots A, B and C with B already
                // present adds A and C.
                IQueryable<Tuple<INVENTORY_VED_ITEM, INVENTORY_VED_ITEM>> joined = remainsQuery.LeftOuterJoin(invVedQuery, s=>s.ID_LOT, d=>d.ID_LOT, (x,y) => new Tuple<INVENTORY_VED_ITEM,INVENTORY_VED_ITEM>(x,y));
                items = joined.Where(w => w.Item2 == null).Select(s => s.Item1).ToList();
            }
            else
            {
                // With no rows yet, every remain counts as missing.
                items = remains;
            }

            // When every lot is already present nothing is added, and the grid and totals are left
            // as they were.
            if (items.Any())
            {
                // Создаим коллекции на основе итемов отсутствующих в ведомости
                addItemsHelper.InitCode1C(items);
                addItemsHelper.RefreshItemsStorePlace(items, inventoryVed.ID_CONTRACTOR);

                foreach (var item in items)
                {
                    item.QUANTITY = 0;
                    inventoryVed.ITEMS.Add(item);
                }

                tecItems.BindingSource.ResetBindings(false);
                CalculateSummary();
            }
        }

        /// <summary>
        /// Получить данные с ТСД
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItemGetTCDData_Click(object sender, EventArgs e)
        {
            INVENTORY_VED inventoryVed = (INVENTORY_VED)EditObject;

            var errors = new List<INVENTORY_VED_ITEM>();
            // Reads the terminal through a progress dialog, resolving lots for the document's
            // store and place. Entries whose barcode matched several lots are collected into
            // errors and later described by GetErrorDescription.
            var data = TCDProgressReader<TCD_LOT_DATA>.Init(_bl.GetInventoryLots, inventoryVed.ID_STORE, inventoryVed.ID_STORE_PLACE, errors);
            GetTCDData(data, errors);
        }
        private void GetTCDData(List<TCD_LOT_DATA> tcdData, List<INVENTORY_VED_ITEM> errosItems)
        {
            // Null means the read produced no data, so nothing is shown or changed.
            if (tcdData == null) return;

            // The user reviews the read data and the multi-lot warning; only OK applies the
            // counts.
            using (var frm = new FrmSetLots { DataList = tcdData, LotsInformation = GetErrorDescription(errosItems) })
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // Only adds counts to rows that already exist. Entries with an empty lot id,
                    // or with a lot not in the grid, are ignored here.
                    var itemList = tecItems.BindingSource.DataSource as IList;
                    if (itemList != null)
                    {
                        foreach (TCD_LOT_DATA d in tcdData)
                        {
                            if (d.ID_LOT_GLOBAL != Guid.Empty)
                            {
                                foreach (INVENTORY_VED_ITEM e in itemList)
                                {
                                    if (d.ID_LOT_GLOBAL == e.ID_LOT_GLOBAL)
                                    {
                                        // Adds rather than replaces, so repeated reads accumulate.
                                        // Example: a row at 2 with a TCD quantity of 3 becomes 5.
                                        // Only the first row with that lot is updated.
                                        e.QUANTITY += (decimal)d.QUANTITY;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // Repaints the grid from the changed rows without rebinding. The totals panel
                    // is updated by the next CalculateSummary call.
                    if (tecItems.BindingSource.CurrencyManager != null)
                    {
                        tecItems.BindingSource.CurrencyManager.Refresh();
                    }
                }
            }
        }

        private void MenuItemGetTCDDataFromFile_Click(object sender, EventArgs e)
        {
            // The wrapper returns the lot data and the XmlDocument it came from. The error log is
            // written before the null check, so errors are still shown when no data results.
            var wrapper = new FileWrapper { IdStore = store.Store.Id };
            XmlDocument doc;
            var data = wrapper.GetXmlData(out doc);
            TCDErrorLogger.WriteAndShowErrorLog(doc);
            if (data == null) return;

            INVENTORY_VED oInventory = (INVENTORY_VED)EditObject;

            var errorData = new List<INVENTORY_VED_ITEM>();
            // Resolves the file's entries to lots. Each returned DataTable is converted to
            // TCD_LOT_DATA and disposed straight after conversion.
            var tables = _bl.GetInventoryLots(data, oInventory.ID_STORE, oInventory.ID_STORE_PLACE, errorData);

            SqlLoader<TCD_LOT_DATA> cont = new SqlLoader<TCD_LOT_DATA>();
            List<TCD_LOT_DATA> lotData = new List<TCD_LOT_DATA>();
            foreach (DataTable tab in tables)
            {
                List<TCD_LOT_DATA> tcdData = cont.GetList(tab);
                lotData.AddRange(tcdData);
                tab.Dispose();
            }

            using (var frm = new FrmSetLots { DataList = lotData, LotsInformation = GetErrorDescription(errorData) })
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // Builds one load request per entry: a known lot is loaded by its id.
                    // Otherwise the barcode is looked up among the store's lots (an empty store
                    // place searches the whole store), and if nothing matches, the goods id is
                    // used.
                    var searchTemplate = new List<Template>();
                    var guidLink = new Dictionary<string, IList<Guid>>();
                    foreach (TCD_LOT_DATA d in lotData)
                    {
                        if (d.ID_LOT_GLOBAL != Guid.Empty)
                        {
                            searchTemplate.Add(new Template { ID_LOT_GLOBAL = d.ID_LOT_GLOBAL });
                        }
                        else
                        {
                            var joinedLotGuidsLastMile = _bl.GetLotIdsByExternalBarcode(
                                d.BARCODE,
                                oInventory.ID_STORE, 
                                oInventory.ID_STORE_PLACE == Guid.Empty ? (Guid?)null : oInventory.ID_STORE_PLACE );


                            searchTemplate.AddRange(from lot in joinedLotGuidsLastMile select new Template { ID_LOT_GLOBAL = lot });

                            // Remembers which lots each unresolved barcode matched, for the
                            // distribution step below. Dictionary.Add throws when two such entries
                            // carry the same barcode.
                            guidLink.Add(d.BARCODE, joinedLotGuidsLastMile);

                            if (!joinedLotGuidsLastMile.Any())
                            {
                                searchTemplate.Add(new Template { ID_GOODS = d.ID_GOODS });
                            }
                        }
                    }


                    // Loads statement rows for every template built above.
                    List<INVENTORY_VED_ITEM> ваши_остатки = ((InventoryController)_controller).LoadItemsTCD(searchTemplate);

                    // Получаем уже добавленные в ведомость лоты
                    if (oInventory.ITEMS.Count > 0)
                    {
                        // The question dialog decides how existing rows are treated: Abort clears
                        // them first, None or Cancel ends the action with nothing changed, and any
                        // other result keeps them and merges.
                        using (var question = new FrmTCDQuestion())
                        {
                            var choice = question.ShowDialog();

                            if (choice == DialogResult.Abort)
                            {
                                oInventory.ITEMS.Clear();
                            }
                            else if (choice == DialogResult.None || choice == DialogResult.Cancel)
                            {
                                return;
                            }
                        }
                    }

                    // Добавляем в ведомость найденные результаты    
                    foreach (INVENTORY_VED_ITEM inventoryVedItem in ваши_остатки)
                    {
                        // A lot already in the statement is not added again. Its count is added
                        // further down instead.
                        if (oInventory.ITEMS.Exists(_item => _item.ID_LOT_GLOBAL == inventoryVedItem.ID_LOT_GLOBAL)) continue;
                        addItemsHelper.InitCode1C(new List<INVENTORY_VED_ITEM> { inventoryVedItem });
                        addItemsHelper.RefreshItemsStorePlace(new List<INVENTORY_VED_ITEM> { inventoryVedItem }, oInventory.ID_CONTRACTOR);
                        oInventory.ITEMS.Add(inventoryVedItem);
                    }

                    // For KIZ rows, the TCD barcodes of the row's lot are sorted into KIZ codes
                    // and other values; only the KIZ codes are passed to LoadKizLot below.
                    var kizes = new List<string>();
                    var guidList = new List<Guid>();

                    foreach (var item in oInventory.ITEMS.Where((INVENTORY_VED_ITEM i) => i.IS_KIZ))
                    {
                        foreach (var tcdLot in lotData.Where(l => l.ID_LOT_GLOBAL == item.ID_LOT_GLOBAL))
                        {
                            if (KizParser.IsKiz(tcdLot.BARCODE))
                            {
                                kizes.Add(tcdLot.BARCODE);
                            }
                            else
                            {
                                guidList.Add(tcdLot.ID_LOT_GLOBAL);
                            }
                        }
                    }

                    // Loads the KIZ lot records of this store for the scanned codes, for KizAttach
                    // to match against.
                    var kizLots = _bl.LoadKizLot(store.Store.Id, kizes, 23L);

                    var itemList = tecItems.BindingSource.DataSource as IList;

                    // Обновляем итоговое кол-во
                    if (itemList != null)
                    {
                        // Counts are distributed in three ways: by lot id, then by goods id for
                        // entries without a lot, then by the lots recorded in guidLink for the
                        // barcode.
                        foreach (TCD_LOT_DATA tdc in lotData)
                        {
                            if (tdc.ID_LOT_GLOBAL != Guid.Empty)
                            {
                                foreach (INVENTORY_VED_ITEM item in itemList)
                                {
                                    if (tdc.ID_LOT_GLOBAL == item.ID_LOT_GLOBAL)
                                    {
                                        // A KIZ row scanned with a KIZ code gains quantity only
                                        // through KizAttach, which counts each code once.
                                        if (item.IS_KIZ && KizParser.IsKiz(tdc.BARCODE))
                                        {
                                            KizAttach(tdc.BARCODE, kizLots, item, tdc);
                                            break;
                                        }

                                        item.QUANTITY += (decimal)tdc.QUANTITY;
                                        break;
                                    }
                                }
                                continue;
                            }
                            // Reached only for entries with an empty lot id, so the lot test in
                            // the inner loop always holds. The count goes to the first row of the
                            // same goods.
                            if (tdc.ID_GOODS > 0)
                            {
                                foreach (INVENTORY_VED_ITEM item in itemList)
                                {
                                    if (tdc.ID_LOT_GLOBAL == Guid.Empty && tdc.ID_GOODS == item.ID_GOODS)
                                    {
                                        item.QUANTITY += (decimal)tdc.QUANTITY;
                                        break;
                                    }
                                }
                                continue;
                            }

                            // Spreads the count over the barcode's lots in order. Every lot but
                            // the last takes at most its QUANTITY_REM; the last lot takes whatever
                            // is left. Example: lots with remains 4 and 10 and a TCD count of 7
                            // gives +4 and then +3. A lot missing from the grid is skipped without
                            // reducing the count.
                            IList<Guid> idLots;
                            var joinedLots = guidLink.TryGetValue(tdc.BARCODE, out idLots);

                            if (joinedLots)
                            {
                                for (int i = 0; i < idLots.Count; i++)
                                {
                                    var inventoryItem = itemList.Cast<INVENTORY_VED_ITEM>().FirstOrDefault(item => item.ID_LOT_GLOBAL == idLots[i]);
                                    if (inventoryItem != null)
                                    {
                                        decimal quantityToInventory;
                                        if (i != idLots.Count - 1)
                                        {
                                            quantityToInventory = inventoryItem.QUANTITY_REM < tdc.QUANTITY ? inventoryItem.QUANTITY_REM : tdc.QUANTITY;
                                        }
                                        else
                                        {
                                            quantityToInventory = tdc.QUANTITY;
                                        }

                                        inventoryItem.QUANTITY += quantityToInventory;
                                        // The count is an integer, so the cast truncates: a
                                        // fractional remain of 2.5 lowers the pending count by 2.
                                        tdc.QUANTITY -= (int)quantityToInventory;
                                    }

                                }
                            }
                        }
                    }

                    // Totals first, then a full rebind, so both rows added and counts changed are
                    // shown.
                    CalculateSummary();
                    tecItems.BindingSource.ResetBindings(false);
                }
            }
        }

        /// <summary>
        /// Adds a KIZ-scanned TCD entry to a row, but only when a loaded KIZ lot has the same code
        /// and lot as the row and the code is not already attached to that row.
        /// </summary>
        private void KizAttach(string barcodeTCD, List<KizLot> kizLots, INVENTORY_VED_ITEM inventoryItem, TCD_LOT_DATA tdcLotData)
        {
            var boTryAttach = true;
            var kizLot = kizLots.Find(x => x.GTIN_SGTIN == barcodeTCD && x.ID_LOT_GLOBAL == inventoryItem.ID_LOT_GLOBAL);

            // Both conditions must hold; otherwise the entry adds nothing, so the same code
            // scanned twice is counted once.
            boTryAttach = kizLot != null && !inventoryItem.Kiz.Where(x => x.GTIN_SGTIN == barcodeTCD).Any();
            if (boTryAttach)
            {
                inventoryItem.QUANTITY += (decimal)tdcLotData.QUANTITY;
                if (inventoryItem.IS_KIZ) _kizController.Attach(kizLot, false);
            }
            // A matched record is removed from the list whether or not it was attached, so it can
            // never match a later entry.
            if (kizLot != null) kizLots.Remove(kizLot);
        }

        /// <summary>
        /// Same flow as the file variant but reads the terminal live and loads rows by lot id or
        /// goods id only. There is no barcode distribution and no KIZ attachment.
        /// </summary>
        private void MenuItemGetLotsByTCDData_Click(object sender, EventArgs e)
        {
            var bl = new INVENTORY_VED_ITEM_BL();

            INVENTORY_VED oInventory = (INVENTORY_VED)EditObject;

            var errorList = new List<INVENTORY_VED_ITEM>();
            var tcdData = TCDProgressReader<TCD_LOT_DATA>.Init(_bl.GetInventoryLots, oInventory.ID_STORE, oInventory.ID_STORE_PLACE, errorList);
            if (tcdData == null) return;
            using (var frm = new FrmSetLots { DataList = tcdData, LotsInformation = GetErrorDescription(errorList) })
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    var searchTemplate = new List<Template>();
                    foreach (TCD_LOT_DATA d in tcdData)
                    {
                        var t = new Template();
                        t.ID_LOT_GLOBAL = d.ID_LOT_GLOBAL;

                        // Entries without a lot are loaded by goods id instead.
                        if (t.ID_LOT_GLOBAL == Guid.Empty)
                        {
                            t.ID_GOODS = d.ID_GOODS;
                        }

                        searchTemplate.Add(t);
                    }

                    List<INVENTORY_VED_ITEM> ваши_остатки = ((InventoryController)_controller).LoadItemsTCD(searchTemplate);

                    // Получаем уже добавленные в ведомость лоты
                    if (oInventory.ITEMS.Count > 0)
                    {
                        using (var question = new FrmTCDQuestion())
                        {
                            var choice = question.ShowDialog();

                            if (choice == DialogResult.Abort)
                            {
                                oInventory.ITEMS.Clear();
                            }
                            else if (choice == DialogResult.None || choice == DialogResult.Cancel)
                            {
                                return;
                            }
                        }

                        // Holds the lot ids present after the question dialog. After Abort it is
                        // empty, so every found row is added.
                        var dict = new Hashtable();

                        foreach (var item in oInventory.ITEMS)
                        {
                            dict[item.ID_LOT_GLOBAL] = item;
                        }

                        // Добавляем в ведомость найденные результаты    
                        foreach (INVENTORY_VED_ITEM inventoryVedItem in ваши_остатки)
                        {
                            if (!dict.Contains(inventoryVedItem.ID_LOT_GLOBAL))
                            {
                                addItemsHelper.InitCode1C(new List<INVENTORY_VED_ITEM> { inventoryVedItem });
                                addItemsHelper.RefreshItemsStorePlace(new List<INVENTORY_VED_ITEM> { inventoryVedItem }, oInventory.ID_CONTRACTOR);
                                oInventory.ITEMS.Add(inventoryVedItem);
                            }
                        }
                    }
                    else
                    {
                        // With an empty statement every found row is added first, then the helper
                        // runs on the whole list at once.
                        oInventory.ITEMS.AddRange(ваши_остатки);

                        addItemsHelper.InitCode1C(oInventory.ITEMS);
                        addItemsHelper.RefreshItemsStorePlace(oInventory.ITEMS, oInventory.ID_CONTRACTOR);
                    }

                    var itemList = tecItems.BindingSource.DataSource as IList;

                    // Обновляем итоговое кол-во
                    if (itemList != null)
                    {
                        // Same lot-then-goods distribution as the file variant. Entries with
                        // neither a lot id nor a positive goods id add nothing.
                        foreach (TCD_LOT_DATA tdc in tcdData)
                        {
                            if (tdc.ID_LOT_GLOBAL != Guid.Empty)
                            {
                                foreach (INVENTORY_VED_ITEM item in itemList)
                                {
                                    if (tdc.ID_LOT_GLOBAL == item.ID_LOT_GLOBAL)
                                    {
                                        item.QUANTITY += (decimal)tdc.QUANTITY;
                                        break;
                                    }
                                }
                                continue;
                            }
                            if (tdc.ID_GOODS > 0)
                            {
                                foreach (INVENTORY_VED_ITEM item in itemList)
                                {
                                    if (tdc.ID_LOT_GLOBAL == Guid.Empty && tdc.ID_GOODS == item.ID_GOODS)
                                    {
                                        item.QUANTITY += (decimal)tdc.QUANTITY;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    CalculateSummary();
                    tecItems.BindingSource.ResetBindings(false);
                }
            }
        }

        private void MenuItemGetTCDGoods_Click(object sender, EventArgs e)
        {
            // Changing the box raises chkStock_CheckedChanged, which switches the search panel to
            // dictionary mode; the rows created here carry no lot.
            checkSearch.Checked = false;
            var bl = new INVENTORY_VED_ITEM_BL(); //получаем цену и НДС по ID_GOODS
            var iSvedDoc = (INVENTORY_VED) EditObject;

            // Only a goods reader is passed, so no store or place limits the lookup.
            var tcdData = TCDProgressReader<TCD_LOT_DATA>.Init(_bl.GetInventoryGoods);
            using (var frm = new FrmSetGoods {DataList = tcdData})
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    foreach (var tdc in tcdData)
                    {
                        // A goods id of 0 means the barcode was not resolved. Such entries are
                        // skipped here and logged by SaveErrorGoods.
                        if (tdc.ID_GOODS != 0)
                        {
                            // Each row is tied to this statement with an empty lot id, so
                            // lot-based matching elsewhere never finds it.
                            var iSvedDocItem = new INVENTORY_VED_ITEM();
                            iSvedDocItem.QUANTITY = tdc.QUANTITY;
                            iSvedDocItem.RETAIL_PRICE_VAT = tdc.PRICE;
                            iSvedDocItem.ID_INVENTORY_VED_GLOBAL = iSvedDoc.ID_INVENTORY_VED_GLOBAL;
                            iSvedDocItem.ID_LOT_GLOBAL = Guid.Empty;
                            iSvedDocItem.ID_GOODS = tdc.ID_GOODS;
                            iSvedDocItem.ID_SCALING_RATIO = tdc.ID_SCALING_RATIO;

                            // Fills the goods-dependent fields such as price and VAT for the row.
                            bl.GetGoodsValues(iSvedDocItem);

                            // Восстанавливаем количество и цену из данных ТСД
                            iSvedDocItem.QUANTITY = tdc.QUANTITY;
                            iSvedDocItem.RETAIL_PRICE_VAT = tdc.PRICE;

                            addItemsHelper.InitCode1C(new List<INVENTORY_VED_ITEM> { iSvedDocItem });
                            addItemsHelper.RefreshItemsStorePlace(new List<INVENTORY_VED_ITEM> { iSvedDocItem }, iSvedDoc.ID_CONTRACTOR);
                            iSvedDoc.ITEMS.Add(iSvedDocItem);
                        }
                    }

                    CalculateSummary();
                    // The log is written after totals are computed and before the grid is rebound.
                    SaveErrorGoods(tcdData);
                    tecItems.BindingSource.ResetBindings(false);
                }
            }
        }

        private string GetErrorDescription(List<INVENTORY_VED_ITEM> errorList)
        {
            // An empty list gives an empty description, so the lot form shows no warning.
            if (errorList.Count < 1) return String.Empty;

            var sb = new StringBuilder();
            sb.Append("Для следующих штрихкодов существует несколько партий. Привязка была выполнена к первой из них.");
            foreach (var item in errorList)
            {
                // One line per entry, for example a newline followed by "4600000000000 - Aspirin".
                sb.AppendFormat("\n{0} - {1}", item.INTERNAL_BARCODE, item.GOODS_NAME);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Заполнить факт.кол-во документальными
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFillQuantityClick(object sender, EventArgs e)
        {
            var inventory = (INVENTORY_VED)EditObject;

            foreach (var invItem in inventory.ITEMS)
            {
                // With mandatory scanning on, KIZ rows keep their scanned counts and are not
                // overwritten.
                if (checkKizScan.Checked && invItem.IS_KIZ)
                    continue;

                // The count becomes the documented remains, and the four row sums follow from it.
                // Example: a remains of 3 at a retail price of 100 gives RETAIL_SUM_VAT 300.
                invItem.QUANTITY = invItem.QUANTITY_REM;

                invItem.RETAIL_SUM_VAT = invItem.QUANTITY * invItem.RETAIL_PRICE_VAT;
                invItem.SUP_SUM_VAT = invItem.QUANTITY * invItem.SUP_PRICE_VAT;
                invItem.RETAIL_VAT_SUM = invItem.QUANTITY * invItem.RETAIL_VAT_PER_UNIT;
                invItem.SUP_VAT_SUM = invItem.QUANTITY * invItem.SUP_VAT_PER_UNIT;

            }

            CalculateSummary();
            tecItems.BindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Удалить ошибочные (те, в которых не удалость подставить код АП)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRemoveErrorsClick(object sender, EventArgs e)
        {
            var inventoryVed = (INVENTORY_VED)EditObject;
            // An empty statement returns silently, without a message.
            if (inventoryVed.ITEMS.Count == 0) return;

            var errorItems = new List<INVENTORY_VED_ITEM>();

            foreach (var invItem in inventoryVed.ITEMS)
            {
                // A row counts as faulty when its CODE_1C is null or empty.
                if (string.IsNullOrEmpty(invItem.CODE_1C))
                    errorItems.Add(invItem);
            }

            if (errorItems.Count == 0)
            {
                MessageBox.Show("Нет ошибочных элементов.", "Сообщение");
                return;
            }

            // The file holds the current comment text, a blank line, a header and one
            // semicolon-separated line per faulty row.
            var sb = new StringBuilder();
            sb.AppendLine(tbComment.Text);
            sb.AppendLine();
            sb.AppendLine("Код АП;Наименование;ID_GOODS;Кол-во;Цена розничная;");

            foreach (var item in errorItems)
            {
                sb.AppendFormat("{0};{1};{2};{3};{4};\r\n", item.CODE_AP, item.GOODS_NAME, item.ID_GOODS, item.QUANTITY, item.RETAIL_PRICE_VAT);
            }

            // A folder under the application directory, created on first use.
            string indir = Path.Combine(Utils.AppDir(), "TCDData\\Errors");

            if (!Directory.Exists(indir)) Directory.CreateDirectory(indir);

            // Named by day, month, hour and minute. A second run within the same minute overwrites
            // the earlier file because append is false.
            string infile = Path.Combine(indir, string.Format("{0}.txt", DateTime.Now.ToString("dd.MM.HH.mm")));
            // Written in the Windows-1251 code page.
            using (StreamWriter tr = new StreamWriter(infile, false, Encoding.GetEncoding(1251))) //создаем файл для записи 
            {
                tr.Write(sb.ToString());
            }

            // Rows are removed only after the file is written, so the file lists everything that
            // was removed.
            foreach (var item in errorItems)
            {
                inventoryVed.ITEMS.Remove(item);
            }

            GridReset(false);
            SetControlsState();
            CalculateSummary();
        }

        /// <summary>
        /// Appends to a log file given by a relative path, so it lands in the current working
        /// directory. Entries with goods id 0 are written, and the separator line is written even
        /// when there are none.
        /// </summary>
        private static void SaveErrorGoods(List<TCD_LOT_DATA> list)
        {
            using (StreamWriter tr = new StreamWriter("ErrorsBarCodeTCD.log", true, Encoding.GetEncoding(1251), 8192))
            {
                foreach (TCD_LOT_DATA data in list)
                {
                    if (data.ID_GOODS == 0)
                    {
                        tr.WriteLine("{0} {1} {2}", data.BARCODE, data.QUANTITY, data.PRICE);
                    }
                }
                tr.WriteLine("------------------------------------------------------------------");
            }
        }

        #endregion

        #region TableEditor

        private void OnAddItems(object sender, EventArgs e)
        {
            if (!CanModify)
                return;

            // Opens the name-search plugin pre-filled with the text already typed in the search
            // box.
            searchPanel.ShowPlugin(ralraRex.Client.Core.Controls.SearchType.Name, searchPanel.Text);
        }

        private void OnDelItems(object sender, EventArgs e)
        {
            if (!CanModify)
                return;

            if (tecItems.DataGridView.SelectedRows.Count == 0)
                return;

            var inventory = (INVENTORY_VED)EditObject;

            var deletedRows = new List<INVENTORY_VED_ITEM>();

            // Rows are collected first and removed afterwards, so removals do not disturb the
            // selection being enumerated.
            foreach (DataGridViewRow row in tecItems.DataGridView.SelectedRows)
            {
                deletedRows.Add(row.DataBoundItem as INVENTORY_VED_ITEM);
            }

            foreach (var row in deletedRows)
            {
                inventory.ITEMS.Remove(row);
            }

            // A full rebind is needed because rows disappeared; resetting the current item alone
            // would not be enough.
            GridReset(false);
            SetControlsState();
            CalculateSummary();

        }

        /// <summary>
        /// Изменить текущую строку
        /// </summary>
        private void OnEditItem(object sender, EventArgs e)
        {
            if (tecItems.BindingSource.Current == null) return;

            // A cancelled dialog leaves the grid and totals untouched.
            if (!EditItem((INVENTORY_VED_ITEM)tecItems.BindingSource.Current, null, EEditMode.Edit))
                return;

            // The dialog copies its values into the same row instance, so re-reading the current
            // item is enough.
            GridReset(true);
            SetControlsState();
            CalculateSummary();
        }

        private void OnCopyItem(object sender, EventArgs e)
        {
            if (!CanModify)
                return;

            if (tecItems.BindingSource.Current == null)
                return;

            // The copy gets an empty lot, a fresh row id and zero remains, so it becomes an extra
            // lot-less row of the same goods. Its empty lot id also keeps AddItems' store filter
            // from removing it.
            var item = (INVENTORY_VED_ITEM) ((INVENTORY_VED_ITEM) tecItems.BindingSource.Current).Clone();
            item.ID_LOT_GLOBAL = Guid.Empty;
            item.ID_INVENTORY_VED_ITEM_GLOBAL = Guid.NewGuid();
            item.QUANTITY_REM = 0;

            AddItems(new List<INVENTORY_VED_ITEM> {item}, null);
        }

        /// <summary>
        /// Форматирование вычисляемых полей
        /// </summary>
        /// <param name="item"></param>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private DataGridViewColumn CellFormattingCalculatedFieldsBase(INVENTORY_VED_ITEM item, object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Row and column header cells (index -1) are left alone; the callers stop when null is
            // returned.
            if (e.ColumnIndex < 0) return null;

            // Weight goods get their own numeric style in both quantity columns.
            DataGridViewNumericCell2.SetWeightStyle("QUANTITY", item.IS_WEIGHT, sender, e);
            DataGridViewNumericCell2.SetWeightStyle("QUANTITY_REM", item.IS_WEIGHT, sender, e);

            var column = tecItems.DataGridView.Columns[e.ColumnIndex];

            // Recomputed for each formatted cell of the row, so the coloring step always sees the
            // current row's values.
            shortage = item.QUANTITY_SHORTAGE();
            excess = item.QUANTITY_EXCESS();
            return column;
        }

        /// <summary>
        /// Форматирование вычисляемых полей для ведомости сохранён
        /// </summary>
        /// <param name="item"></param>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CellFormattingCalculatedFieldsForSave(INVENTORY_VED_ITEM item, object sender, DataGridViewCellFormattingEventArgs e)
        {
            // For a saved statement only the shortage and excess columns get computed text.
            var column = CellFormattingCalculatedFieldsBase(item, sender, e);
            if (column == null) return;

            if (shortageColumn != null && column == shortageColumn)
            {
                e.FormattingApplied = true;
                e.Value = shortage.ToString(numberFormatPattern);
            }
            else if (excessColumn != null && column == excessColumn)
            {
                e.FormattingApplied = true;
                e.Value = excess.ToString(numberFormatPattern);
            }
        }

        /// <summary>
        /// Форматирование вычисляемых полей для ведомости проведён
        /// </summary>
        /// <param name="item"></param>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CellFormattingCalculatedFieldsForProc(INVENTORY_VED_ITEM item, object sender, DataGridViewCellFormattingEventArgs e)
        {
            var column = CellFormattingCalculatedFieldsBase(item, sender, e);
            if (column == null) return;

            // A processed statement also shows the shortage and excess from before processing, and
            // these drive its colors.
            shortageBeforeProc = item.QUANTITY_SHORTAGE_BEFORE_PROC();
            excessBeforeProc = item.QUANTITY_EXCESS_BEFORE_PROC();

            if (shortageColumn != null && column == shortageColumn)
            {
                e.FormattingApplied = true;
                e.Value = shortage.ToString(numberFormatPattern);
            }
            else if (excessColumn != null && column == excessColumn)
            {
                e.FormattingApplied = true;
                e.Value = excess.ToString(numberFormatPattern);
            }
            else if (shortageBeforeProcColumn != null && column == shortageBeforeProcColumn)
            {
                e.FormattingApplied = true;
                e.Value = shortageBeforeProc.ToString(numberFormatPattern);
            }
            else if (excessBeforeProcColumn != null && column == excessBeforeProcColumn)
            {
                e.FormattingApplied = true;
                e.Value = excessBeforeProc.ToString(numberFormatPattern);
            }
        }

        /// <summary>
        /// Выделение цветом строк с ошибками и без розничной цены (простое)
        /// </summary>
        /// <param name="item"></param>
        /// <param name="e"></param>
        private void CellFormattingColoringSimple(INVENTORY_VED_ITEM item, DataGridViewCellFormattingEventArgs e)
        {
            // * Строки с ошибкой подстановки Кода АП для tdc выделяются другими цветами
            if (!string.IsNullOrEmpty(_idContractorStu))
            {
                // Error codes 1–4 get their own colors, and only when an STU contractor is
                // configured. Any nonzero code returns early, so the error color wins over the
                // zero-price marking. Codes outside 1–4 keep the default color.
                if (item.ERROR != 0)
                {
                    switch (item.ERROR)
                    {
                        case 1:
                            e.CellStyle.BackColor = Color.DeepSkyBlue;
                            break;
                        case 2:
                            e.CellStyle.BackColor = Color.LightYellow;
                            break;
                        case 3:
                            e.CellStyle.BackColor = Color.Red;
                            break;
                        case 4:
                            e.CellStyle.BackColor = Color.Orange;
                            break;
                    }
                    return;
                }
            }
            // Rows with no retail price are highlighted.
            if (item.RETAIL_PRICE_VAT == 0)
            {
                e.CellStyle.BackColor = Color.LightYellow;
            }
        }

        /// <summary>
        /// Выделение цветом пропавших/найденных строк (расширенное)
        /// </summary>
        /// <param name="item"></param>
        /// <param name="e"></param>
        private void CellFormattingColoringAdvanced(INVENTORY_VED_ITEM item, DataGridViewCellFormattingEventArgs e)
        {
            // * Строки с ошибкой подстановки Кода АП для tdc выделяются другими цветами
            if (!string.IsNullOrEmpty(_idContractorStu))
            {
                if (item.ERROR != 0)
                {
                    switch (item.ERROR)
                    {
                        case 1:
                            e.CellStyle.BackColor = Color.DeepSkyBlue;
                            break;
                        case 2:
                            e.CellStyle.BackColor = Color.LightYellow;
                            break;
                        case 3:
                            e.CellStyle.BackColor = Color.Red;
                            break;
                        case 4:
                            e.CellStyle.BackColor = Color.Orange;
                            break;
                    }
                    return;
                }
            }
            // Returns early so that the shortage/excess color does not replace the zero-price
            // marking.
            if (item.RETAIL_PRICE_VAT == 0)
            {
                e.CellStyle.BackColor = Color.LightYellow;
                return;
            }

            // Starts from the grid's default back color, which GetRowColor may replace. A
            // processed statement uses the before-processing pair; a saved one uses the current
            // pair.
            var color = tecItems.DataGridView.DefaultCellStyle.BackColor; //дефолтный цвет - он же "сохранён"
            if (isProc)
            {
                rowStyle.GetRowColor(shortageBeforeProc, excessBeforeProc, ref color, item.QUANTITY);
            }
            else
            {
                rowStyle.GetRowColor(shortage, excess, ref color, item.QUANTITY);
            }
            e.CellStyle.BackColor = color;
        }

        /// <summary>
        /// ValidateItem делегат
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ValidateItem(object sender, ValidationArgs e)
        {
            // Hooked into oDoc.ValidateItem by Object2Control and skipped while the document is
            // read-only.
            if (!CanModify)
                return;

            var inventory = (INVENTORY_VED)EditObject;

            ((InventoryController)_controller).ValidateItem(sender, inventory, e);
        }

        private void CalculateSummary()
        {
            // Also called from Object2Control, so the Tags are set before Control2Object reads
            // them.
            var inventory = (INVENTORY_VED)EditObject;

            decimal sup_sum = 0.0m;
            decimal sup_vat_sum = 0.0m;
            decimal sup_vat_price_sum = 0.0m;
            decimal ret_sum = 0.0m;
            decimal ret_vat_sum = 0.0m;
            decimal ret_vat_price_sum = 0.0m;

            var dictVatSup = new Dictionary<decimal, decimal>();
            var dictVatSale = new Dictionary<decimal, decimal>();

            foreach (var item in inventory.ITEMS)
            {
                // Row sums are refreshed first, so the per-unit values summed below are up to
                // date.
                addItemsHelper.CalculateSum(item);

                sup_sum += item.PRICE_SUP * item.QUANTITY;
                sup_vat_sum += item.SUP_VAT_PER_UNIT * item.QUANTITY;
                sup_vat_price_sum += item.SUP_PRICE_VAT * item.QUANTITY;
                // The net retail amount is the gross price minus the VAT per unit. Example: (120 −
                // 20) × 2 = 200.
                ret_sum += (item.RETAIL_PRICE_VAT - item.RETAIL_VAT_PER_UNIT) * item.QUANTITY;
                ret_vat_sum += item.RETAIL_VAT_PER_UNIT * item.QUANTITY;
                ret_vat_price_sum += item.RETAIL_PRICE_VAT * item.QUANTITY;

                // Supplier VAT is grouped by rate. Example: two rows at rate 10 with VAT 5 and 7
                // make one entry of 12.
                dictVatSup[item.VAT_SUP] = dictVatSup.ContainsKey(item.VAT_SUP) ?
                    dictVatSup[item.VAT_SUP] + item.SUP_VAT_PER_UNIT * item.QUANTITY :
                    item.SUP_VAT_PER_UNIT * item.QUANTITY;

                dictVatSale[item.VAT_SAL] = dictVatSale.ContainsKey(item.VAT_SAL) ?
                    dictVatSale[item.VAT_SAL] + item.RETAIL_VAT_PER_UNIT * item.QUANTITY :
                    item.RETAIL_VAT_PER_UNIT * item.QUANTITY;
            }

            // Text uses the current culture's currency format. The Tag keeps the raw decimal that
            // Control2Object reads back.
            textSupSum.Text = sup_sum.ToString("c");
            textSupSum.Tag = sup_sum;
            textVatSupSum.Tag = sup_vat_sum;
            textSupVatSum.Text = sup_vat_price_sum.ToString("c");
            textSupVatSum.Tag = sup_vat_price_sum;

            string res = String.Empty;
            // One "НДС rate% - sum" fragment per rate, in dictionary order. An empty statement
            // gives an empty text while the Tag holds 0.
            foreach (var item in dictVatSup)
            {
                res += String.Format("НДС {0:n}% - {1:c} ", item.Key, item.Value);
            }
            textVatSupSum.Text = res;

            textRetSum.Text = ret_sum.ToString("c");
            textRetSum.Tag = ret_sum;
            textVatRetSum.Tag = ret_vat_sum;
            textRetVatSum.Text = ret_vat_price_sum.ToString("c");
            textRetVatSum.Tag = ret_vat_price_sum;
            res = String.Empty;
            foreach (var item in dictVatSale)
            {
                res += String.Format("НДС {0:n}% - {1:c} ", item.Key, item.Value);
            }
            textVatRetSum.Text = res;
        }

        #endregion

        #region Search Panel Wrapper

        private void chkStock_CheckedChanged(object sender, EventArgs e)
        {
            // Checked searches the stock lots; unchecked searches the goods dictionary.
            searchPanel.SearchPlugin =
                checkSearch.Checked
                    ? SearchPlugin.ByStock
                    : SearchPlugin.ByDictionary;
        }


        /// <summary>
        /// Searches the control tree depth-first for a SimpleFilter item captioned "Наименование"
        /// and returns its text box, or null when none exists.
        /// </summary>
        private TextBox FindEsFilterGoods(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                SimpleFilter filter = control as SimpleFilter;
                if (filter != null)
                {
                    foreach (IFilterItem item in filter.ItemList)
                    {
                        FilterItemText text = item as FilterItemText;
                        if (text != null && text.Text == "Наименование")
                        {
                            return text.TextBox;
                        }
                    }
                }

                TextBox res = FindEsFilterGoods(control);
                if (res != null)
                {
                    return res;
                }
            }

            return null;
        }


        private void searchPanel_BeforePluginShow(object sender, BeforePluginShowEventArgs e)
        {
            // In a read-only document the plugin is not opened at all.
            if (!CanModify)
            {
                e.Cancel = true;
                return;
            }
            var inventory = (INVENTORY_VED)EditObject;

            if (e.PluginWrapper is StockSelectWrapper)
            {
                var plugin = (StockSelectWrapper)e.PluginWrapper;
                plugin.StockFilter.StockFilterDocumentType = StockFilterDocumentType.INVENTORY_VED;
                plugin.StockFilter.DocDate = dtDocDate.Value;
                plugin.MultiSelect = true;
                // Store and contractor can be changed only while the statement is empty, in line
                // with AddItems dropping lots from another store once rows exist.
                plugin.StockFilter.ContractorEnabled =
                    plugin.StockFilter.StoreEnabled =
                    inventory.ITEMS.Count == 0;
                plugin.StockFilter.StoreId = inventory.ID_STORE;
                plugin.StockFilter.IdStorePlace = mpStorePlace.Guid;
                // Lets the stock plugin show how many of each lot are already counted in the
                // statement.
                plugin.DocQuantityValueNeeded = DocQuantityValueNeeded;
                // The remains-only flag is copied only when the plugin is first initialised, so
                // the user's later choice inside the plugin is kept.
                if (e.Init)
                    plugin.StockFilter.Remains = chkRemainsOnly.Checked;
                plugin.StockFilter.KizOnly = _checkKizOnly.Checked;
            }
            else if (e.PluginWrapper is GoodsSelectWrapper)
            {
                var plugin = (GoodsSelectWrapper)e.PluginWrapper;
                plugin.Filter.KizOnly = _checkKizOnly.Checked;
            }
        }

        private void DocQuantityValueNeeded(object sender, DocQuantityValueNeededEventArgs e)
        {
            var docInventoryBill = (INVENTORY_VED)EditObject;

            // Lots not in the statement leave the quantity unset.
            var item = docInventoryBill.ITEMS.Find(x => x.ID_LOT_GLOBAL == e.Lot.Guid);
            if (item != null)
            {
                e.SetQuantity(item.QUANTITY);
            }
        }

        /// <summary>
        /// Метод для обработки события ValueChanged элемента ralraRexSearchPanel.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Аргументы события.</param>
        private void searchPanel_ValuesChanged(object sender, ValuesChangedEventArgs e)
        {
            if (!CanModify)
                return;

            // Stock mode returns lots; dictionary mode returns goods, and each is turned into a
            // different kind of load request.
            var isStock = searchPanel.SearchPlugin == SearchPlugin.ByStock;

            var templates = new List<Template>();

            if (isStock)
            { //с общего остатка
                foreach (var lot in e.Lots)
                {
                    var template = new Template { ID_LOT_GLOBAL = lot.Guid };
                    templates.Add(template);
                }
            }
            else
            { //из справочника
                foreach (var item in e.Goods)
                {
                    var template = new Template();
                    template.ID_GOODS = item.Id;
                    // Dictionary picks are loaded for the currently chosen store place.
                    template.ID_STORE_PLACE = mpStorePlace.Guid;
                    templates.Add(template);
                }
            }

            List<INVENTORY_VED_ITEM> items = ((InventoryController)_controller).LoadItems(templates);

            foreach (var item in items)
            {
                // Rows loaded without a store get the form's store, so AddItems' store filter
                // compares real ids.
                if (item.ID_STORE == 0)
                    item.ID_STORE = store.Store.Id;
            }

            // Called before AddItems so that the row's quantity is captured before the add changes
            // it.
            var itemToEdit = FindItemByKiz(isStock, e, out var kizItemQuantity);

            AddItems(items, e);

            // A barcode scan can open the edit dialog at once when the system option asks for it.
            if ((e.SearchType == SearchType.Barcode) && (ShowEditWindowOnBarcodeScan))
            {
                OnEditItem(sender, e);
            }

            // Attaches the scanned KIZ, if any, and returns the KIZ together with the row it was
            // attached to.
            var kizItemPair = this._kizController.AddKiz(e.Kiz);

            AskKizQuantity(kizItemPair.Kiz);


            // When the add raised an existing row's count but the KIZ controller reports an error,
            // the scanned amount is taken back. Example: a row at 5 goes to 6 on the scan; a
            // non-unique KIZ puts it back to 5.
            if (itemToEdit != null
                && kizItemQuantity < itemToEdit.QUANTITY && IsKizError())
            {
                itemToEdit.QUANTITY -= e.BarcodeQuantity;
            }

            // Prefers the row found before the add and otherwise uses the row the KIZ was attached
            // to.
            RecalculateKizQuantity(itemToEdit ?? kizItemPair.Entity, e);
        }

        private void RecalculateKizQuantity(INVENTORY_VED_ITEM item, ValuesChangedEventArgs e)
        {
            if (item == null || item.Kiz == null)
                return;

            // Only partial KIZ codes (NUMERATOR < DENOMINATOR) are recalculated; a missing or
            // whole KIZ leaves the row as it is.
            if (e.Kiz == null || e.Kiz.NUMERATOR >= e.Kiz.DENOMINATOR)
                return;

            // The row's count becomes the sum of its attached KIZ quantities. Example: parts of
            // 0.5 and 0.25 give 0.75.
            var totalQuantity = item.Kiz.Sum(x => x.QUANTITY);
            if (item.QUANTITY != totalQuantity)
            {
                item.QUANTITY = totalQuantity;
            }

            CalculateSummary();

            // The row's position in ITEMS is used as its grid row index, and the bounds check
            // keeps InvalidateRow within the grid.
            var index = GetInventoryItemIndex(item);
            if (index >= 0 && index < tecItems.DataGridView.Rows.Count)
            {
                tecItems.DataGridView.InvalidateRow(index);
            }
        }

        private int GetInventoryItemIndex(INVENTORY_VED_ITEM item)
        {
            var inventory = (INVENTORY_VED)EditObject;
            var index = 0;
            foreach (var inventoryItem in inventory.ITEMS)
            {
                // Matches by reference, so two rows with equal values are never confused.
                if (object.ReferenceEquals(inventoryItem, item))
                    return index;

                index++;
            }

            return -1;
        }

        private void AskKizQuantity(KizItem kiz)
        {
            // Only a partial KIZ asks for an amount, and not while the controller reports an
            // error.
            if (kiz == null || kiz.NUMERATOR >= kiz.DENOMINATOR)
                return;

            if (IsKizError())
                return;

            // The KIZ's DENOMINATOR and REMAIN are passed to the numeric dialog. On confirmation
            // the entered amount becomes the KIZ's QUANTITY; on cancel it stays as it was.
            if (GTINUtilsEx.ShowNumericForm(Kz.UI,
                                                "Разукомплектованный КИЗ ! Введите количество :", 0,
                                                1, kiz.DENOMINATOR, 1, kiz.REMAIN,
                                                out decimal quantity))
            {
                kiz.QUANTITY = quantity;
            }
        }

        private bool IsKizError()
        {
            // A not-ready KIZ counts as an error unless the controller is set to ignore that
            // state; a non-unique KIZ is always an error.
            if (this._kizController.KizNotReady && !this._kizController.IgnoreNotReady)
                return true;

            if (this._kizController.KizNotUnique)
                return true;

            return false;
        }

        private INVENTORY_VED_ITEM FindItemByKiz(bool isStock, ValuesChangedEventArgs e, out decimal quantity)
        {
            // Returns null with quantity 0 unless stock mode returned exactly one lot and the KIZ
            // carries a lot id; otherwise it returns the first row of that lot and that row's
            // current count.
            quantity = 0;

            if (!isStock)
                return null;

            if (e.Lots.Count != 1)
                return null;

            if (e.Kiz == null)
                return null;

            if (e.Kiz.ID_LOT_GLOBAL == Guid.Empty)
                return null;

            var inventory = (INVENTORY_VED)EditObject;
            foreach (var item in inventory.ITEMS)
            {
                if (item.ID_LOT_GLOBAL != e.Kiz.ID_LOT_GLOBAL)
                    continue;

                quantity = item.QUANTITY;
                return item;
            }

            return null;
        }

        private INVENTORY_VED_ITEM AddItems(List<INVENTORY_VED_ITEM> items, ValuesChangedEventArgs e)
        {
            if (items.Count == 0)
            {
                return null;
            }

            var inventory = (INVENTORY_VED)EditObject;

            // Whether the store may still change depends on whether the statement already has
            // rows.
            var canChangeStore = inventory.ITEMS.Count == 0;

            // Rows with a lot that belong to another store are dropped: another store than the
            // document's when rows exist, or another store than the first new row's when the
            // statement is empty. Rows without a lot are always kept. Example: in an empty
            // statement, lots from stores 1, 1 and 2 keep only the two from store 1.
            items.RemoveAll(i =>
                                !canChangeStore && i.ID_LOT_GLOBAL != Guid.Empty && i.ID_STORE != inventory.ID_STORE ||
                                canChangeStore && i.ID_LOT_GLOBAL != Guid.Empty && items[0].ID_STORE != i.ID_STORE);

            List<INVENTORY_VED_ITEM> addedItems;
            // A fresh helper carrying this event's arguments does the merge into ITEMS and reports
            // which rows were really added.
            new AddItemsHelperInventoryVedInternal(this, e).AddItems(inventory.ITEMS, items, out addedItems);

            // Обновление грида
            ralraRexSearchPanel.RefreshGrid(tecItems, addedItems);

            SetControlsState();
            CalculateSummary();

            // Returns the added row only when exactly one row was added, and null otherwise.
            return addedItems.Count == 1 ? addedItems[0] : null;
        }

        #endregion

        #region Grid event handlers

        void OnGridKeyDown(object sender, KeyEventArgs e)
        {
            // Enter opens the editor only when a row is current and no cell is being edited.
            // SuppressKeyPress stops the grid from also moving down a row.
            if (e.KeyData == Keys.Enter
                && tecItems.BindingSource.Current != null
                && !tecItems.DataGridView.IsCurrentCellInEditMode)
            {
                OnEditItem(tsbEdit, EventArgs.Empty);
                e.SuppressKeyPress = true;
            }
        }

        #endregion

        #region Utils

        private void GridReset(bool current)
        {
            // true re-reads only the current row; false rebinds the whole list. Both paths then
            // repaint.
            if (current)
                tecItems.BindingSource.ResetCurrentItem();
            else
                tecItems.BindingSource.ResetBindings(false);

            tecItems.DataGridView.Refresh();
        }

        /// <summary>
        /// Изменить элемента документа.
        /// </summary>
        /// <param name="editItem">Строка редактируемого документа.</param>
        /// <param name="newItem">Новый итем.</param>
        /// <param name="itemEditMode">Режим редактирования.</param>
        private bool EditItem(INVENTORY_VED_ITEM editItem, INVENTORY_VED_ITEM newItem, EEditMode itemEditMode)
        {
            using (InventoryVedItemForm wnd = new InventoryVedItemForm())
            {
                // The dialog gets the helper's calculator, so recalculations inside it follow the
                // current store's pricing model.
                wnd.Init(editItem, newItem, itemEditMode, addItemsHelper.CalculateItemEx, this);
                if (wnd.ShowDialog(this) != DialogResult.OK)
                    return false;

                // A KIZ row can never be saved with a count above its remains. Example: 7 with a
                // remains of 5 is stored as 5.
                if (wnd.Item.IS_KIZ && wnd.Item.QUANTITY > wnd.Item.QUANTITY_REM)
                    wnd.Item.QUANTITY = wnd.Item.QUANTITY_REM;

                // Copies the values into the existing instance, so the grid and the document keep
                // the same row object.
                wnd.Item.CopyTo(editItem);
            }

            return true;
        }

        public IEnumerable<string> SuggestGtd(string key, long idGoods)
        {
            return ((InventoryController)_controller).SuggestGtd(key, idGoods);
        }

        #endregion


        #region События на форме

        /// <summary>
        /// При изменении магазина
        /// </summary>
        private void store_ValueChanged(object sender, EventArgs e)
        {
            var inventory = (INVENTORY_VED)EditObject;
            // The store, the contractor and the pricing model change together. The calculator is
            // then rebuilt so that later sums use the new model.
            inventory.ID_STORE = store.Store.Id;
            inventory.ID_CONTRACTOR = store.Contractor.Id;
            inventory.ID_PRICING_PRICING_MODEL = CachedPricing.GetModelIdByStoreId(inventory.ID_STORE);
            addItemsHelper.OnInitCalculator(inventory);
            addItemsHelper.RefreshItemsStorePlace(inventory.ITEMS, inventory.ID_CONTRACTOR);
            tecItems.BindingSource.ResetBindings(false);
        }


        private void bAction_Click(object sender, EventArgs e)
        {
            // With no items nothing is shown. Otherwise the menu opens at the Actions button's
            // left edge, level with the bottom panel.
            if (_menu.MenuItems.Count < 1) return;
            _menu.Show(this, new Point(bAction.Left - 1, pBottom.Top));
        }



        private void OnGridMouseDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Ignores double-clicks on headers (index -1) and on a cell that is being edited.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && !tecItems.DataGridView.IsCurrentCellInEditMode)
            {
                OnEditItem(tsbEdit, EventArgs.Empty);
            }
        }

        private void mpStorePlace_ValueChanged(object sender, EventArgs e)
        {
            var inventory = (INVENTORY_VED)EditObject;
            inventory.ID_STORE_PLACE = mpStorePlace.Guid;
            // An empty selection stores an empty name rather than the control's text.
            inventory.STORE_PLACE_NAME = mpStorePlace.ValueIsEmpty ? string.Empty : mpStorePlace.Value.Text;

            tecItems.Refresh();
        }
        private void dtDocDate_ValueChanged(object sender, System.EventArgs e)
        {
            INVENTORY_VED oDoc = (INVENTORY_VED)EditObject;
            // Repaints because the formatting of some cells can depend on the document date.
            oDoc.DOC_DATE = dtDocDate.Value;
            tecItems.DataGridView.Refresh();
        }

        #endregion

        #region IDataPresenter Members

        public void Control2Object(IBusinessObject editObject)
        {
            // Writes the controls back into the document being edited.
            var ved = (INVENTORY_VED)EditObject;

            ved.COMMENT = tbComment.Text;
            ved.DOC_DATE = dtDocDate.Value;
            ved.DOC_NUM = tbDocNum.Text;
            ved.ID_EMPLOYEE = mpEmployer.Guid;
            ved.ID_STORE = store.Store.Id;
            ved.ID_STORE_PLACE = mpStorePlace.Guid;

            // The percentages are read even while their group box is hidden.
            ved.PCT_PROD = textPtcProd.Value;
            ved.PCT_SUP = textPtcSup.Value;
            ved.PCT_VAT = textPtcVat.Value;

            // Unboxing the Tags needs CalculateSummary to have run first; a null Tag would throw
            // here.
            ved.SUM_SAL = (decimal)textRetVatSum.Tag;
            ved.SUM_SUP = (decimal)textSupVatSum.Tag;
            ved.SVAT_SAL = (decimal)textVatRetSum.Tag;
            ved.SVAT_SUP = (decimal)textVatSupSum.Tag;

            ved.ID_STORE_PLACE = mpStorePlace.Guid;

            // Stores the mandatory-scan flag, which RepairInvalidQuantityKiz checks when the
            // document is validated.
            ved.REQUIRED_SCAN_KIZ = checkKizScan.Checked;
        }
        public void Object2Control(IBusinessObject editObject)
        {
            INVENTORY_VED oDoc = (INVENTORY_VED)EditObject;

            // Case-sensitive comparison, so only the exact state "PROC" counts as processed.
            isProc = string.Compare(oDoc.DOC_STATE, "PROC", false)==0;

            // Must follow isProc, because isProc decides which delegates are installed.
            SetUpGridCellFormatting();

            // Created before CalculateSummary, InitCode1C and RefreshItemsStorePlace below, all of
            // which use it.
            addItemsHelper = new AddItemsHelperInventoryVedInternal(this, null);

            tbDocNum.Text = oDoc.DOC_NUM;
            dtDocDate.Value = oDoc.DOC_DATE;
            mpEmployer.Guid = oDoc.ID_EMPLOYEE;

            store.LoadByStoreId(oDoc.ID_STORE);

            textPtcVat.Value = oDoc.PCT_VAT;
            textPtcSup.Value = oDoc.PCT_SUP;
            tbComment.Text = oDoc.COMMENT;
            // Binds the grid directly to the document's list, so changes to ITEMS show after a
            // reset.
            tecItems.DataSource = oDoc.ITEMS;
            ((DataGridViewEx)tecItems.DataGridView).KizLabeling = oDoc;
            textPtcProd.Value = oDoc.PCT_PROD;

            // The store-place lookup used depends on whether the Cwh module is licensed.
            mpStorePlace.PluginMnemocode = LicenseChecker.TryModuleLicensed(LicensedModules.Cwh)
                                               ? "STORE_PLACE"
                                               : "STORE_PLACE_NEW";
            // Detached while loading so that filling the control does not write back into the
            // document or refresh the grid; it is reattached right after.
            mpStorePlace.ValueChanged -= mpStorePlace_ValueChanged;
            mpStorePlace.Guid = oDoc.ID_STORE_PLACE;
            mpStorePlace.ValueChanged += mpStorePlace_ValueChanged;

            // When the system option makes scanning mandatory the box is forced on and locked;
            // otherwise it shows the document's flag and can be edited.
            bool iskizMandatory = _bl.SysOptionMandatoryScanningKiz();
            checkKizScan.Checked = iskizMandatory || oDoc.REQUIRED_SCAN_KIZ;
            checkKizScan.Enabled = !iskizMandatory;

            CalculateSummary();

            ClientConfig.GetSysOption("INVENTORY_VED_TYPE");

            oDoc.ValidateItem = ValidateItem;

            // Every load starts in stock mode, with the checkbox kept in step with it.
            searchPanel.SearchPlugin = SearchPlugin.ByStock;

            checkSearch.Checked = searchPanel.SearchPlugin == SearchPlugin.ByStock;
            InitCode1C();

            addItemsHelper.RefreshItemsStorePlace(((INVENTORY_VED)EditObject).ITEMS, oDoc.ID_CONTRACTOR);

            // Detaching first keeps exactly one subscription across repeated loads.
            checkKizScan.CheckedChanged -= CheckKizScan_CheckedChanged;
            checkKizScan.CheckedChanged += CheckKizScan_CheckedChanged;

        }

        private void CheckKizScan_CheckedChanged(object sender, EventArgs e)
        {
            ((INVENTORY_VED)EditObject).REQUIRED_SCAN_KIZ = checkKizScan.Checked;
            // Repaints the whole grid, since row rendering can depend on the flag.
            tecItems.DataGridView.Invalidate();
        }

        // Инициализация колонок
        private void InitThings(INVENTORY_VED doc)
        {
            // Only columns whose name starts with "QUANTITY_" are searched, matched by exact,
            // case-sensitive name. Each reference is filled only while it is still null.
            var cols = (from DataGridViewColumn w
                        in tecItems.DataGridView.Columns
                        where w.Name.StartsWith("QUANTITY_")
                        select w).ToList();

            if (shortageBeforeProcColumn == null)
                shortageBeforeProcColumn = (from DataGridViewColumn f in cols
                                            where string.Compare(f.Name, "QUANTITY_SHORTAGE_BEFORE_PROC", false) == 0
                                            select f).FirstOrDefault();

            if (excessBeforeProcColumn == null)
                excessBeforeProcColumn = (from DataGridViewColumn f in cols
                                          where string.Compare(f.Name, "QUANTITY_EXCESS_BEFORE_PROC", false) == 0
                                          select f).FirstOrDefault();

            if (shortageColumn == null)
                shortageColumn = (from DataGridViewColumn f in cols
                                  where string.Compare(f.Name, "QUANTITY_SHORTAGE", false) == 0
                                  select f).FirstOrDefault();

            if (excessColumn == null)
                excessColumn = (from DataGridViewColumn f in cols
                                where string.Compare(f.Name, "QUANTITY_EXCESS", false) == 0
                                select f).FirstOrDefault();
        }

        /// <summary>
        /// Установка состояния элементов управления
        /// </summary>
        public void SetControlsState(bool canModify)
        {
            // Visibility of the ES box depends on the business layer; every other control here
            // only follows canModify.
            checkEs.Visible = _bl.WithEs();
            checkEs.Enabled = canModify;
            tbDocNum.Enabled = canModify;

            dtDocDate.Enabled = canModify;
            mpEmployer.Enabled = canModify;
            store.Enabled = canModify;
            textPtcVat.Enabled = canModify;
            textPtcSup.Enabled = canModify;
            tbComment.Enabled = canModify;
            mpStorePlace.Enabled = canModify;
            chkRemainsOnly.Enabled = canModify;
            searchPanel.KizEnabled = canModify;
        }


        public bool ValidateObject(IBusinessObject editObject)
        {
            INVENTORY_VED oDoc = (INVENTORY_VED)editObject;
            // May ask the user to align KIZ rows before the controller validates the document.
            RepairInvalidQuantityKiz(oDoc);
            return ((InventoryController)_controller).ValidateObject(oDoc);
        }
        protected override bool Save()
        {
            // The disassembly warning is shown only after a successful save and only when its text
            // is not blank.
            var result = base.Save();

            if (result)
            {
                var sysComponents = new INVENTORY_SVED_BL();
                var inventory = (INVENTORY_VED)EditObject;

                //Отображение предупреждения об участии в разборке
                var disassemblingMsg =
                    sysComponents.WarningDisassembling(inventory.ID_INVENTORY_VED_GLOBAL);

                if (!String.IsNullOrWhiteSpace(disassemblingMsg))
                {
                    MessageBox.Show(disassemblingMsg, @"Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            return result;
        }

        private void RepairInvalidQuantityKiz(INVENTORY_VED inventory)
        {
            // Runs only for statements that require KIZ scanning.
            if (!inventory.REQUIRED_SCAN_KIZ)
                return;

            // Looks for KIZ rows whose count equals their remains (as the fill action sets) but
            // differs from the sum of their scanned KIZ. Example: remains 5, fill sets 5, scanned
            // KIZ total 3.
            var anyInvalidItem = inventory.ITEMS.Exists(x => x.IS_KIZ && x.QUANTITY == x.QUANTITY_REM
                                                             && x.Kiz != null && x.QUANTITY != x.Kiz.Sum(y => y.QUANTITY));
            if (anyInvalidItem)
            {
                var msg = "По строкам ведомости имеется расхождение фактического количества и количества отсканированных КИЗ. Изменить фактическое количество на количество КИЗ?";

                // On Yes each such row takes its KIZ sum, 3 in the example. On No the rows stay as
                // they are and validation continues.
                if (MessageBox.Show(msg, "Подтверждение", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    foreach (var item in inventory.ITEMS)
                    {
                        if (item.IS_KIZ && item.QUANTITY == item.QUANTITY_REM && item.Kiz != null)
                        {
                            var kizSum = item.Kiz.Sum(x => x.QUANTITY);
                            if (item.QUANTITY != kizSum)
                            {
                                item.QUANTITY = kizSum;
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region IKizView Member

        Control IKizView<INVENTORY_VED_ITEM>.BarcodeView          
        {
            // The scanner input control that the KIZ controller works with.
            get { return searchPanel.BarcodeControl; }
        }

        IList<INVENTORY_VED_ITEM> IKizView<INVENTORY_VED_ITEM>.Items
        {
            // The same list that the grid is bound to, so KIZ changes apply to the visible rows.
            get { return ((INVENTORY_VED)EditObject).ITEMS; }
        }

        TableEditorControl IKizView<INVENTORY_VED_ITEM>.ItemsView
        {
            get {return tecItems; }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // While a scan is in progress the method returns false without calling the base, so no
            // form shortcut fires.
            if (searchPanel.IsScanned)
            {
                return false;
            }

            // F6 opens KIZ entry in the search panel and reports the key as handled.
            if ((keyData & Keys.F6) == Keys.F6)
            {
                searchPanel.ShowKiz();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        /// <summary>
        /// Binds the shared add/calculation helper to this form: single-row editing goes to
        /// EditItem, and the controller is the form's own.
        /// </summary>
        private class AddItemsHelperInventoryVedInternal : AddItemsHelperInventoryVed
        {
            private readonly InventoryVedForm inventoryVedForm;

            public AddItemsHelperInventoryVedInternal(InventoryVedForm inventoryVedForm, ValuesChangedEventArgs valuesChangedEventArgs)
            {
                this.inventoryVedForm = inventoryVedForm;
                // Null when created in Object2Control; the search event's arguments when created
                // in AddItems.
                this.valuesChangedEventArgs = valuesChangedEventArgs;
                inventoryVed = inventoryVedForm.EditObject as INVENTORY_VED;
                // Sets up the calculator for the document's current state.
                OnInitCalculator(inventoryVed);
            }

            public override bool EditSingleItem(INVENTORY_VED_ITEM editingItem, INVENTORY_VED_ITEM newItem, EEditMode itemEditMode)
            {
                return inventoryVedForm.EditItem(editingItem, newItem, itemEditMode);
            }

            protected override InventoryController GetController()
            {
                return inventoryVedForm._controller as InventoryController;
            }
        }
    }
}
