namespace ralraRex.Dictionary.Client.Contractor
{
    partial class ContactorFilterComponent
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContactorFilterComponent));
            this.btnRefresh = new System.Windows.Forms.Button();
            this.teContractorFilter = new System.Windows.Forms.TextBox();
            this.chkShowDeleted = new System.Windows.Forms.CheckBox();
            this.chkSelf = new System.Windows.Forms.CheckBox();
            this.chkShowAlienNetwork = new System.Windows.Forms.CheckBox();
            this.btnClear = new System.Windows.Forms.Button();

            this.SuspendLayout();

            this.btnClear.Image = ((System.Drawing.Image)(resources.GetObject("btnClear.Image")));
            this.btnClear.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClear.Location = new System.Drawing.Point(512, 1);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(82, 23);
            this.btnClear.TabIndex = 4;
            this.btnClear.TabStop = false;
            this.btnClear.Text = "Очистить";
            this.btnClear.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);

            this.btnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btnRefresh.Image")));
            this.btnRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRefresh.Location = new System.Drawing.Point(424, 1);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(82, 23);
            this.btnRefresh.TabIndex = 3;
            this.btnRefresh.Text = "Обновить";
            this.btnRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);

            this.teContractorFilter.BackColor = System.Drawing.SystemColors.Window;
            this.teContractorFilter.Location = new System.Drawing.Point(46, 3);
            this.teContractorFilter.Name = "teContractorFilter";
            this.teContractorFilter.Size = new System.Drawing.Size(221, 20);
            this.teContractorFilter.TabIndex = 1;
            this.teContractorFilter.TextChanged += new System.EventHandler(this.teContractorFilter_TextChanged);
            this.teContractorFilter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.teContractorFilter_KeyDown);

            this.chkShowDeleted.AutoSize = true;
            this.chkShowDeleted.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkShowDeleted.Location = new System.Drawing.Point(271, 5);
            this.chkShowDeleted.Name = "chkShowDeleted";
            this.chkShowDeleted.Size = new System.Drawing.Size(147, 17);
            this.chkShowDeleted.TabIndex = 2;
            this.chkShowDeleted.TabStop = false;
            this.chkShowDeleted.Text = "Показывать удаленные";
            this.chkShowDeleted.UseVisualStyleBackColor = true;
            this.chkShowDeleted.CheckedChanged += new System.EventHandler(this.chkShowDeleted_CheckedChanged);

            this.chkSelf.AutoSize = true;
            this.chkSelf.Location = new System.Drawing.Point(3, 5);
            this.chkSelf.Name = "chkSelf";
            this.chkSelf.Size = new System.Drawing.Size(43, 17);
            this.chkSelf.TabIndex = 0;
            this.chkSelf.TabStop = false;
            this.chkSelf.Text = "Мы";
            this.chkSelf.UseVisualStyleBackColor = true;
            this.chkSelf.CheckedChanged += new System.EventHandler(this.chkSelf_CheckedChanged);

            this.chkShowAlienNetwork.AutoSize = true;
            this.chkShowAlienNetwork.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkShowAlienNetwork.Checked = true;
            this.chkShowAlienNetwork.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowAlienNetwork.Location = new System.Drawing.Point(597, 5);
            this.chkShowAlienNetwork.Name = "chkShowAlienNetwork";
            this.chkShowAlienNetwork.Size = new System.Drawing.Size(163, 17);
            this.chkShowAlienNetwork.TabIndex = 5;
            this.chkShowAlienNetwork.TabStop = false;
            this.chkShowAlienNetwork.Text = "Показывать из чужой сети";
            this.chkShowAlienNetwork.UseVisualStyleBackColor = true;
            this.chkShowAlienNetwork.CheckedChanged += new System.EventHandler(chkShowAlienNetwork_CheckedChanged);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkShowAlienNetwork);
            this.Controls.Add(this.chkSelf);
            this.Controls.Add(this.chkShowDeleted);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.teContractorFilter);
            this.Controls.Add(this.btnRefresh);
            this.Name = "ContactorFilterComponent";
            this.Size = new System.Drawing.Size(766, 26);

            this.Load += new System.EventHandler(this.ContactorFilterComponent_Load);

            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.TextBox teContractorFilter;
        private System.Windows.Forms.CheckBox chkShowDeleted;
        private System.Windows.Forms.CheckBox chkSelf;
        private System.Windows.Forms.CheckBox chkShowAlienNetwork;
        private System.Windows.Forms.Button btnClear;
    }
}
