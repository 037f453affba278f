namespace ralraRex.UpdateServer.Tasks
{
    partial class UpdatePriceListEditor
    {
        /// <summary> 
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.gridPriceLists = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.UpdateAllСheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.gridPriceLists)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridPriceLists
            // 
            this.gridPriceLists.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridPriceLists.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridPriceLists.Location = new System.Drawing.Point(0, 0);
            this.gridPriceLists.Name = "gridPriceLists";
            this.gridPriceLists.Size = new System.Drawing.Size(386, 319);
            this.gridPriceLists.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.UpdateAllСheckBox);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 319);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(386, 37);
            this.panel1.TabIndex = 1;
            // 
            // UpdateAllСheckBox
            // 
            this.UpdateAllСheckBox.AutoSize = true;
            this.UpdateAllСheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.UpdateAllСheckBox.Location = new System.Drawing.Point(3, 6);
            this.UpdateAllСheckBox.Name = "UpdateAllСheckBox";
            this.UpdateAllСheckBox.Size = new System.Drawing.Size(102, 17);
            this.UpdateAllСheckBox.TabIndex = 0;
            this.UpdateAllСheckBox.Text = "Обновлять все";
            this.UpdateAllСheckBox.UseVisualStyleBackColor = true;
            this.UpdateAllСheckBox.CheckedChanged += new System.EventHandler(this.UpdateAllСheckBox_CheckedChanged);
            // 
            // UpdatePriceListEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridPriceLists);
            this.Controls.Add(this.panel1);
            this.Name = "UpdatePriceListEditor";
            this.Size = new System.Drawing.Size(386, 356);
            ((System.ComponentModel.ISupportInitialize)(this.gridPriceLists)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView gridPriceLists;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox UpdateAllСheckBox;

    }
}
