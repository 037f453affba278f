/*
 * Edits a summary inventory document built from inventory sheets. Initialize loads the document
 * (new, existing or copy) into EditObject and fills the controls. Changing the store updates the
 * document's store and contractor at once, while the number and the full flag are copied back only
 * on OK. Sheets are added from the sheet list plugin and removed by list position; every change
 * redraws the list from EditObject.Items, so list positions always match item indexes. OK
 * validates the header and each sheet and saves through the business layer only if validation lets
 * it continue.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.Store;
using ralraRex.Dictionary.Server;
using ralraRex.Inventory.Client.InventorySved.Validation;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Inventory.Client.InventorySved
{
    /// <summary>
    /// Сводная инвентаризация: номер, склад (выбор; контрагент - склада), признак полной
    /// инвентаризации, суммы и входящие в неё ведомости (добавляются из списка ведомостей,
    /// удаляются из сводной). Добавление, изменение и копия (Initialize); ОК проверяет склад,
    /// склады ведомостей и их блокировку и сохраняет документ.
    /// </summary>
    public class InventorySvedForm : Form
    {
        private readonly INVENTORY_SVED_BL _bl = new INVENTORY_SVED_BL();
        private readonly TextBox txtDocNum = new TextBox { Width = 200 };
        private readonly StoreSelectControl storeSelect = new StoreSelectControl { Width = 300 };
        private readonly TextBox txtContractor = new TextBox { Width = 300, ReadOnly = true };
        private readonly CheckBox chkFull = new CheckBox { Text = "Полная инвентаризация", AutoSize = true };
        private readonly Label lblSums = new Label { AutoSize = true };
        /// <summary>
        /// MultiExtended lets several sheets be removed at once. Its selected indices are the
        /// indexes into EditObject.Items that RemoveSheets expects.
        /// </summary>
        private readonly ListBox lstItems = new ListBox { Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended };

        public InventorySvedForm()
        {
            Text = "Сводная инвентаризация";
            Size = new Size(640, 480);
            StartPosition = FormStartPosition.CenterParent;

            var header = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 150, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            header.Controls.Add(Row("Номер:", txtDocNum));
            header.Controls.Add(Row("Склад:", storeSelect));
            header.Controls.Add(Row("Контрагент:", txtContractor));
            header.Controls.Add(chkFull);
            header.Controls.Add(lblSums);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            var btnOk = new Button { Text = "ОК" };
            btnOk.Click += OnOk;
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);
            CancelButton = btnCancel;

            var itemsBox = new GroupBox { Text = "Ведомости", Dock = DockStyle.Fill };
            var itemButtons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
            var btnAddSheets = new Button { Text = "Добавить", AutoSize = true };
            var btnRemoveSheets = new Button { Text = "Удалить", AutoSize = true };
            btnAddSheets.Click += OnAddSheets;
            // The indices are copied into a list before removal, because ShowSheets clears the
            // list box and with it the selection.
            btnRemoveSheets.Click += (s, e) => RemoveSheets(lstItems.SelectedIndices.Cast<int>().ToList());
            itemButtons.Controls.Add(btnAddSheets);
            itemButtons.Controls.Add(btnRemoveSheets);
            itemsBox.Controls.Add(lstItems);
            itemsBox.Controls.Add(itemButtons);
            storeSelect.OnValueChanged += OnStoreChanged;

            // The fill group box is added before the docked header and button panels. Docking lays
            // out later-added controls first, so the box takes only the space the panels leave.
            Controls.Add(itemsBox);
            Controls.Add(header);
            Controls.Add(buttons);
        }

        /// <summary>
        /// Документ формы.
        /// </summary>
        public INVENTORY_SVED EditObject { get; private set; }

        /// <summary>
        /// Загружает документ: для добавления - новый, для копии - копию строки id.
        /// </summary>
        public void Initialize(EEditMode mode, Guid id, GridController gridController)
        {
            // Add loads with an empty id. Edit and copy load by id, with the second argument
            // telling Load whether to make a copy.
            EditObject = mode == EEditMode.Add ? _bl.Load(Guid.Empty) : _bl.Load(id, mode == EEditMode.Copy);
            // A document without an id gets a fresh one here, before anything is saved.
            if (EditObject.ID_DOCUMENT_GLOBAL == Guid.Empty)
                EditObject.ID_DOCUMENT_GLOBAL = Guid.NewGuid();

            txtDocNum.Text = EditObject.DOC_NUM;
            // The handler is detached while the stored store is loaded into the selector. This
            // keeps the document's saved contractor and store name from being overwritten by fresh
            // lookups. A store id of 0 leaves the selector untouched.
            storeSelect.OnValueChanged -= OnStoreChanged;
            if (EditObject.ID_STORE != 0)
                storeSelect.LoadStore(EditObject.ID_STORE);
            storeSelect.OnValueChanged += OnStoreChanged;
            txtContractor.Text = EditObject.CONTRACTOR;
            chkFull.Checked = EditObject.FULL;
            lblSums.Text = string.Format("Сумма пост.: {0:n2}   Сумма розн.: {1:n2}   Расхождение: {2:n2}",
                                         EditObject.SUM_SUP, EditObject.SUM_SAL, EditObject.DIFF);
            ShowSheets();
            Text = mode == EEditMode.Add ? "Сводная инвентаризация (новая)" : "Сводная инвентаризация № " + EditObject.DOC_NUM;
        }

        /// <summary>
        /// Склад документа - выбранный; контрагент - владелец склада.
        /// </summary>
        private void OnStoreChanged(object sender, EventArgs e)
        {
            EditObject.ID_STORE = storeSelect.StoreId;
            EditObject.STORE_NAME = storeSelect.SelectedItem == null ? null : storeSelect.SelectedItem.Text;
            // With no store selected (id 0), the contractor id is reset to 0; otherwise it becomes
            // the selected store's contractor.
            EditObject.ID_CONTRACTOR = storeSelect.StoreId == 0 ? 0 : storeSelect.IdContractor;
            var contractor = EditObject.ID_CONTRACTOR == 0 ? null : new CONTRACTOR_BL().Load(EditObject.ID_CONTRACTOR) as CONTRACTOR;
            // A zero id, or a contractor that does not load as CONTRACTOR, leaves an empty name.
            EditObject.CONTRACTOR = contractor == null ? string.Empty : contractor.NAME;
            txtContractor.Text = EditObject.CONTRACTOR;
        }

        /// <summary>
        /// Ведомости выбираются в списке ведомостей (несколько сразу).
        /// </summary>
        private void OnAddSheets(object sender, EventArgs e)
        {
            using (PluginFormView plugin = AppManager.GetPluginView("INVENTORY_VED", this))
            {
                plugin.Show(ESelectMode.Multi);
                GridController grid = plugin.Grid(0);
                // Closing the list without confirming, or a plugin without a grid, adds nothing.
                if (!plugin.SelectResult || grid == null)
                    return;
                AddSheets(grid.SelectedRows().Select(row => new DataRowItem(grid, row)));
            }
        }

        /// <summary>
        /// Добавляет ведомости строк списка (со складом строки); уже входящая ведомость не
        /// повторяется.
        /// </summary>
        public void AddSheets(IEnumerable<DataRowItem> rows)
        {
            foreach (var row in rows)
            {
                // Sheets are matched by Guid, so a sheet already in the document, or listed twice
                // in one selection, is added only once.
                if (EditObject.Items.Any(item => item.Guid == row.Guid))
                    continue;
                EditObject.Items.Add(new InventoryVedRowItem(row));
            }
            ShowSheets();
        }

        /// <summary>
        /// Убирает из сводной ведомости с данными позициями списка.
        /// </summary>
        public void RemoveSheets(IList<int> indices)
        {
            // Removing from the highest index down keeps the remaining indexes valid. For
            // positions 1 and 3, item 3 goes first, then item 1.
            foreach (var index in indices.OrderByDescending(i => i))
                EditObject.Items.RemoveAt(index);
            ShowSheets();
        }

        private void ShowSheets()
        {
            lstItems.Items.Clear();
            // Falls back to the code when a sheet has no text.
            foreach (var item in EditObject.Items)
                lstItems.Items.Add(item.Text ?? item.Code);
        }

        /// <summary>
        /// Склад выбран (ошибка), склады ведомостей совпадают со складом документа (ошибка),
        /// ведомость не открыта на изменение (предупреждение).
        /// </summary>
        public bool ValidateSved()
        {
            var sved = EditObject;
            // The handler is attached to the document each time validation runs and reacts only to
            // row-level calls. For each sheet it checks the sheet's store against the document's
            // store and whether the sheet is open for editing.
            sved.ValidateItem = delegate(object sender, ValidationArgs args)
            {
                if (args.Level != ValidationLevel.Row)
                    return;
                var item = (InventoryVedRowItem)args.Item;
                args.AddError(new InvalidVedStoreValidationError(sved, item));
                args.AddError(new InventoryVedLockValidationWarning(item));
            };
            var headerArgs = new ValidationArgs(sved);
            headerArgs.AddError(new InvalidStoreValidationError(sved));
            var itemsArgs = new ValidationArgs(sved);
            // Sheet checks are collected in an args object separate from the header check, and
            // both are passed together to decide the result.
            ValidationUtils.GetValidationItemSummaryWarnings(itemsArgs, sved.Items);
            // OnOk uses the returned flag to decide whether the document is saved.
            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(headerArgs, itemsArgs);
        }

        private void OnOk(object sender, EventArgs e)
        {
            // The number and flag are copied into the document before validation, so both
            // validation and Save see what is on screen.
            EditObject.DOC_NUM = txtDocNum.Text;
            EditObject.FULL = chkFull.Checked;
            if (!ValidateSved())
                return;
            _bl.Save(EditObject);
            DialogResult = DialogResult.OK;
            Close();
        }

        private static Control Row(string caption, Control editor)
        {
            var row = new FlowLayoutPanel { AutoSize = true, WrapContents = false };
            // A fixed label width of 90 lines up the editors of all header rows.
            row.Controls.Add(new Label { Text = caption, Width = 90, TextAlign = ContentAlignment.MiddleLeft });
            row.Controls.Add(editor);
            return row;
        }
    }
}
