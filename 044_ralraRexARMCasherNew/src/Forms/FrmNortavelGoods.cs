/*
 * Lets the user search goods by a text filter and pick one priced row from a grid. A search runs
 * on Load, on the button, or on Enter in the search box. It loads goods for the filter through
 * Controller, fills in their prices from a price dictionary read through a memory cache manager,
 * and binds the list to the grid through one BindingSource. Double-click or Enter on the grid sets
 * DialogResult to OK only when the current row has a price, and the caller then reads Current.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic.Caches.Nortavel;
using ralraRex.ARMCacheManager;
using ralraRex.ARMCacheManager.Interfaces;
using ralraRex.ARMCasherNew.Nortavel;
using ralraRex.NortaVel.Api;

namespace ralraRex.ARMCasherNew.Forms
{
    public class FrmNortavelGoods : Form
    {
        private BindingSource bs;
        private IContainer components;
        private TextBox txtSearch;
        private Panel panel2;
        private Panel panel3;
        private DataGridView grdGoods;
        private Button btnSearch;
        private DataGridViewTextBoxColumn GoodName;
        private DataGridViewTextBoxColumn Made;
        private DataGridViewTextBoxColumn Country;
        private DataGridViewTextBoxColumn Price;

        public ZdrFormController Controller { get; set; }

        public string Prefilter
        {
            get { return txtSearch.Text; }
            set { txtSearch.Text = value; }
        }

        /// <summary>
        /// Wraps the process-wide MemoryCache.Default, so the price dictionary read in every search
        /// comes through a cache shared with other users of that default cache.
        /// </summary>
        private ICacheManager cacheManager = new MemoryCacheManager(System.Runtime.Caching.MemoryCache.Default);
		public GoodsItem Current
		{
			get
			{
				// Reads the BindingSource back from the grid; Current is null when the list is
				// empty or nothing is bound.
				return (grdGoods.DataSource as BindingSource).Current as GoodsItem;
			}
		}

		public FrmNortavelGoods()
		{
			InitializeComponent();
			bs = new BindingSource();
			// Turning off auto-generation means only the four designer columns appear, each bound
			// by its DataPropertyName.
			grdGoods.AutoGenerateColumns = false;
			grdGoods.DataSource = bs;
		}

		private void NortavelGoods_Load(object sender, EventArgs e)
		{
				btnSearch_Click(null,null);
		}
		private void btnSearch_Click(object sender, EventArgs e)
		{
			// Filters shorter than three characters do nothing and leave the previous list in the
			// grid. On Load this means nothing is loaded unless the caller set Prefilter first.
			if (this.Prefilter.Length < 3) return;

		    var goods = Controller.LoadGoodsList(Prefilter);
            
			var dctPrices = new NortavelGetPricesCache(cacheManager).GetCache();

			ResetPrices(goods, dctPrices);
			
			bs.DataSource = goods;
		}
		private void grdGoods_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			ReturnGood();
		}
		private void ReturnGood()
		{
			// Rows without a price cannot be chosen, so the Enter key or double-click is then
			// ignored and the dialog stays open.
			if (this.Current != null && this.Current.Price.HasValue)
			{
				this.DialogResult = DialogResult.OK;
			}
		}
		private void grdGoods_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				// Marking the key handled keeps the grid from treating Enter as its own navigation
				// key; KeyDown below handles the same key by KeyData.
				e.Handled = true;
				ReturnGood();
			}
		}

		private void FrmNortavelGoods_Shown(object sender, EventArgs e)
		{
			// Focusing the search box once the form is visible lets the user start typing a filter
			// at once.
			this.txtSearch.Focus();
		}

		private void txtSearch_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				btnSearch_Click(null, null);
			}
		}

		private void grdGoods_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Enter)
			{
				e.Handled = true;
				ReturnGood();
			}
		}

		/// <summary>
		/// Проставляет товарам цены (со скидкой, если она есть) и суммы из справочника цен
		/// </summary>
		private void ResetPrices(List<GoodsItem> list, ConcurrentDictionary<string, ResponseGetPrices.Item> dictPrices)
        {
            // Does nothing when the price dictionary is null or empty, so every Price stays as
            // Controller loaded it.
            if ((dictPrices != null && dictPrices.Count > 0) && list != null)
            {
                list.ForEach(g =>
                {
                    // Goods missing from the dictionary keep their existing Price, possibly null,
                    // and ReturnGood then refuses them.
                    if (dictPrices.ContainsKey(g.XmlId))
                    {
                        var resultItem = dictPrices[g.XmlId];
                        if (resultItem != null)
                        {
                            // A nonzero discount price wins; otherwise the list price is used, or
                            // 0 when that is null. For example, discount 90, price 100 and
                            // quantity 2 give Price 90 and Sum 180.
                            g.Price =  (resultItem.SPDiscountPrice != null && resultItem.SPDiscountPrice.Value != 0) ? (double)resultItem.SPDiscountPrice.Value : (double)(resultItem.Price ?? 0);
                            g.Sum = (decimal)(g.Price.Value * g.Quantity);
                        }
                    }
                });
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var headerStyle = new DataGridViewCellStyle();
            var cellStyle = new DataGridViewCellStyle();
            var priceStyle = new DataGridViewCellStyle();
            txtSearch = new TextBox();
            panel2 = new Panel();
            panel3 = new Panel();
            grdGoods = new DataGridView();
            GoodName = new DataGridViewTextBoxColumn();
            Made = new DataGridViewTextBoxColumn();
            Country = new DataGridViewTextBoxColumn();
            Price = new DataGridViewTextBoxColumn();
            btnSearch = new Button();
            panel2.SuspendLayout();
            panel3.SuspendLayout();
            ((ISupportInitialize)grdGoods).BeginInit();
            SuspendLayout();
            // 
            // txtSearch
            // 
            txtSearch.BorderStyle = BorderStyle.None;
            txtSearch.Font = new Font("Microsoft Sans Serif", 21F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            txtSearch.Location = new Point(4, 6);
            txtSearch.Name = "txtSearch";
            txtSearch.Size = new Size(771, 32);
            txtSearch.TabIndex = 7;
            txtSearch.KeyPress += new KeyPressEventHandler(txtSearch_KeyPress);
            // 
            // panel2
            // 
            panel2.BackColor = Color.FromArgb(249, 231, 73);
            panel2.Controls.Add(txtSearch);
            panel2.Location = new Point(12, 17);
            panel2.Name = "panel2";
            panel2.Size = new Size(778, 43);
            panel2.TabIndex = 8;
            // 
            // panel3
            // 
            panel3.BackColor = Color.FromArgb(249, 231, 73);
            panel3.Controls.Add(grdGoods);
            panel3.Location = new Point(14, 84);
            panel3.Name = "panel3";
            panel3.Size = new Size(909, 271);
            panel3.TabIndex = 9;
            // 
            // grdGoods
            // 
            grdGoods.AllowUserToAddRows = false;
            grdGoods.AllowUserToDeleteRows = false;
            grdGoods.AllowUserToOrderColumns = true;
            grdGoods.AllowUserToResizeRows = false;
            grdGoods.BackgroundColor = Color.White;
            grdGoods.BorderStyle = BorderStyle.None;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font("Microsoft Sans Serif", 10F);
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.SelectionBackColor = SystemColors.Highlight;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            grdGoods.ColumnHeadersDefaultCellStyle = headerStyle;
            grdGoods.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            grdGoods.Columns.AddRange(new DataGridViewColumn[] { GoodName, Made, Country, Price });
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = SystemColors.Window;
            cellStyle.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            cellStyle.ForeColor = SystemColors.ControlText;
            cellStyle.SelectionBackColor = SystemColors.Highlight;
            cellStyle.SelectionForeColor = SystemColors.HighlightText;
            cellStyle.WrapMode = DataGridViewTriState.False;
            grdGoods.DefaultCellStyle = cellStyle;
            grdGoods.Location = new Point(3, 3);
            grdGoods.Name = "grdGoods";
            grdGoods.ReadOnly = true;
            grdGoods.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grdGoods.Size = new Size(903, 264);
            grdGoods.TabIndex = 0;
            grdGoods.CellDoubleClick += new DataGridViewCellEventHandler(grdGoods_CellDoubleClick);
            grdGoods.KeyDown += new KeyEventHandler(grdGoods_KeyDown);
            grdGoods.KeyPress += new KeyPressEventHandler(grdGoods_KeyPress);
            // 
            // GoodName
            // 
            GoodName.DataPropertyName = "GoodName";
            GoodName.HeaderText = "Имя";
            GoodName.Name = "GoodName";
            GoodName.ReadOnly = true;
            GoodName.Width = 216;
            // 
            // Made
            // 
            Made.DataPropertyName = "Made";
            Made.HeaderText = "Производитель";
            Made.Name = "Made";
            Made.ReadOnly = true;
            Made.Width = 215;
            // 
            // Country
            // 
            Country.DataPropertyName = "Country";
            Country.HeaderText = "Страна";
            Country.Name = "Country";
            Country.ReadOnly = true;
            Country.Width = 216;
            // 
            // Price
            // 
            Price.DataPropertyName = "Price";
            priceStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            priceStyle.Format = "N2";
            priceStyle.NullValue = null;
            Price.DefaultCellStyle = priceStyle;
            Price.HeaderText = "Цена";
            Price.Name = "Price";
            Price.ReadOnly = true;
            Price.Width = 215;
            // 
            // btnSearch
            // 
            btnSearch.BackColor = Color.FromArgb(255, 111, 32);
            btnSearch.FlatStyle = FlatStyle.Flat;
            btnSearch.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            btnSearch.ForeColor = Color.White;
            btnSearch.Location = new Point(817, 22);
            btnSearch.Name = "btnSearch";
            btnSearch.Size = new Size(103, 33);
            btnSearch.TabIndex = 44;
            btnSearch.Text = "НАЙТИ";
            btnSearch.UseVisualStyleBackColor = false;
            btnSearch.Click += new EventHandler(btnSearch_Click);
            // 
            // FrmNortavelGoods
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(937, 367);
            Controls.Add(btnSearch);
            Controls.Add(panel3);
            Controls.Add(panel2);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "FrmNortavelGoods";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Подбор товара - поиск по номенклатуре Здравсити";
            Load += new EventHandler(NortavelGoods_Load);
            Shown += new EventHandler(FrmNortavelGoods_Shown);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panel3.ResumeLayout(false);
            ((ISupportInitialize)grdGoods).EndInit();
            ResumeLayout(false);
        }
    }
}
