/*
 * Shows pharmacy-network stock in a grid and leaves the actual search to whoever subscribes to
 * SearchRequested. Enter in the search box, the refresh button and opening the form with preset
 * search text all raise that event. Results come back through BindSource and errors through
 * ShowError. Escape closes the form with Cancel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ralraRex.ARMCommon;
using ralraRex.ARMCasherNew.Controls;
using ralraRex.ARMCasherNew.Properties;
using ralraRex.ChainStock;

namespace ralraRex.ARMCasherNew.Forms
{
    /// <summary>
    /// Форма просмотра остатков в аптечной сети.
    /// </summary>
    public partial class FrmChainStock : BaseFocusedForm, IChainStockView, IBaseView
    {
        public FrmChainStock()
        {
            InitializeComponent();

            _searchControl = tbSearch;
            this.btnRefresh.Click += Refresh_Click;
            this.tbSearch.KeyDown += Search_KeyDown;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // A search runs on load only when SearchText was set before showing, so an empty form
            // opens without querying.
            if (!string.IsNullOrEmpty(SearchText))
            {
                Refresh_Click(this, EventArgs.Empty);
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                // On a modal form, setting DialogResult closes it; returning true marks Escape as
                // handled.
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Обработчик нажатия кнопки в строке поиска "Ввод".
        /// </summary>
        void Search_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Selecting the query lets the next typed or scanned text replace it instead of
                // appending.
                tbSearch.SelectAll();
                Refresh_Click(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Событие запроса поиска.
        /// </summary>
        public event EventHandler SearchRequested;

        /// <summary>
        /// Текст для поиска.
        /// </summary>
        public string SearchText
        {
            get { return this.tbSearch.Text; }
            set { this.tbSearch.Text = value; }
        }

        /// <summary>
        /// Загрузка данных в грид.
        /// </summary>
        public void BindSource(List<ChainStockItem> list)
        {
            this.gridChainStock.DataSource = list;
            
            // The sort runs only when the grid actually has a GOODS_NAME column after binding.
            if (this.gridChainStock.DataGridView.Columns.Contains("GOODS_NAME"))
            {
                this.gridChainStock.Sort(
                    "GOODS_NAME", System.ComponentModel.ListSortDirection.Ascending);
            }
        }

        void Refresh_Click(object sender, EventArgs e)
        {
            // With no subscriber, refreshing does nothing.
            if (this.SearchRequested != null)
                this.SearchRequested(this, EventArgs.Empty);
        }

        public void ShowError(string error)
        {
            MessageBox.Show(error, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
