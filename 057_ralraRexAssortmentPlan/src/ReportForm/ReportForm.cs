/*
 * Shows the plan rows handed over through AssortmentMinCount in a read-only grid, sorted by goods
 * name, with their count below it. InitializeComponent builds the grid with four fixed columns;
 * OnLoad then takes the rows from GetRows, binds them and writes the total.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.AssortmentPlan.BusinessObjects;
using ralraRex.AssortmentPlan.Client;

namespace ralraRex.AssortmentPlan.ReportForm
{
    /// <summary>
    /// Отчет по минимальному количеству: строки плана, для которых минимум задан (их последним
    /// передало окно расчета минимального количества через AssortmentMinCount).
    /// </summary>
    public class ReportForm : Form
    {
        private DataGridView dgvItems;
        private Label lTotal;

        public ReportForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Строки отчета: заполненные строки плана, упорядоченные по наименованию товара.
        /// </summary>
        public static List<BASE_ASSORTMENT_PLAN> GetRows()
        {
            // A null from GetItem gives an empty report, and copying into a new list keeps the
            // sort from reordering the source list.
            List<BASE_ASSORTMENT_PLAN> rows = new List<BASE_ASSORTMENT_PLAN>(AssortmentMinCount.GetItem() ?? new List<BASE_ASSORTMENT_PLAN>());
            // Case is ignored under the current culture; a null name sorts first.
            rows.Sort((a, b) => string.Compare(a.GOODS_NAME, b.GOODS_NAME, StringComparison.CurrentCultureIgnoreCase));
            return rows;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            List<BASE_ASSORTMENT_PLAN> rows = GetRows();
            // With AutoGenerateColumns off, only the four columns from InitializeComponent appear.
            dgvItems.DataSource = rows;
            lTotal.Text = string.Format("Всего позиций с минимальным количеством: {0}", rows.Count);
        }

        /// <summary>
        /// Each column binds to the row property named by property.
        /// </summary>
        private void AddColumn(string property, string header, int width)
        {
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = property;
            column.HeaderText = header;
            column.Width = width;
            dgvItems.Columns.Add(column);
        }

        private void InitializeComponent()
        {
            dgvItems = new DataGridView();
            lTotal = new Label();
            SuspendLayout();

            dgvItems.AllowUserToAddRows = false;
            dgvItems.AllowUserToDeleteRows = false;
            dgvItems.AutoGenerateColumns = false;
            dgvItems.Dock = DockStyle.Fill;
            dgvItems.ReadOnly = true;
            dgvItems.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            AddColumn("GOODS_NAME", "Товар", 300);
            AddColumn("PRODUCER_NAME", "Производитель", 180);
            AddColumn("QUANTITY_MIN", "Мин. количество", 110);
            AddColumn("SUPPLIER_NAME", "Поставщик", 180);

            lTotal.Dock = DockStyle.Bottom;
            lTotal.Height = 22;
            lTotal.TextAlign = ContentAlignment.MiddleLeft;

            ClientSize = new Size(800, 500);
            Controls.Add(dgvItems);
            Controls.Add(lTotal);
            Name = "ReportForm";
            Text = "Ассортиментный план: минимальное количество";
            ResumeLayout(false);
        }
    }
}
