namespace ralraRex.Client.Core
{
    partial class SmartContractorStoreSelect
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
            this.components = new System.ComponentModel.Container();
            this.ralraRexGroupControl1 = new System.Windows.Forms.GroupBox();
            this.cbStore = new ralraRex.Controls.NewControls.ralraRexComboBoxEdit(this.components);
            this.lblContractor = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.dictContractor = new ralraRex.Controls.NewControls.ralraRexButtonEdit();
            this.lblStore = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.ralraRexGroupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // ralraRexGroupControl1
            // 
            this.ralraRexGroupControl1.Controls.Add(this.cbStore);
            this.ralraRexGroupControl1.Controls.Add(this.lblContractor);
            this.ralraRexGroupControl1.Controls.Add(this.dictContractor);
            this.ralraRexGroupControl1.Controls.Add(this.lblStore);
            this.ralraRexGroupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ralraRexGroupControl1.Location = new System.Drawing.Point(0, 0);
            this.ralraRexGroupControl1.Name = "ralraRexGroupControl1";
            this.ralraRexGroupControl1.Padding = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.ralraRexGroupControl1.Size = new System.Drawing.Size(296, 80);
            this.ralraRexGroupControl1.TabIndex = 0;
            this.ralraRexGroupControl1.TabStop = false;
            this.ralraRexGroupControl1.Text = "Контрагент";
            // 
            // cbStore
            // 
            this.cbStore.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbStore.DataMember = null;
            this.cbStore.DataMemberId = null;
            this.cbStore.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStore.Location = new System.Drawing.Point(80, 48);
            this.cbStore.Name = "cbStore";
            this.cbStore.Size = new System.Drawing.Size(193, 21);
            this.cbStore.TabIndex = 3;
            this.cbStore.Tag = "";
            this.cbStore.ValueId = ((long)(0));
            this.cbStore.ValueRequired = false;
            this.cbStore.SelectedIndexChanged += new System.EventHandler(this.cbStore_SelectedIndexChanged);
            // 
            // lblContractor
            // 
            this.lblContractor.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblContractor.Location = new System.Drawing.Point(12, 24);
            this.lblContractor.Name = "lblContractor";
            this.lblContractor.Size = new System.Drawing.Size(68, 16);
            this.lblContractor.TabIndex = 0;
            this.lblContractor.Text = "Контрагент:";
            // 
            // dictContractor
            // 
            this.dictContractor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dictContractor.BackColor = System.Drawing.SystemColors.Window;
            this.dictContractor.ButtonShortcut = System.Windows.Forms.Keys.Space;
            this.dictContractor.DataMember = null;
            this.dictContractor.EnterMoveNextControl = true;
            this.dictContractor.LastSearchString = "";
            this.dictContractor.Location = new System.Drawing.Point(80, 20);
            this.dictContractor.Name = "dictContractor";
            this.dictContractor.NumericOnly = false;
            this.dictContractor.ReadOnly = true;
            this.dictContractor.SetFromTemplate = false;
            this.dictContractor.Size = new System.Drawing.Size(193, 20);
            this.dictContractor.TabIndex = 1;
            this.dictContractor.Value = "";
            this.dictContractor.ValueRequired = false;
            this.dictContractor.ButtonClick += new System.EventHandler(this.dictContractor_ButtonClick);
            // 
            // lblStore
            // 
            this.lblStore.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblStore.Location = new System.Drawing.Point(12, 52);
            this.lblStore.Name = "lblStore";
            this.lblStore.Size = new System.Drawing.Size(40, 16);
            this.lblStore.TabIndex = 2;
            this.lblStore.Text = "Склад:";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // SmartContractorStoreSelect
            // 
            this.Controls.Add(this.ralraRexGroupControl1);
            this.Name = "SmartContractorStoreSelect";
            this.Size = new System.Drawing.Size(296, 80);
            this.ralraRexGroupControl1.ResumeLayout(false);
            this.ralraRexGroupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
