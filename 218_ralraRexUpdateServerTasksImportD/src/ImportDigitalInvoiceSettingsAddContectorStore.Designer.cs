namespace ralraRex.UpdateServer.Tasks.ImportDigitalInvoice
{
    partial class ImportDigitalInvoiceSettingsAddContectorStore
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.contragentComboBox = new System.Windows.Forms.ComboBox();
            this.storeComboBox = new System.Windows.Forms.ComboBox();
            this.labelContractor = new System.Windows.Forms.Label();
            this.labelStore = new System.Windows.Forms.Label();
            this.buttonSubmit = new System.Windows.Forms.Button();
            this.buttonCancell = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // contragentComboBox
            // 
            this.contragentComboBox.FormattingEnabled = true;
            this.contragentComboBox.Location = new System.Drawing.Point(12, 29);
            this.contragentComboBox.Name = "contragentComboBox";
            this.contragentComboBox.Size = new System.Drawing.Size(158, 21);
            this.contragentComboBox.TabIndex = 1;
            this.contragentComboBox.SelectedIndexChanged += new System.EventHandler(this.contragentComboBox_SelectedIndexChanged);
            // 
            // storeComboBox
            // 
            this.storeComboBox.FormattingEnabled = true;
            this.storeComboBox.Location = new System.Drawing.Point(176, 29);
            this.storeComboBox.Name = "storeComboBox";
            this.storeComboBox.Size = new System.Drawing.Size(158, 21);
            this.storeComboBox.TabIndex = 2;
            // 
            // labelContractor
            // 
            this.labelContractor.AutoSize = true;
            this.labelContractor.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelContractor.Location = new System.Drawing.Point(12, 9);
            this.labelContractor.Name = "labelContractor";
            this.labelContractor.Size = new System.Drawing.Size(55, 17);
            this.labelContractor.TabIndex = 3;
            this.labelContractor.Text = "Аптека";
            // 
            // labelStore
            // 
            this.labelStore.AutoSize = true;
            this.labelStore.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelStore.Location = new System.Drawing.Point(173, 9);
            this.labelStore.Name = "labelStore";
            this.labelStore.Size = new System.Drawing.Size(48, 17);
            this.labelStore.TabIndex = 4;
            this.labelStore.Text = "Склад";
            // 
            // buttonSubmit
            // 
            this.buttonSubmit.Location = new System.Drawing.Point(12, 57);
            this.buttonSubmit.Name = "buttonSubmit";
            this.buttonSubmit.Size = new System.Drawing.Size(158, 23);
            this.buttonSubmit.TabIndex = 5;
            this.buttonSubmit.Text = "Сохранить";
            this.buttonSubmit.UseVisualStyleBackColor = true;
            this.buttonSubmit.Click += new System.EventHandler(this.buttonSubmit_Click);
            // 
            // buttonCancell
            // 
            this.buttonCancell.Location = new System.Drawing.Point(176, 57);
            this.buttonCancell.Name = "buttonCancell";
            this.buttonCancell.Size = new System.Drawing.Size(158, 23);
            this.buttonCancell.TabIndex = 6;
            this.buttonCancell.Text = "Отмена";
            this.buttonCancell.UseVisualStyleBackColor = true;
            this.buttonCancell.Click += new System.EventHandler(this.buttonCancell_Click);
            // 
            // ImportDigitalInvoiceSettingsAddContectorStore
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.buttonCancell);
            this.Controls.Add(this.buttonSubmit);
            this.Controls.Add(this.labelStore);
            this.Controls.Add(this.labelContractor);
            this.Controls.Add(this.storeComboBox);
            this.Controls.Add(this.contragentComboBox);
            this.Name = "ImportDigitalInvoiceSettingsAddContectorStore";
            this.Size = new System.Drawing.Size(345, 90);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox contragentComboBox;
        private System.Windows.Forms.ComboBox storeComboBox;
        private System.Windows.Forms.Label labelContractor;
        private System.Windows.Forms.Label labelStore;
        private System.Windows.Forms.Button buttonSubmit;
        private System.Windows.Forms.Button buttonCancell;
    }
}
