namespace ralraRex.SupplierDataCheck.Ui
{
    partial class DefaultCheckEditorForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ralraRex.MetaData.Core.UCButtonsPanel ucButtonsPanel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox edtName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbAction;
        private System.Windows.Forms.CheckBox chbOverride;
        private System.Windows.Forms.ComboBox OverridedDoc;
        private System.Windows.Forms.Label lblDoc;
        private System.Windows.Forms.ComboBox OverridedActionTarget;
        private System.Windows.Forms.Label lblActionTarget;
        private System.Windows.Forms.ComboBox OverridedActionSource;
        private System.Windows.Forms.Label lblActionSource;
        private System.Windows.Forms.CheckBox cbForReplication;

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
            this.ucButtonsPanel = new ralraRex.MetaData.Core.UCButtonsPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.edtName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbAction = new System.Windows.Forms.ComboBox();
            this.chbOverride = new System.Windows.Forms.CheckBox();
            this.OverridedDoc = new System.Windows.Forms.ComboBox();
            this.lblDoc = new System.Windows.Forms.Label();
            this.OverridedActionTarget = new System.Windows.Forms.ComboBox();
            this.lblActionTarget = new System.Windows.Forms.Label();
            this.OverridedActionSource = new System.Windows.Forms.ComboBox();
            this.lblActionSource = new System.Windows.Forms.Label();
            this.cbForReplication = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // ucButtonsPanel
            // 
            this.ucButtonsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucButtonsPanel.Location = new System.Drawing.Point(204, 234);
            this.ucButtonsPanel.Name = "ucButtonsPanel";
            this.ucButtonsPanel.Size = new System.Drawing.Size(184, 31);
            this.ucButtonsPanel.TabIndex = 11;
            this.ucButtonsPanel.TextButton1 = "&Сохранить";
            this.ucButtonsPanel.TextButton2 = "&Отменить";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Контроль:";
            // 
            // edtName
            // 
            this.edtName.Location = new System.Drawing.Point(88, 12);
            this.edtName.Multiline = true;
            this.edtName.Name = "edtName";
            this.edtName.ReadOnly = true;
            this.edtName.Size = new System.Drawing.Size(300, 66);
            this.edtName.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 81);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 32);
            this.label2.TabIndex = 2;
            this.label2.Text = "Действие по умолчанию:";
            // 
            // cmbAction
            // 
            this.cmbAction.DisplayMember = "Description";
            this.cmbAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAction.FormattingEnabled = true;
            this.cmbAction.Location = new System.Drawing.Point(88, 84);
            this.cmbAction.Name = "cmbAction";
            this.cmbAction.Size = new System.Drawing.Size(300, 21);
            this.cmbAction.TabIndex = 3;
            this.cmbAction.ValueMember = "Action";
            // 
            // chbOverride
            // 
            this.chbOverride.AutoSize = true;
            this.chbOverride.Location = new System.Drawing.Point(15, 120);
            this.chbOverride.Name = "chbOverride";
            this.chbOverride.Size = new System.Drawing.Size(261, 17);
            this.chbOverride.TabIndex = 4;
            this.chbOverride.Text = "Переопределить конечное действие контроля";
            this.chbOverride.UseVisualStyleBackColor = true;
            this.chbOverride.CheckedChanged += chbOverride_CheckedChanged;
            // 
            // OverridedDoc
            // 
            this.OverridedDoc.DisplayMember = "Description";
            this.OverridedDoc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.OverridedDoc.Enabled = false;
            this.OverridedDoc.FormattingEnabled = true;
            this.OverridedDoc.Location = new System.Drawing.Point(88, 143);
            this.OverridedDoc.Name = "OverridedDoc";
            this.OverridedDoc.Size = new System.Drawing.Size(300, 21);
            this.OverridedDoc.TabIndex = 6;
            this.OverridedDoc.ValueMember = "Source";
            // 
            // lblDoc
            // 
            this.lblDoc.AutoSize = true;
            this.lblDoc.Enabled = false;
            this.lblDoc.Location = new System.Drawing.Point(12, 146);
            this.lblDoc.Name = "lblDoc";
            this.lblDoc.Size = new System.Drawing.Size(61, 13);
            this.lblDoc.TabIndex = 5;
            this.lblDoc.Text = "Документ:";
            // 
            // OverridedActionTarget
            // 
            this.OverridedActionTarget.DisplayMember = "Description";
            this.OverridedActionTarget.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.OverridedActionTarget.Enabled = false;
            this.OverridedActionTarget.FormattingEnabled = true;
            this.OverridedActionTarget.Location = new System.Drawing.Point(88, 197);
            this.OverridedActionTarget.Name = "OverridedActionTarget";
            this.OverridedActionTarget.Size = new System.Drawing.Size(300, 21);
            this.OverridedActionTarget.TabIndex = 10;
            this.OverridedActionTarget.ValueMember = "Action";
            // 
            // lblActionTarget
            // 
            this.lblActionTarget.AutoSize = true;
            this.lblActionTarget.Enabled = false;
            this.lblActionTarget.Location = new System.Drawing.Point(13, 200);
            this.lblActionTarget.Name = "lblActionTarget";
            this.lblActionTarget.Size = new System.Drawing.Size(75, 13);
            this.lblActionTarget.TabIndex = 9;
            this.lblActionTarget.Text = "Заменить на:";
            // 
            // OverridedActionSource
            // 
            this.OverridedActionSource.DisplayMember = "Description";
            this.OverridedActionSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.OverridedActionSource.Enabled = false;
            this.OverridedActionSource.FormattingEnabled = true;
            this.OverridedActionSource.Location = new System.Drawing.Point(88, 170);
            this.OverridedActionSource.Name = "OverridedActionSource";
            this.OverridedActionSource.Size = new System.Drawing.Size(300, 21);
            this.OverridedActionSource.TabIndex = 8;
            this.OverridedActionSource.ValueMember = "Action";
            // 
            // lblActionSource
            // 
            this.lblActionSource.AutoSize = true;
            this.lblActionSource.Enabled = false;
            this.lblActionSource.Location = new System.Drawing.Point(13, 173);
            this.lblActionSource.Name = "lblActionSource";
            this.lblActionSource.Size = new System.Drawing.Size(60, 13);
            this.lblActionSource.TabIndex = 7;
            this.lblActionSource.Text = "Действие:";
            // 
            // cbForReplication
            // 
            this.cbForReplication.AutoSize = true;
            this.cbForReplication.Location = new System.Drawing.Point(16, 230);
            this.cbForReplication.Name = "cbForReplication";
            this.cbForReplication.Size = new System.Drawing.Size(150, 17);
            this.cbForReplication.TabIndex = 12;
            this.cbForReplication.Text = "Участвует в репликации";
            this.cbForReplication.UseVisualStyleBackColor = true;
            // 
            // DefaultCheckEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 277);
            this.Controls.Add(this.cbForReplication);
            this.Controls.Add(this.OverridedActionSource);
            this.Controls.Add(this.lblActionSource);
            this.Controls.Add(this.OverridedActionTarget);
            this.Controls.Add(this.lblActionTarget);
            this.Controls.Add(this.OverridedDoc);
            this.Controls.Add(this.lblDoc);
            this.Controls.Add(this.chbOverride);
            this.Controls.Add(this.cmbAction);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.edtName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ucButtonsPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DefaultCheckEditorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Контроль данных поставщика";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
