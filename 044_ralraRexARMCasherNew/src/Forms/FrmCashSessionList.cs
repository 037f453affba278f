/*
 * Lists the cash sessions of the current cash register in a read-only grid and lets the cashier
 * pick one. InitForm loads every session through CASH_SESSION_BL. It keeps those of
 * AppConfigManager.IdCashRegister that fall within the date bounds, sorts them newest first and
 * binds the list to _source, which feeds the grid. Enter or a double click stores the grid's
 * current row in CashSession and ends the dialog with OK, while Esc ends it with Cancel. InitForm
 * must be called before the form is shown, otherwise the grid stays empty.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCommon.Config;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Core;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Смены этой кассы за период (служебный выбор текущей смены): Enter — выбрать смену
    /// (CashSession), Esc — отмена. Границы DateTime.MinValue — без ограничения.
    /// </summary>
    public class FrmCashSessionList : Form
    {
        private readonly DataGridView _grid;
        /// <summary>
        /// _source sits between the loaded list and the grid; its Current follows the selected row,
        /// which is how Select finds the chosen session.
        /// </summary>
        private readonly BindingSource _source = new BindingSource();

        /// <summary>Выбранная смена (после DialogResult.OK).</summary>
        public CASH_SESSION CashSession { get; private set; }

        public FrmCashSessionList()
        {
            Text = "Кассовые смены";
            StartPosition = FormStartPosition.CenterParent;
            KeyPreview = true;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new Size(700, 420);

            // AutoGenerateColumns is off, so only the five columns added below appear, each bound
            // by DataPropertyName to a CASH_SESSION property.
            _grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                RowHeadersVisible = false,
                AutoGenerateColumns = false,
                DataSource = _source
            };
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "ID_CASH_SESSION", HeaderText = "№", Width = 70 });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "DATE_OPEN", HeaderText = "Открыта", Width = 150 });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "QUANTITY_SALES", HeaderText = "Продаж", Width = 80 });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "SUM_SALES", HeaderText = "Сумма продаж", Width = 120 });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "SUM_SALES_RETURNS", HeaderText = "Сумма возвратов", Width = 120 });
            _grid.DoubleClick += (s, e) => Select();

            Controls.Add(_grid);
            Controls.Add(new Label { Dock = DockStyle.Bottom, Height = 22, Text = "Enter — выбрать смену, Esc — отмена" });
        }

        /// <summary>
        /// Смены кассы с датой открытия в [dateFrom, dateTo] (MinValue — без границы), новые
        /// сверху.
        /// </summary>
        public void InitForm(DateTime dateFrom, DateTime dateTo)
        {
            var bl = (CASH_SESSION_BL)BLProviderEx.Instance.GetBL(typeof(CASH_SESSION_BL));
            // All sessions are fetched and then filtered in memory. dateFrom is compared together
            // with its time of day. dateTo keeps only its date, and the bound is the next
            // midnight, exclusive: a dateTo of some day at 15:30 still admits a session opened on
            // that day at 23:50.
            _source.DataSource = bl.List(string.Empty)
                .Where(cs => cs.ID_CASH_REGISTER == AppConfigManager.IdCashRegister)
                .Where(cs => dateFrom == DateTime.MinValue || cs.DATE_OPEN >= dateFrom)
                .Where(cs => dateTo == DateTime.MinValue || cs.DATE_OPEN < dateTo.Date.AddDays(1))
                .OrderByDescending(cs => cs.DATE_OPEN)
                .ToList();
        }

        /// <summary>
        /// Hides Control.Select with new. With no current row, for example an empty list, it does
        /// nothing and the dialog stays open.
        /// </summary>
        private new void Select()
        {
            var session = _source.Current as CASH_SESSION;
            if (session == null)
                return;
            CashSession = session;
            DialogResult = DialogResult.OK;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // keyData must match exactly, so Shift+Enter or Ctrl+Esc fall through to the base
            // handling. Handling keys here catches them before the grid, which would otherwise use
            // Enter to move to the next row.
            switch (keyData)
            {
                case Keys.Return:
                    Select();
                    return true;
                case Keys.Escape:
                    // Setting DialogResult closes a form shown with ShowDialog; CashSession keeps
                    // its previous value, which is null on a fresh form.
                    DialogResult = DialogResult.Cancel;
                    return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
