/*
 * Searches the chain's stock of a product and shows the lots found in a grid. The query goes
 * through ChainStockBl.FindLotsChainStock on the server connection string. The search text comes
 * from Filter, which the caller may set before showing the form; in that case OnShown runs the
 * search at once. Later searches run from the Find button or from Enter in the search box.
 * Failures are logged and reported in a message box, and the grid keeps its earlier results. Esc
 * closes the form with Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ARMCommon.Log;
using ralraRex.ChainStock;
using ralraRex.CommonEx;

namespace ralraRex.ARMCasherNew.Forms
{
    /// <summary>
    /// Остатки товара в аптеках сети по данным БД аптеки (USP_FIND_LOTS_CHAIN_STOCK) — когда
    /// сервис «Остатки по сети» не настроен или стоит на этой машине (NetRestManager). Поиск — по
    /// строке Filter при открытии и по Enter/«Найти».
    /// </summary>
    public class FrmDrugstoreGoodsRemains : Form
    {
        private readonly TextBox _search;
        private readonly DataGridView _grid;

        public FrmDrugstoreGoodsRemains()
        {
            Text = "Остатки в аптеках сети";
            StartPosition = FormStartPosition.CenterScreen;
            KeyPreview = true;
            ClientSize = new Size(800, 480);
            _search = new TextBox { Location = new Point(8, 10), Size = new Size(680, 22), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            Button find = new Button { Text = "Найти", Location = new Point(696, 8), Size = new Size(96, 26), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            // AutoGenerateColumns is off, so only the seven columns added below appear. Each is
            // bound by DataPropertyName to a property of the returned rows and is named after it.
            _grid = new DataGridView
            {
                Location = new Point(8, 42), Size = new Size(784, 430), ReadOnly = true, AllowUserToAddRows = false,
                AutoGenerateColumns = false, Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            AddColumn("CONTRACTOR_NAME", "Аптека");
            AddColumn("CONTRACTOR_ADDRESS", "Адрес");
            AddColumn("CONTRACTOR_PHONE", "Телефон");
            AddColumn("GOODS_NAME", "Товар");
            AddColumn("PRODUCER_NAME", "Производитель");
            AddColumn("QUANTITY", "Остаток");
            AddColumn("PRICE", "Цена");
            Controls.AddRange(new Control[] { _search, find, _grid });
            find.Click += (sender, e) => Find();
            // Enter is caught on the search box itself, so it starts a search only while that box
            // has focus.
            _search.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                    Find();
            };
        }

        /// <summary>Строка поиска товара.</summary>
        public string Filter
        {
            get { return _search.Text; }
            set { _search.Text = value; }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The first search waits until the form is shown, so the window appears before the
            // query runs. An empty preset filter skips it.
            if (!string.IsNullOrWhiteSpace(Filter))
                Find();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Intercepted in ProcessCmdKey, so Esc works whichever control has focus.
            if (keyData == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void Find()
        {
            // Blank or whitespace-only text never reaches the server, and the grid is left
            // unchanged.
            if (string.IsNullOrWhiteSpace(Filter))
                return;
            try
            {
                // A new business object is created for each search with the current
                // ServerConnectionString, and the trimmed text is sent.
                _grid.DataSource = new ChainStockBl(MultiServerBL.ServerConnectionString)
                    .FindLotsChainStock(new SearchStockArgs { SearchText = Filter.Trim() });
            }
            catch (Exception ex)
            {
                // The full exception goes to the log, while the cashier sees only its message.
                ARMLogger.Error(ex.ToString());
                MessageBox.Show(this, "Не удалось получить остатки по сети: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void AddColumn(string property, string header)
        {
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = property, HeaderText = header, Name = property });
        }
    }
}
