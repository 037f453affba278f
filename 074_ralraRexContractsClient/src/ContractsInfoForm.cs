/*
 * A read-only view of one contract's full information. Setting INFO writes the contract's terms,
 * period, delay, sums and comment as text lines into the top box. It also binds the contract's
 * documents and goods to the two grids on the tabs. Setting INFO to null clears both grids and
 * shows a notice instead, and nothing is ever written back to the object.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Contracts.BusinessObjects;

namespace ralraRex.Contracts.Client
{
    /// <summary>
    /// Сведения о договоре: условия, суммы, документы и товары (только просмотр).
    /// </summary>
    public class ContractsInfoForm : Form
    {
        private readonly TextBox tbInfo;
        private readonly DataGridView dgvDocs;
        private readonly DataGridView dgvGoods;
        /// <summary>
        /// Backing field of INFO; it holds whatever was last assigned, including null.
        /// </summary>
        private CONTRACTS_COMPLETE_INFO info;

        public ContractsInfoForm()
        {
            tbInfo = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Top, Height = 200 };
            dgvDocs = NewGrid();
            dgvGoods = NewGrid();

            var tabs = new TabControl { Dock = DockStyle.Fill };
            tabs.TabPages.Add(new TabPage("Документы") { Controls = { dgvDocs } });
            tabs.TabPages.Add(new TabPage("Товары") { Controls = { dgvGoods } });

            Text = "Информация о контракте";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(700, 500);
            Controls.Add(tabs);
            // Added after the tab control so it is docked first: the text box takes its 200-pixel
            // strip at the top and the tabs fill the rest.
            Controls.Add(tbInfo);
        }

        /// <summary>
        /// Показываемые сведения; null - договор не выбран
        /// </summary>
        public CONTRACTS_COMPLETE_INFO INFO
        {
            get { return info; }
            set
            {
                info = value;
                if (info == null)
                {
                    tbInfo.Text = "Контракт не выбран";
                    dgvDocs.DataSource = null;
                    dgvGoods.DataSource = null;
                    // Returning here keeps the lines below from reading fields of a null object.
                    return;
                }

                // {0:d} prints the short date form and {0:N2} prints two decimals with group
                // separators from the current culture, so a sum of 1234567.5 shows with two
                // decimals as 1 234 567,50 or 1,234,567.50.
                tbInfo.Lines = new[]
                {
                    "Контракт: " + info.CONTRACTS_NAME,
                    "Контрагент: " + info.CONTRACTOR_NAME,
                    "Тип: " + info.CONTRACTS_TYPE,
                    String.Format("Период: {0:d} - {1:d}", info.START_DATE, info.END_DATE),
                    String.Format("Отсрочка: {0} ({1})", info.DAYS_OF_DELAY, info.TYPE_OF_DELAY),
                    "Целевая программа: " + info.TASK_PROGRAM_NAME,
                    "Шкала наценок: " + info.FEE_NAME,
                    "Юр. лицо: " + info.ENTITY_NAME,
                    String.Format("Сумма контракта: {0:N2}", info.REQ_SUM),
                    String.Format("Приход: {0:N2}  Расход: {1:N2}", info.CUR_SUP_SUM, info.CUR_SEL_SUM),
                    String.Format("Оплачено: {0:N2}  Получено оплат: {1:N2}", info.CUR_CASH_OUT_SUM, info.CUR_CASH_IN_SUM),
                    "Контроль суммы: " + info.CHECK_SUM,
                    "Комментарий: " + info.COMMENT,
                };
                // The grids build their columns from the bound items, because NewGrid leaves
                // AutoGenerateColumns at its default of true.
                dgvDocs.DataSource = info.DOCS;
                dgvGoods.DataSource = info.GOODS;
            }
        }

        /// <summary>
        /// Shared grid settings: read-only, no rows added or deleted by the user, and column widths
        /// fitted to all cell contents.
        /// </summary>
        private static DataGridView NewGrid()
        {
            return new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells,
            };
        }
    }
}
