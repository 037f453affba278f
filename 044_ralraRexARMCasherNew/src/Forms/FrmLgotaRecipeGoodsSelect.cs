/*
 * Lets the cashier pick one preferential-prescription drug from a list that the form's owner
 * supplies, since the form runs no query of its own. ShowForm, and Enter in the filter box, raise
 * RefreshData; the handler reads FileterName and hands the results back through SetGoodsData,
 * which rebinds the grid through the shared BindingSource. Enter or a double click on a row stores
 * that row in Goods and closes with OK, and Esc closes with Cancel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using ralraRex.MetaData.Server;

namespace ralraRex.ARMCasherNew.Forms
{
    /// <summary>
    /// Выбор препарата льготного рецепта. Условия поиска (свойства с XmlProperty) владелец формы
    /// получает в RefreshData и отдаёт найденное в SetGoodsData; Enter в строке поиска ищет заново,
    /// Enter или двойной щелчок в списке выбирает препарат.
    /// </summary>
    public class FrmLgotaRecipeGoodsSelect : Form
    {
        /// <summary>
        /// The grid is bound to this BindingSource once, in the constructor. SetGoodsData swaps
        /// only its DataSource, so the grid keeps its binding and columns across searches.
        /// </summary>
        private readonly BindingSource _goods = new BindingSource();
        private TextBox txtFilter;
        private DataGridView grdGoods;

        public event EventHandler RefreshData;

        public FrmLgotaRecipeGoodsSelect()
        {
            InitializeComponent();
            // Columns are defined by hand in AddColumn. Without this line the grid would also add
            // a column for every other public property of the items.
            grdGoods.AutoGenerateColumns = false;
            grdGoods.DataSource = _goods;
        }

        /// <summary>Наименование препарата (часть наименования) для поиска.</summary>
        [XmlProperty]
        public string FileterName
        {
            get { return txtFilter.Text; }
            set { txtFilter.Text = value; }
        }

        /// <summary>Выбранный препарат (после DialogResult.OK).</summary>
        public LgotaRecipeGoods Goods { get; private set; }

        public void SetGoodsData(List<LgotaRecipeGoods> goods)
        {
            // A null list is replaced by an empty one, so the grid is cleared instead of keeping
            // the previous results.
            _goods.DataSource = goods ?? new List<LgotaRecipeGoods>();
            _goods.ResetBindings(false);
        }

        /// <summary>Список по заданному наименованию, затем выбор.</summary>
        public DialogResult ShowForm()
        {
            // The search runs before ShowDialog, so the list already matches the current filter
            // when the dialog appears. With no RefreshData subscriber, the grid keeps whatever it
            // held before.
            Search();
            return ShowDialog();
        }

        private void InitializeComponent()
        {
            Text = "Выбор препарата льготного рецепта";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(760, 420);

            txtFilter = new TextBox { Dock = DockStyle.Top };
            txtFilter.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    e.Handled = e.SuppressKeyPress = true;
                    Search();
                }
                else if (e.KeyCode == Keys.Down)
                {
                    e.Handled = true;
                    grdGoods.Focus();
                }
            };

            grdGoods = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                RowHeadersVisible = false,
                MultiSelect = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect
            };
            AddColumn("NAME", "Наименование", 0);
            AddColumn("SUBSTANCE", "МНН", 150);
            AddColumn("TRADE_NAME", "Торговое наименование", 150);
            AddColumn("CURE_FORM", "Форма выпуска", 100);
            AddColumn("DOSAGE", "Дозировка", 80);
            grdGoods.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) ChooseGoods(); };
            grdGoods.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    e.Handled = true;
                    ChooseGoods();
                }
            };

            Controls.Add(grdGoods);
            Controls.Add(txtFilter);
        }

        private void AddColumn(string property, string header, int width)
        {
            var column = new DataGridViewTextBoxColumn { DataPropertyName = property, HeaderText = header };
            // A width of 0 makes the column take the remaining space; here only NAME is set up
            // that way.
            if (width > 0)
                column.Width = width;
            else
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            grdGoods.Columns.Add(column);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void Search()
        {
            RefreshData?.Invoke(this, EventArgs.Empty);
        }

        private void ChooseGoods()
        {
            // Current is null when the list is empty, so Enter or a double click then does nothing
            // and the dialog stays open.
            var goods = _goods.Current as LgotaRecipeGoods;
            if (goods == null)
                return;
            Goods = goods;
            DialogResult = DialogResult.OK;
        }
    }
}
