namespace ralraRex.Sbis
{
    partial class DocumentInfoForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lbCurrDocStatus = new System.Windows.Forms.Label();
            this.gridEvents = new System.Windows.Forms.DataGridView();
            this.colEventDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colEventName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEvents)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lbCurrDocStatus);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(569, 70);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Текущий статус документа";
            // 
            // lbCurrDocStatus
            // 
            this.lbCurrDocStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbCurrDocStatus.Location = new System.Drawing.Point(3, 16);
            this.lbCurrDocStatus.Name = "lbCurrDocStatus";
            this.lbCurrDocStatus.Size = new System.Drawing.Size(563, 51);
            this.lbCurrDocStatus.TabIndex = 0;
            this.lbCurrDocStatus.Text = "Идёт загрузка данных...";
            this.lbCurrDocStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gridEvents
            // 
            this.gridEvents.BackgroundColor = System.Drawing.SystemColors.Control;
            this.gridEvents.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridEvents.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colEventDate,
            this.colEventName});
            this.gridEvents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridEvents.Location = new System.Drawing.Point(0, 70);
            this.gridEvents.Name = "gridEvents";
            this.gridEvents.Size = new System.Drawing.Size(569, 289);
            this.gridEvents.TabIndex = 1;
            // 
            // colEventDate
            // 
            this.colEventDate.DataPropertyName = "Date";
            this.colEventDate.HeaderText = "Дата события";
            this.colEventDate.Name = "colEventDate";
            this.colEventDate.Width = 120;
            // 
            // colEventName
            // 
            this.colEventName.DataPropertyName = "Name";
            this.colEventName.HeaderText = "Событие";
            this.colEventName.Name = "colEventName";
            this.colEventName.Width = 400;
            // 
            // DocumentInfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(569, 359);
            this.Controls.Add(this.gridEvents);
            this.Controls.Add(this.groupBox1);
            this.Name = "DocumentInfoForm";
            this.Text = "Информация о документе";
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridEvents)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lbCurrDocStatus;
        private System.Windows.Forms.DataGridView gridEvents;
        private System.Windows.Forms.DataGridViewTextBoxColumn colEventDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colEventName;
    }
}
