/*
 * Edits a production document: the header holds the raw-materials store, finished-goods store,
 * date, state contract and comment, and the grid shows the document's Items through bsItems.
 * Object2Control fills the controls with the store and date handlers detached, so loading triggers
 * no recalculation. Afterwards each store or date change is written straight to the document and
 * applied to every line. Lines are added, opened and deleted through the controller's LoadItem,
 * CalculateItem and DelReserve, and each action ends by rebinding the grid and refreshing the sum
 * label. Control2Object copies back the date, contract and comment and recomputes the totals.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Controls;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.Dictionary.Client;
using ralraRex.MetaData.Client;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client
{
    /// <summary>
    /// Документ "Производство": склад сырья, склад готовой продукции, гос. контракт и
    /// производимые товары. Строка открывается в ProductionItemForm (рецептура, партии, цены);
    /// цены и подбор партий считает контроллер.
    /// </summary>
    public class ProductionForm : BaseForm, IBaseFormMethods
    {
        private TableLayoutPanel tlpHeader;
        private TextBox tMnemocode;
        private DateTimePicker dtpDate;
        private StoreContractor scStore;
        private StoreContractor scStoreTo;
        private ucGosContract ucGosContract;
        private TextBox tComment;
        private ToolStrip tsItems;
        private ToolStripButton tsbAdd;
        private ToolStripButton tsbEdit;
        private ToolStripButton tsbDel;
        private DataGridView dgvItems;
        private BindingSource bsItems;
        private Label lSum;

        public ProductionForm()
        {
            InitializeComponent();
        }

        internal ProductionController Controller
        {
            get { return (ProductionController)_controller; }
        }

        public PRODUCTION Production
        {
            get { return (PRODUCTION)EditObject; }
        }

        public string DocumentType
        {
            get { return "Производство"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            PRODUCTION p = (PRODUCTION)editObject;
            tMnemocode.Text = p.Mnemocode;
            dtpDate.ValueChanged -= dtpDate_ValueChanged;
            // A document with no date yet (DateTime.MinValue) shows today's date. Because the
            // handler is detached, the document keeps MinValue until the date is changed or
            // Control2Object copies it.
            dtpDate.Value = p.Date == DateTime.MinValue ? DateTime.Now : p.Date;
            dtpDate.ValueChanged += dtpDate_ValueChanged;
            scStore.ValueChanged -= scStore_ValueChanged;
            scStoreTo.ValueChanged -= scStoreTo_ValueChanged;
            // Id 0 means no store and leaves the picker as it was. Both handlers are reattached
            // only after both loads, so opening a document never re-picks lots or reprices lines.
            if (p.IdStore != 0)
                scStore.LoadByStoreId(p.IdStore);
            if (p.IdStoreTo != 0)
                scStoreTo.LoadByStoreId(p.IdStoreTo);
            scStore.ValueChanged += scStore_ValueChanged;
            scStoreTo.ValueChanged += scStoreTo_ValueChanged;
            if (p.IdGosContract != Guid.Empty)
                ucGosContract.Guid = p.IdGosContract;
            tComment.Text = p.Comment;
            bsItems.DataSource = p.Items;
            ShowSum(p);
        }

        public void Control2Object(IBusinessObject editObject)
        {
            PRODUCTION p = (PRODUCTION)editObject;
            // Store and contractor ids are not copied here because the store handlers write them
            // to the document as soon as a picker changes.
            p.Date = dtpDate.Value;
            p.IdGosContract = ucGosContract.Guid;
            p.Comment = tComment.Text;
            p.CalculateSummary();
        }

        public void SetControlsState(bool canModify)
        {
            dtpDate.Enabled = canModify;
            scStore.Enabled = canModify;
            scStoreTo.Enabled = canModify;
            ucGosContract.Enabled = canModify;
            tComment.ReadOnly = !canModify;
            tsbAdd.Enabled = canModify;
            // A line can be opened without edit rights so its details can still be viewed;
            // deleting needs both rights and a current line.
            tsbEdit.Enabled = CurrentItem != null;
            tsbDel.Enabled = canModify && CurrentItem != null;
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            return Controller.ValidateObject(editObject);
        }

        private PRODUCTION_ITEM CurrentItem
        {
            get { return bsItems.Current as PRODUCTION_ITEM; }
        }

        private void ShowSum(PRODUCTION p)
        {
            // Totals are recomputed from the lines before they are shown, so the label never shows
            // sums from before the last change.
            p.CalculateSummary();
            lSum.Text = string.Format("Сумма: {0:N2}   НДС: {1:N2}   Без НДС: {2:N2}", p.SumSal, p.SVATSal, p.SumSalWOVAT);
        }

        /// <summary>
        /// The raw-materials store decides which lots can be picked, so every line picks its lots
        /// again from the new store.
        /// </summary>
        private void scStore_ValueChanged(object sender, EventArgs e)
        {
            // A cleared picker gives a null Store or Contractor, which is stored as id 0; while
            // IdStore is 0, OnAddItem refuses new lines.
            Production.IdStore = scStore.Store == null ? 0 : scStore.Store.Id;
            Production.IdContractor = scStore.Contractor == null ? 0 : scStore.Contractor.Id;
            // The two store handlers differ only in this flag, which becomes the concur argument
            // of CalculateItemArgs: true here, false for the finished-goods store.
            RecalculateItems(true);
        }

        /// <summary>
        /// The finished goods store decides the pricing model, so the prices are recalculated.
        /// </summary>
        private void scStoreTo_ValueChanged(object sender, EventArgs e)
        {
            Production.IdStoreTo = scStoreTo.Store == null ? 0 : scStoreTo.Store.Id;
            Production.IdContractorTo = scStoreTo.Contractor == null ? 0 : scStoreTo.Contractor.Id;
            RecalculateItems(false);
        }

        private void dtpDate_ValueChanged(object sender, EventArgs e)
        {
            // The date is stored before the loop so that GenerateSeries sees the new date for
            // every line.
            Production.Date = dtpDate.Value;
            foreach (PRODUCTION_ITEM item in Production.Items)
                Production.GenerateSeries(item);
            bsItems.ResetBindings(false);
        }

        private void RecalculateItems(bool concur)
        {
            foreach (PRODUCTION_ITEM item in Production.Items)
                Controller.CalculateItem(Production, item, new CalculateItemArgs(concur, true, false));
            bsItems.ResetBindings(false);
            ShowSum(Production);
        }

        private void OnAddItem(object sender, EventArgs e)
        {
            if (!CanModify)
                return;
            // AddItem loads each calculation card for Production.IdStore, so no line can be added
            // before a raw-materials store is set.
            if (Production.IdStore == 0)
            {
                MessageBox.Show(this, "Не указан склад", "Производство", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            List<PRODUCTION_ITEM> added = new List<PRODUCTION_ITEM>();
            using (GoodsSelectWrapper wrapper = new GoodsSelectWrapper())
            {
                wrapper.Plugin.Pinnable = true;
                // Each Selected event turns every selected row of the goods grid into a line;
                // goods for which AddItem returns null are left out.
                wrapper.Selected += (selectWrapper, selectedArgs) =>
                {
                    var grid = ((GoodsSelectWrapper)selectWrapper).Plugin.Grid(0);
                    foreach (DataRow row in grid.SelectedRows())
                    {
                        PRODUCTION_ITEM item = AddItem(new DataRowItem(grid, row).Guid);
                        if (item != null)
                            added.Add(item);
                    }
                };
                wrapper.Show();
            }

            bsItems.ResetBindings(false);
            ShowSum(Production);
            // One new line is opened at once so its quantity can be entered.
            if (added.Count == 1)
            {
                bsItems.Position = bsItems.IndexOf(added[0]);
                EditItem(added[0]);
            }
            SetControlsState();
        }

        /// <summary>
        /// A new line with the goods' calculation card for the document's store; a line gets its
        /// own id, under which its lots are reserved.
        /// </summary>
        private PRODUCTION_ITEM AddItem(Guid idGoodsGlobal)
        {
            PRODUCTION_ITEM item = Controller.LoadItem(Guid.Empty, idGoodsGlobal, Production.IdStore);
            if (item == null)
                return null;
            // A line without its own id gets a fresh Guid before it joins the document, so no two
            // lines reserve lots under Guid.Empty.
            if (item.IdProductionItemGlobal == Guid.Empty)
                item.IdProductionItemGlobal = Guid.NewGuid();
            Production.Items.Add(item);
            return item;
        }

        private void OnEditItem(object sender, EventArgs e)
        {
            if (CurrentItem != null)
                EditItem(CurrentItem);
        }

        private void EditItem(PRODUCTION_ITEM item)
        {
            using (ProductionItemForm form = new ProductionItemForm())
            {
                form.ApplySettings(ProductionItemForm.ProductionFormSettings.Load());
                // Any recalculation the item form asks for runs against this document, so it uses
                // the document's current stores and date.
                form.Calculate += (i, args) => Controller.CalculateItem(Production, i, args);
                form.Init(item, this);
                form.ShowDialog(this);
                ProductionItemForm.ProductionFormSettings.Save(form.GetSettings());
            }
            // The line is edited in place, so it is reported as changed and the sum is refreshed
            // however the dialog was closed; the item form's settings are saved the same way.
            Production.RaiseItemChanged(item);
            bsItems.ResetBindings(false);
            ShowSum(Production);
        }

        private void OnDelItem(object sender, EventArgs e)
        {
            if (!CanModify)
                return;
            // Selected lines are copied into an array first, so the loop does not walk the grid's
            // selection while lines leave the list.
            PRODUCTION_ITEM[] items = dgvItems.SelectedRows.Cast<DataGridViewRow>()
                .Select(r => (PRODUCTION_ITEM)r.DataBoundItem).ToArray();
            foreach (PRODUCTION_ITEM item in items)
            {
                // The line's reserved lots are released with it.
                Controller.DelReserve(item);
                Production.Items.Remove(item);
            }
            bsItems.ResetBindings(false);
            ShowSum(Production);
            SetControlsState();
        }

        private void AddHeaderRow(string caption, Control control)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            label.Text = caption;
            tlpHeader.Controls.Add(label);
            tlpHeader.Controls.Add(control);
        }

        private void AddColumn(string property, string header, int width, string format)
        {
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = property;
            column.HeaderText = header;
            column.Width = width;
            // A format marks a numeric or date column, and such columns are also right-aligned.
            if (format != null)
            {
                column.DefaultCellStyle.Format = format;
                column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            }
            dgvItems.Columns.Add(column);
        }

        /// <summary>
        /// Docked controls are laid out from the back. lSum and pBottom are sent back so they claim
        /// the bottom edge first, and the grid is brought to the front so it fills the space that
        /// remains.
        /// </summary>
        private void InitializeComponent()
        {
            tlpHeader = new TableLayoutPanel();
            tMnemocode = new TextBox();
            dtpDate = new DateTimePicker();
            scStore = new StoreContractor();
            scStoreTo = new StoreContractor();
            ucGosContract = new ucGosContract();
            tComment = new TextBox();
            tsItems = new ToolStrip();
            tsbAdd = new ToolStripButton("Добавить", null, OnAddItem);
            tsbEdit = new ToolStripButton("Открыть", null, OnEditItem);
            tsbDel = new ToolStripButton("Удалить", null, OnDelItem);
            dgvItems = new DataGridView();
            bsItems = new BindingSource();
            lSum = new Label();
            SuspendLayout();

            tlpHeader.ColumnCount = 2;
            tlpHeader.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 170F));
            tlpHeader.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpHeader.Dock = DockStyle.Top;
            tlpHeader.AutoSize = true;
            tlpHeader.Padding = new Padding(3);

            tMnemocode.ReadOnly = true;
            tMnemocode.Width = 150;
            dtpDate.Format = DateTimePickerFormat.Short;
            dtpDate.Width = 120;
            dtpDate.ValueChanged += dtpDate_ValueChanged;
            scStore.Width = 450;
            scStore.ValueChanged += scStore_ValueChanged;
            scStoreTo.Width = 450;
            scStoreTo.ValueChanged += scStoreTo_ValueChanged;
            ucGosContract.Width = 450;
            ucGosContract.ClearTextOnValidatingIfValueIsEmpty = true;
            tComment.Width = 450;

            AddHeaderRow("Номер:", tMnemocode);
            AddHeaderRow("Дата:", dtpDate);
            AddHeaderRow("Склад сырья:", scStore);
            AddHeaderRow("Склад готовой продукции:", scStoreTo);
            AddHeaderRow("Гос. контракт:", ucGosContract);
            AddHeaderRow("Комментарий:", tComment);

            tsItems.Dock = DockStyle.Top;
            tsItems.GripStyle = ToolStripGripStyle.Hidden;
            tsItems.Items.AddRange(new ToolStripItem[] { tsbAdd, tsbEdit, tsbDel });

            bsItems.CurrentChanged += delegate { SetControlsState(); };

            dgvItems.AllowUserToAddRows = false;
            dgvItems.AllowUserToDeleteRows = false;
            dgvItems.AutoGenerateColumns = false;
            dgvItems.Dock = DockStyle.Fill;
            dgvItems.ReadOnly = true;
            dgvItems.MultiSelect = true;
            dgvItems.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvItems.DataSource = bsItems;
            dgvItems.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) OnEditItem(s, e); };
            AddColumn("Code", "Код", 70, null);
            AddColumn("Name", "Наименование", 250, null);
            AddColumn("ScalingRatio", "Ед. изм.", 80, null);
            AddColumn("Quantity", "Кол-во", 70, "N3");
            AddColumn("PriceSal", "Цена", 80, "N2");
            AddColumn("SumSal", "Сумма", 90, "N2");
            AddColumn("SeriesNumber", "Серия", 110, null);
            AddColumn("BestBefore", "Годен до", 80, "d");

            lSum.Dock = DockStyle.Bottom;
            lSum.Height = 22;
            lSum.TextAlign = ContentAlignment.MiddleLeft;

            ClientSize = new Size(780, 560);
            Controls.Add(dgvItems);
            Controls.Add(tsItems);
            Controls.Add(tlpHeader);
            Controls.Add(lSum);
            lSum.SendToBack();
            pBottom.SendToBack();
            dgvItems.BringToFront();
            Name = "ProductionForm";
            ResumeLayout(false);
        }
    }
}
