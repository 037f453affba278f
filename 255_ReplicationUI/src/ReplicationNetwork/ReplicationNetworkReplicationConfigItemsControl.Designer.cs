namespace ReplicationUI.ReplicationNetwork
{
    partial class ReplicationNetworkReplicationConfigItemsControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.tabControlReplModel = new System.Windows.Forms.TabControl();
            this.tabModelDictionary = new System.Windows.Forms.TabPage();
            this.dgvModelDictionary = new System.Windows.Forms.DataGridView();
            this.tabModelDocument = new System.Windows.Forms.TabPage();
            this.dgvModelDocument = new System.Windows.Forms.DataGridView();
            this.tabControlReplModel.SuspendLayout();
            this.tabModelDictionary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvModelDictionary)).BeginInit();
            this.tabModelDocument.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvModelDocument)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControlReplModel
            // 
            this.tabControlReplModel.Controls.Add(this.tabModelDictionary);
            this.tabControlReplModel.Controls.Add(this.tabModelDocument);
            this.tabControlReplModel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlReplModel.Location = new System.Drawing.Point(0, 0);
            this.tabControlReplModel.Name = "tabControlReplModel";
            this.tabControlReplModel.SelectedIndex = 0;
            this.tabControlReplModel.Size = new System.Drawing.Size(580, 250);
            this.tabControlReplModel.TabIndex = 129;
            // 
            // tabModelDictionary
            // 
            this.tabModelDictionary.Controls.Add(this.dgvModelDictionary);
            this.tabModelDictionary.Location = new System.Drawing.Point(4, 22);
            this.tabModelDictionary.Name = "tabModelDictionary";
            this.tabModelDictionary.Padding = new System.Windows.Forms.Padding(3);
            this.tabModelDictionary.Size = new System.Drawing.Size(607, 517);
            this.tabModelDictionary.TabIndex = 1;
            this.tabModelDictionary.Text = "Модель \"Справочник\"";
            this.tabModelDictionary.UseVisualStyleBackColor = true;
            // 
            // dgvModelDictionary
            // 
            this.dgvModelDictionary.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvModelDictionary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvModelDictionary.Location = new System.Drawing.Point(3, 3);
            this.dgvModelDictionary.Name = "dgvModelDictionary";
            this.dgvModelDictionary.Size = new System.Drawing.Size(601, 511);
            this.dgvModelDictionary.TabIndex = 10;
            // 
            // tabModelDocument
            // 
            this.tabModelDocument.Controls.Add(this.dgvModelDocument);
            this.tabModelDocument.Location = new System.Drawing.Point(4, 22);
            this.tabModelDocument.Name = "tabModelDocument";
            this.tabModelDocument.Padding = new System.Windows.Forms.Padding(3);
            this.tabModelDocument.Size = new System.Drawing.Size(572, 224);
            this.tabModelDocument.TabIndex = 0;
            this.tabModelDocument.Text = "Модель \"Документ\"";
            this.tabModelDocument.UseVisualStyleBackColor = true;
            // 
            // dgvModelDocument
            // 
            this.dgvModelDocument.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvModelDocument.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvModelDocument.Location = new System.Drawing.Point(3, 3);
            this.dgvModelDocument.Name = "dgvModelDocument";
            this.dgvModelDocument.Size = new System.Drawing.Size(566, 218);
            this.dgvModelDocument.TabIndex = 9;
            // 
            // ReplicationNetworkReplicationConfigItemsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControlReplModel);
            this.Name = "ReplicationNetworkReplicationConfigItemsControl";
            this.Size = new System.Drawing.Size(580, 250);
            this.tabControlReplModel.ResumeLayout(false);
            this.tabModelDictionary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvModelDictionary)).EndInit();
            this.tabModelDocument.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvModelDocument)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tabControlReplModel;
        private System.Windows.Forms.TabPage tabModelDictionary;
        public System.Windows.Forms.DataGridView dgvModelDictionary;
        private System.Windows.Forms.TabPage tabModelDocument;
        public System.Windows.Forms.DataGridView dgvModelDocument;
    }
}
