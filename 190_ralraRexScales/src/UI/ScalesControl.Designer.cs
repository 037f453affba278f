namespace ralraRex.Scales.UI
{
    partial class ScalesControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView dataGridViewScales;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIPAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnStatus;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScalesControl));
            this.dataGridViewScales = new System.Windows.Forms.DataGridView();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIPAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewScales)).BeginInit();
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
            // dataGridViewScales
            // 
            this.dataGridViewScales.AllowUserToAddRows = false;
            this.dataGridViewScales.AllowUserToDeleteRows = false;
            this.dataGridViewScales.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewScales.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnName,
            this.ColumnIPAddress,
            this.ColumnStatus});
            this.dataGridViewScales.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewScales.Location = new System.Drawing.Point(0, 50);
            this.dataGridViewScales.Name = "dataGridViewScales";
            this.dataGridViewScales.ReadOnly = true;
            this.dataGridViewScales.RowHeadersVisible = false;
            this.dataGridViewScales.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewScales.Size = new System.Drawing.Size(489, 295);
            this.dataGridViewScales.TabIndex = 2;
            this.dataGridViewScales.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewScales_CellDoubleClick);
            // 
            // ColumnName
            // 
            this.ColumnName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnName.DataPropertyName = "Name";
            this.ColumnName.HeaderText = "Наименование";
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.ReadOnly = true;
            this.ColumnName.ToolTipText = "Наименование весов";
            // 
            // ColumnIPAddress
            // 
            this.ColumnIPAddress.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnIPAddress.DataPropertyName = "IPAddress";
            this.ColumnIPAddress.HeaderText = "IP-адрес";
            this.ColumnIPAddress.Name = "ColumnIPAddress";
            this.ColumnIPAddress.ReadOnly = true;
            this.ColumnIPAddress.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnIPAddress.ToolTipText = "IP-адрес весов в сети";
            // 
            // ColumnStatus
            // 
            this.ColumnStatus.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnStatus.DataPropertyName = "Status";
            this.ColumnStatus.HeaderText = "Статус";
            this.ColumnStatus.Name = "ColumnStatus";
            this.ColumnStatus.ReadOnly = true;
            this.ColumnStatus.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // ScalesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridViewScales);
            this.Name = "ScalesControl";
            this.Size = new System.Drawing.Size(489, 345);
            this.Controls.SetChildIndex(this.dataGridViewScales, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewScales)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
