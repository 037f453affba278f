/*
 * Shows the price register as a filtered grid, with details for the current entry. Entries come
 * from the edit object's list through Object2Control or Reload. ApplyFilter filters them in memory
 * into the binding source, and each change of the current row reads that entry's goods and prices
 * from REG_REESTR_BL. Open, add and delete each go through a new RegReestrController built on the
 * list controller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;
using ralraRex.RegReestr.BusinessObjects;
using ralraRex.RegReestr.Server;

namespace ralraRex.RegReestr.Client
{
    /// <summary>
    /// Список госреестра цен: отбор по тексту (МНН, торговое наименование, производитель,
    /// штрих-код) и по цене; у текущей записи - привязанные товары (с отбором по признаку ЖНВЛП)
    /// и история цен. Записи открываются окном записи (RegReestrController).
    /// </summary>
    public class RegReestrListForm : BaseForm, IBaseFormMethods
    {
        private readonly RegReestrListController listController;
        private readonly REG_REESTR_BL bl = new REG_REESTR_BL();
        /// <summary>
        /// The unfiltered entries. Filters never change this list; they only rebuild the binding
        /// source's data.
        /// </summary>
        private List<REG_REESTR> entries = new List<REG_REESTR>();
        /// <summary>
        /// The current entry's goods, kept so the important-goods filter can be reapplied without
        /// another server read.
        /// </summary>
        private List<REG_REESTR_COMP> comps = new List<REG_REESTR_COMP>();

        private FlowLayoutPanel pFilter;
        private TextBox tFilter;
        private ComboBox cbPriceCompare;
        private NumericUpDown nPrice;
        private ComboBox cbImportant;
        private ToolStrip tsEntries;
        private ToolStripButton tsbOpen;
        private ToolStripButton tsbAdd;
        private ToolStripButton tsbDelete;
        private SplitContainer splitContainer;
        private DataGridView dgvEntries;
        private BindingSource bsEntries;
        private TabControl tcDetails;
        private DataGridView dgvComps;
        private DataGridView dgvPrices;

        public RegReestrListForm(RegReestrListController listController)
        {
            this.listController = listController;
            InitializeComponent();
        }

        public string DocumentType
        {
            get { return "Государственный реестр цен"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            DisableNextPrevButtons();
            entries = ((RegReestrList)editObject).Items;
            ApplyFilter();
        }

        public void Control2Object(IBusinessObject editObject)
        {
        }

        public void SetControlsState(bool canModify)
        {
            bool current = CurrentEntry != null;
            tsbOpen.Enabled = current;
            tsbAdd.Enabled = canModify;
            tsbDelete.Enabled = canModify && current;
            // The form only browses, so Save and OK are hidden and Cancel becomes the close
            // button.
            bSave.Visible = bOK.Visible = false;
            bCancel.Text = "Закрыть";
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            return true;
        }

        /// <summary>
        /// The list read again after a change.
        /// </summary>
        public void Reload(List<REG_REESTR> list)
        {
            ((RegReestrList)EditObject).Items.Clear();
            ((RegReestrList)EditObject).Items.AddRange(list);
            // When Object2Control was given EditObject, entries is this same Items list, so the
            // refilled contents reach the grid without being reassigned.
            ApplyFilter();
        }

        private REG_REESTR CurrentEntry
        {
            get { return bsEntries.Current as REG_REESTR; }
        }

        /// <summary>
        /// Entries whose МНН, ТН, producer or barcode holds the text (any case), and whose price
        /// passes the comparison unless it is "без сравнения".
        /// </summary>
        public static List<REG_REESTR> Filter(IEnumerable<REG_REESTR> list, string text, RegReestrPriceNumericCompare compare, decimal price)
        {
            // For example, the text "  aspirin " becomes "aspirin" and matches a TN of "Aspirin
            // Cardio".
            string t = (text ?? string.Empty).Trim();
            return list.Where(r =>
                    (t.Length == 0 || Contains(r.MNN, t) || Contains(r.TN, t) || Contains(r.PRODUCER, t) || Contains(r.BARCODE, t))
                    && (compare == RegReestrPriceNumericCompare.None || RegReestrPriceNumericCompareDescription.Mathes(r.PRICE, compare, price)))
                .ToList();
        }

        private static bool Contains(string value, string text)
        {
            // A null field never matches, so an entry without a producer or barcode can be found
            // only through its other fields.
            return value != null && value.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        private void ApplyFilter()
        {
            RegReestrPriceNumericCompare compare = ((RegReestrPriceNumericCompareDescription)cbPriceCompare.SelectedItem).Type;
            // nPrice is enabled only while a comparison other than None is chosen.
            nPrice.Enabled = compare != RegReestrPriceNumericCompare.None;
            bsEntries.DataSource = Filter(entries, tFilter.Text, compare, nPrice.Value);
            ShowDetails();
        }

        /// <summary>
        /// The current entry's goods and price history, read when it becomes current.
        /// </summary>
        private void ShowDetails()
        {
            REG_REESTR entry = CurrentEntry;
            // An entry whose ID is Guid.Empty gets empty lists without a server call. Any other
            // entry costs two reads for every change of the current row.
            comps = entry == null || entry.ID_REG_REESTR == Guid.Empty ? new List<REG_REESTR_COMP>() : bl.ListComp(entry.ID_REG_REESTR);
            dgvPrices.DataSource = entry == null || entry.ID_REG_REESTR == Guid.Empty ? new List<REG_REESTR_PRICE>() : bl.ListPrice(entry.ID_REG_REESTR);
            ShowComps();
            SetControlsState();
        }

        private void ShowComps()
        {
            RegReestrCompTriState state = ((RegReestrCompTriStateDescription)cbImportant.SelectedItem).Type;
            // All binds the cached list itself. Any other state binds a filtered copy built
            // through Matches on IMPORTANT.
            dgvComps.DataSource = state == RegReestrCompTriState.All
                ? comps
                : comps.Where(c => RegReestrCompTriStateDescription.Matches(c.IMPORTANT, state)).ToList();
        }

        private RegReestrController EntryController()
        {
            return new RegReestrController(listController);
        }

        private void OnOpen(object sender, EventArgs e)
        {
            REG_REESTR entry = CurrentEntry;
            // Without modify rights, the entry opens in view mode.
            if (entry != null)
                EntryController().Edit(BaseObjectController.ToDataRowItem(entry), CanModify ? EEditMode.Edit : EEditMode.View);
        }

        private void OnAdd(object sender, EventArgs e)
        {
            if (CanModify)
                EntryController().Edit(null, EEditMode.New);
        }

        private void OnDelete(object sender, EventArgs e)
        {
            REG_REESTR entry = CurrentEntry;
            if (!CanModify || entry == null)
                return;
            if (MessageBox.Show(this, "Удалить запись реестра?\r\n" + entry.RowText, DocumentType, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            RegReestrController controller = EntryController();
            var item = BaseObjectController.ToDataRowItem(entry);
            controller.Delete(item);
            controller.RefreshItem(item);
        }

        private static DataGridView NewGrid()
        {
            DataGridView grid = new DataGridView();
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AutoGenerateColumns = false;
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            return grid;
        }

        private static void AddColumn(DataGridView grid, string property, string header, int width)
        {
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = property;
            column.HeaderText = header;
            column.Width = width;
            grid.Columns.Add(column);
        }

        /// <summary>
        /// Each combo box gets its first item selected before its change handler is attached, so
        /// building the form never runs ApplyFilter or ShowComps; both cast SelectedItem. At the
        /// end, pBottom is sent to the back and the split container brought to the front. The bars
        /// and the bottom panel therefore dock first, and the split container fills what remains.
        /// </summary>
        private void InitializeComponent()
        {
            pFilter = new FlowLayoutPanel();
            tFilter = new TextBox();
            cbPriceCompare = new ComboBox();
            nPrice = new NumericUpDown();
            cbImportant = new ComboBox();
            tsEntries = new ToolStrip();
            tsbOpen = new ToolStripButton("Открыть", null, OnOpen);
            tsbAdd = new ToolStripButton("Добавить", null, OnAdd);
            tsbDelete = new ToolStripButton("Удалить", null, OnDelete);
            splitContainer = new SplitContainer();
            dgvEntries = NewGrid();
            bsEntries = new BindingSource();
            tcDetails = new TabControl();
            dgvComps = NewGrid();
            dgvPrices = NewGrid();
            SuspendLayout();

            tFilter.Width = 250;
            tFilter.TextChanged += delegate { ApplyFilter(); };
            cbPriceCompare.DropDownStyle = ComboBoxStyle.DropDownList;
            cbPriceCompare.Width = 60;
            foreach (RegReestrPriceNumericCompare compare in Enum.GetValues(typeof(RegReestrPriceNumericCompare)))
                cbPriceCompare.Items.Add(new RegReestrPriceNumericCompareDescription(compare));
            cbPriceCompare.SelectedIndex = 0;
            cbPriceCompare.SelectedIndexChanged += delegate { ApplyFilter(); };
            nPrice.DecimalPlaces = 2;
            nPrice.Maximum = 100000000m;
            nPrice.Width = 100;
            nPrice.ValueChanged += delegate { ApplyFilter(); };
            cbImportant.DropDownStyle = ComboBoxStyle.DropDownList;
            cbImportant.Width = 60;
            foreach (RegReestrCompTriState state in Enum.GetValues(typeof(RegReestrCompTriState)))
                cbImportant.Items.Add(new RegReestrCompTriStateDescription(state));
            cbImportant.SelectedIndex = 0;
            cbImportant.SelectedIndexChanged += delegate { ShowComps(); };

            pFilter.Dock = DockStyle.Top;
            pFilter.AutoSize = true;
            pFilter.Controls.Add(new Label { AutoSize = true, Text = "Поиск:", Margin = new Padding(3, 6, 3, 0) });
            pFilter.Controls.Add(tFilter);
            pFilter.Controls.Add(new Label { AutoSize = true, Text = "Цена:", Margin = new Padding(9, 6, 3, 0) });
            pFilter.Controls.Add(cbPriceCompare);
            pFilter.Controls.Add(nPrice);
            pFilter.Controls.Add(new Label { AutoSize = true, Text = "ЖНВЛП:", Margin = new Padding(9, 6, 3, 0) });
            pFilter.Controls.Add(cbImportant);

            tsEntries.Dock = DockStyle.Top;
            tsEntries.GripStyle = ToolStripGripStyle.Hidden;
            tsEntries.Items.AddRange(new ToolStripItem[] { tsbOpen, tsbAdd, tsbDelete });

            dgvEntries.DataSource = bsEntries;
            dgvEntries.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) OnOpen(s, e); };
            AddColumn(dgvEntries, "MNN", "МНН", 160);
            AddColumn(dgvEntries, "TN", "Торговое наименование", 180);
            AddColumn(dgvEntries, "LEK_FORM", "Лекарственная форма", 180);
            AddColumn(dgvEntries, "PRODUCER", "Производитель", 160);
            AddColumn(dgvEntries, "BARCODE", "Штрих-код", 100);
            AddColumn(dgvEntries, "PRICE", "Цена", 80);
            AddColumn(dgvEntries, "MAX_PRICE_SAL", "Предельная цена", 90);
            AddColumn(dgvEntries, "DATE_START", "Дата регистрации", 90);
            bsEntries.CurrentChanged += delegate { ShowDetails(); };

            AddColumn(dgvComps, "CODE", "Код", 70);
            AddColumn(dgvComps, "GOODS", "Товар", 250);
            AddColumn(dgvComps, "PRODUCER", "Производитель", 160);
            AddColumn(dgvComps, "IMPORTANT", "ЖНВЛП", 60);
            AddColumn(dgvPrices, "PRICE_C", "Цена в валюте", 100);
            AddColumn(dgvPrices, "CURRENCY", "Валюта", 60);
            AddColumn(dgvPrices, "PRICE", "Цена", 90);
            AddColumn(dgvPrices, "ISSUE_NUM", "Номер решения", 120);
            AddColumn(dgvPrices, "DATE_LOAD", "Дата загрузки", 100);
            TabPage tpComps = new TabPage("Товары");
            tpComps.Controls.Add(dgvComps);
            TabPage tpPrices = new TabPage("История цен");
            tpPrices.Controls.Add(dgvPrices);
            tcDetails.Dock = DockStyle.Fill;
            tcDetails.TabPages.Add(tpComps);
            tcDetails.TabPages.Add(tpPrices);

            splitContainer.Dock = DockStyle.Fill;
            splitContainer.Orientation = Orientation.Horizontal;
            splitContainer.Panel1.Controls.Add(dgvEntries);
            splitContainer.Panel2.Controls.Add(tcDetails);

            ClientSize = new Size(900, 600);
            Controls.Add(splitContainer);
            Controls.Add(tsEntries);
            Controls.Add(pFilter);
            pBottom.SendToBack();
            splitContainer.BringToFront();
            Name = "RegReestrListForm";
            ResumeLayout(false);
        }
    }
}
