/*
 * Lets the user assign a supplier to each row of a base assortment plan. The plan's rows are bound
 * through bsPlan to a read-only grid. Whenever the current row changes, ShowCurrentSupplier loads
 * that row's supplier into the picker, and a pick made by the user is written straight back into
 * the current row. The bind button passes the selected rows, or the whole plan, to the
 * controller's BindLastSuppliers and then redraws the grid. For this reason Control2Object has
 * nothing left to copy.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.AssortmentPlan.BusinessObjects;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Client;

namespace ralraRex.AssortmentPlan.Client
{
    /// <summary>
    /// Привязка поставщиков к строкам базового ассортиментного плана: поставщик текущей строки
    /// выбирается из справочника контрагентов, кнопка подбирает строкам без поставщика последнего.
    /// </summary>
    public class BasePlanBindSuppliersForm : BaseForm, IBaseFormMethods
    {
        private DataGridView dgvPlan;
        private Panel pTop;
        private Label lSupplier;
        private MetaPluginDictionarySelectControl mpSupplier;
        private Button bBindLast;
        private BindingSource bsPlan;
        /// <summary>
        /// True only while ShowCurrentSupplier sets the picker, so the ValueChanged it raises is
        /// not written back into the row.
        /// </summary>
        private bool _showingRow;

        public BasePlanBindSuppliersForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Cast of the edited object; null while no object is set.
        /// </summary>
        private BaseAssortmentPlanBindSuppliers Plan
        {
            get { return (BaseAssortmentPlanBindSuppliers)EditObject; }
        }

        /// <summary>
        /// Null when the plan has no rows or no data source is set yet.
        /// </summary>
        private BASE_ASSORTMENT_PLAN CurrentRow
        {
            get { return bsPlan.Current as BASE_ASSORTMENT_PLAN; }
        }

        public string DocumentType
        {
            get { return "Базовый ассортиментный план: привязка поставщиков"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            // ShowCurrentSupplier is also called directly, so the picker and the buttons follow
            // the newly bound plan.
            bsPlan.DataSource = ((BaseAssortmentPlanBindSuppliers)editObject).AssortmentPlan;
            ShowCurrentSupplier();
        }

        public void Control2Object(IBusinessObject editObject)
        {
            // Поставщик пишется в строку сразу при выборе (mpSupplier_ValueChanged).
        }

        public void SetControlsState(bool canModify)
        {
            // The picker needs a current row because its value goes into that row; the bind button
            // needs at least one row to work on.
            mpSupplier.Enabled = canModify && CurrentRow != null;
            bBindLast.Enabled = canModify && Plan != null && Plan.AssortmentPlan.Count > 0;
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            return true;
        }

        /// <summary>
        /// Строки, которым подбирается поставщик: выделенные, а если выделена одна строка или
        /// ни одной - весь план.
        /// </summary>
        private List<BASE_ASSORTMENT_PLAN> RowsToBind()
        {
            // Example: with 3 of 10 rows selected, those 3 are used; with 1 or none selected, all
            // 10.
            List<BASE_ASSORTMENT_PLAN> rows = new List<BASE_ASSORTMENT_PLAN>();
            if (dgvPlan.SelectedRows.Count > 1)
            {
                foreach (DataGridViewRow row in dgvPlan.SelectedRows)
                    rows.Add((BASE_ASSORTMENT_PLAN)row.DataBoundItem);
            }
            else
            {
                // Copied into a new list rather than handing the plan's own list to the
                // controller.
                rows.AddRange(Plan.AssortmentPlan);
            }
            return rows;
        }

        private void bBindLast_Click(object sender, EventArgs e)
        {
            ((BaseAssortmentPlanBindSuppliersController)_controller).BindLastSuppliers(RowsToBind());
            // The controller changed the rows outside the binding source, so every row is redrawn
            // and the picker is reloaded for the current row.
            bsPlan.ResetBindings(false);
            ShowCurrentSupplier();
        }

        private void ShowCurrentSupplier()
        {
            BASE_ASSORTMENT_PLAN row = CurrentRow;
            _showingRow = true;
            try
            {
                // Supplier id 0 means no supplier and leaves the picker empty. Otherwise the item
                // is built from the id and the stored name.
                mpSupplier.Value = row == null || row.ID_SUPPLIER == 0
                    ? null
                    : new DataRowItem(row.ID_SUPPLIER, Guid.Empty, string.Empty, row.SUPPLIER_NAME);
            }
            finally
            {
                _showingRow = false;
            }
            // Re-applies the enabled state, because the picker depends on there being a current
            // row.
            SetControlsState();
        }

        private void mpSupplier_ValueChanged(object sender, EventArgs e)
        {
            BASE_ASSORTMENT_PLAN row = CurrentRow;
            // Ignores changes made by ShowCurrentSupplier itself and changes made while no row is
            // current.
            if (_showingRow || row == null)
                return;
            row.ID_SUPPLIER = mpSupplier.Id;
            // Id 0 means the picker was cleared, so the name is cleared too. Otherwise the
            // picker's text is kept so the grid column shows the new supplier.
            row.SUPPLIER_NAME = mpSupplier.Id == 0 ? null : mpSupplier.Value.Text;
            // Redraws only the edited row.
            bsPlan.ResetCurrentItem();
        }

        /// <summary>
        /// Binds a column to a row property by name; with AutoGenerateColumns off, the grid shows
        /// only the columns added this way.
        /// </summary>
        private void AddColumn(string property, string header, int width)
        {
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = property;
            column.HeaderText = header;
            column.Width = width;
            dgvPlan.Columns.Add(column);
        }

        /// <summary>
        /// The grid is read-only, so suppliers change only through the picker and the bind button.
        /// bsPlan.CurrentChanged drives ShowCurrentSupplier on every row change.
        /// </summary>
        private void InitializeComponent()
        {
            dgvPlan = new DataGridView();
            pTop = new Panel();
            lSupplier = new Label();
            mpSupplier = new MetaPluginDictionarySelectControl();
            bBindLast = new Button();
            bsPlan = new BindingSource();
            SuspendLayout();

            lSupplier.AutoSize = true;
            lSupplier.Location = new Point(3, 9);
            lSupplier.Text = "Поставщик:";

            mpSupplier.Location = new Point(80, 6);
            mpSupplier.Size = new Size(280, 20);
            mpSupplier.PluginMnemocode = "CONTRACTOR";
            mpSupplier.ClearTextOnValidatingIfValueIsEmpty = true;
            mpSupplier.ValueChanged += mpSupplier_ValueChanged;

            bBindLast.Location = new Point(370, 4);
            bBindLast.Size = new Size(240, 23);
            bBindLast.Text = "Подобрать последних поставщиков";
            bBindLast.Click += bBindLast_Click;

            pTop.Dock = DockStyle.Top;
            pTop.Height = 32;
            pTop.Controls.Add(lSupplier);
            pTop.Controls.Add(mpSupplier);
            pTop.Controls.Add(bBindLast);

            bsPlan.CurrentChanged += delegate { ShowCurrentSupplier(); };

            dgvPlan.AllowUserToAddRows = false;
            dgvPlan.AllowUserToDeleteRows = false;
            dgvPlan.AutoGenerateColumns = false;
            dgvPlan.Dock = DockStyle.Fill;
            dgvPlan.ReadOnly = true;
            dgvPlan.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvPlan.DataSource = bsPlan;
            AddColumn("GOODS_NAME", "Товар", 280);
            AddColumn("PRODUCER_NAME", "Производитель", 160);
            AddColumn("SUPPLIER_NAME", "Поставщик", 180);

            ClientSize = new Size(640, 480);
            Controls.Add(dgvPlan);
            Controls.Add(pTop);
            dgvPlan.BringToFront();
            Name = "BasePlanBindSuppliersForm";
            ResumeLayout(false);
        }
    }
}
