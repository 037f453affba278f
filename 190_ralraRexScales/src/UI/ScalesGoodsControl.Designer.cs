namespace ralraRex.Scales.UI
{
    partial class ScalesGoodsControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScalesGoodsControl));
            System.Windows.Forms.DataGridViewCellStyle priceCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridViewGoods = new System.Windows.Forms.DataGridView();
            this.ColumnCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCountry = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnScalesCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewGoods)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "add");
            this.imageList.Images.SetKeyName(1, "edit");
            this.imageList.Images.SetKeyName(2, "delete");
            this.imageList.Images.SetKeyName(3, "refresh");
            this.imageList.Images.SetKeyName(4, "check_connection");
            this.imageList.Images.SetKeyName(5, "clear");
            this.imageList.Images.SetKeyName(6, "send_data");
            this.imageList.Images.SetKeyName(7, "set_code");
            this.imageList.Images.SetKeyName(8, "stop");
            // 
            // dataGridViewGoods
            // 
            this.dataGridViewGoods.AllowUserToAddRows = false;
            this.dataGridViewGoods.AllowUserToDeleteRows = false;
            this.dataGridViewGoods.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewGoods.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnCode,
            this.ColumnName,
            this.ColumnCountry,
            this.ColumnScalesCode,
            this.ColumnPrice});
            this.dataGridViewGoods.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewGoods.Location = new System.Drawing.Point(0, 50);
            this.dataGridViewGoods.Name = "dataGridViewGoods";
            this.dataGridViewGoods.ReadOnly = true;
            this.dataGridViewGoods.RowHeadersVisible = false;
            this.dataGridViewGoods.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewGoods.Size = new System.Drawing.Size(497, 297);
            this.dataGridViewGoods.TabIndex = 2;
            this.dataGridViewGoods.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewGoods_CellDoubleClick);
            // 
            // ColumnCode
            // 
            this.ColumnCode.DataPropertyName = "Code";
            this.ColumnCode.HeaderText = "Код товара";
            this.ColumnCode.Name = "ColumnCode";
            this.ColumnCode.ReadOnly = true;
            this.ColumnCode.ToolTipText = "Код товара в справочнике";
            // 
            // ColumnName
            // 
            this.ColumnName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnName.DataPropertyName = "Name";
            this.ColumnName.HeaderText = "Наименование";
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.ReadOnly = true;
            this.ColumnName.ToolTipText = "Наименование товара";
            // 
            // ColumnCountry
            // 
            this.ColumnCountry.DataPropertyName = "Country";
            this.ColumnCountry.HeaderText = "Страна";
            this.ColumnCountry.Name = "ColumnCountry";
            this.ColumnCountry.ReadOnly = true;
            this.ColumnCountry.ToolTipText = "Страна-производитель товара";
            // 
            // ColumnScalesCode
            // 
            this.ColumnScalesCode.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnScalesCode.DataPropertyName = "ScalesCode";
            this.ColumnScalesCode.HeaderText = "Код на весах";
            this.ColumnScalesCode.Name = "ColumnScalesCode";
            this.ColumnScalesCode.ReadOnly = true;
            this.ColumnScalesCode.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnScalesCode.ToolTipText = "Код товара на весах (номер быстрой клавиши)";
            // 
            // ColumnPrice
            // 
            this.ColumnPrice.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnPrice.DataPropertyName = "Price";
            priceCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColumnPrice.DefaultCellStyle = priceCellStyle;
            this.ColumnPrice.HeaderText = "Цена за 1 кг.";
            this.ColumnPrice.Name = "ColumnPrice";
            this.ColumnPrice.ReadOnly = true;
            this.ColumnPrice.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnPrice.ToolTipText = "Текущая цена товара за 1 кг.";
            // 
            // ScalesGoodsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridViewGoods);
            this.Name = "ScalesGoodsControl";
            this.Size = new System.Drawing.Size(497, 347);
            this.Load += new System.EventHandler(this.ScalesGoodsControl_Load);
            this.Controls.SetChildIndex(this.dataGridViewGoods, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewGoods)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DataGridView dataGridViewGoods;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCountry;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnScalesCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnPrice;
    }
}
