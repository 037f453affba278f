using System;
using System.Collections.Generic;

namespace ralraRex.GoodsDefect.Settings
{
    partial class DefectSettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCansel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox m_txtBoxLengthDrugTxt;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox m_txtBoxLengthSeries;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox m_cmboBoxCheckRemains;
        private System.Windows.Forms.GroupBox gbTo;
        private ralraRex.CommonEx.Controls.StoreContractor storeContractor;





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
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCansel = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.m_txtBoxLengthDrugTxt = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.m_txtBoxLengthSeries = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.m_cmboBoxCheckRemains = new System.Windows.Forms.ComboBox();
            this.gbTo = new System.Windows.Forms.GroupBox();
            this.storeContractor = new ralraRex.CommonEx.Controls.StoreContractor();
            this.gbTo.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(331, 226);
            this.btnOk.Margin = new System.Windows.Forms.Padding(4);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 28);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "Сохранить";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCansel
            // 
            this.btnCansel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCansel.Location = new System.Drawing.Point(439, 226);
            this.btnCansel.Margin = new System.Windows.Forms.Padding(4);
            this.btnCansel.Name = "btnCansel";
            this.btnCansel.Size = new System.Drawing.Size(100, 28);
            this.btnCansel.TabIndex = 1;
            this.btnCansel.Text = "Отменить";
            this.btnCansel.UseVisualStyleBackColor = true;
            this.btnCansel.Click += new System.EventHandler(this.btnCansel_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(23, 109);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(252, 17);
            this.label2.TabIndex = 4;
            this.label2.Text = "Количество символов наименования";
            // 
            // m_txtBoxLengthDrugTxt
            // 
            this.m_txtBoxLengthDrugTxt.Location = new System.Drawing.Point(289, 106);
            this.m_txtBoxLengthDrugTxt.Margin = new System.Windows.Forms.Padding(4);
            this.m_txtBoxLengthDrugTxt.Name = "m_txtBoxLengthDrugTxt";
            this.m_txtBoxLengthDrugTxt.Size = new System.Drawing.Size(77, 22);
            this.m_txtBoxLengthDrugTxt.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(80, 141);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(195, 17);
            this.label3.TabIndex = 6;
            this.label3.Text = "Количество символов серии";
            // 
            // m_txtBoxLengthSeries
            // 
            this.m_txtBoxLengthSeries.Location = new System.Drawing.Point(289, 138);
            this.m_txtBoxLengthSeries.Margin = new System.Windows.Forms.Padding(4);
            this.m_txtBoxLengthSeries.Name = "m_txtBoxLengthSeries";
            this.m_txtBoxLengthSeries.Size = new System.Drawing.Size(77, 22);
            this.m_txtBoxLengthSeries.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(91, 173);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(184, 17);
            this.label5.TabIndex = 11;
            this.label5.Text = "Проверять только остатки";
            // 
            // m_cmboBoxCheckRemains
            // 
            this.m_cmboBoxCheckRemains.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmboBoxCheckRemains.FormattingEnabled = true;
            this.m_cmboBoxCheckRemains.Items.AddRange(new object[] {
            "Да",
            "Нет"});
            this.m_cmboBoxCheckRemains.Location = new System.Drawing.Point(289, 170);
            this.m_cmboBoxCheckRemains.Margin = new System.Windows.Forms.Padding(4);
            this.m_cmboBoxCheckRemains.Name = "m_cmboBoxCheckRemains";
            this.m_cmboBoxCheckRemains.Size = new System.Drawing.Size(77, 24);
            this.m_cmboBoxCheckRemains.TabIndex = 12;
            // 
            // gbTo
            // 
            this.gbTo.Controls.Add(this.storeContractor);
            this.gbTo.Location = new System.Drawing.Point(16, 15);
            this.gbTo.Margin = new System.Windows.Forms.Padding(4);
            this.gbTo.Name = "gbTo";
            this.gbTo.Padding = new System.Windows.Forms.Padding(4);
            this.gbTo.Size = new System.Drawing.Size(523, 90);
            this.gbTo.TabIndex = 14;
            this.gbTo.TabStop = false;
            this.gbTo.Text = "Аптека\\Склад";
            // 
            // storeContractor
            // 
            this.storeContractor.ClosePlugin = false;
            this.storeContractor.ContractorId = null;
            this.storeContractor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.storeContractor.DocumentTypeId = null;
            this.storeContractor.Location = new System.Drawing.Point(4, 19);
            this.storeContractor.Margin = new System.Windows.Forms.Padding(5);
            this.storeContractor.Name = "storeContractor";
            this.storeContractor.NotContractorId = null;
            this.storeContractor.Size = new System.Drawing.Size(515, 67);
            this.storeContractor.StoreTypeCheckMode = ralraRex.CommonEx.Controls.StoreTypeCheck.Pharmacy;
            this.storeContractor.TabIndex = 0;
            this.storeContractor.TabStop = false;
            // 
            // DefectSettingsForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCansel;
            this.ClientSize = new System.Drawing.Size(552, 266);
            this.ControlBox = false;
            this.Controls.Add(this.gbTo);
            this.Controls.Add(this.m_cmboBoxCheckRemains);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.m_txtBoxLengthSeries);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.m_txtBoxLengthDrugTxt);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnCansel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "DefectSettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Поиск фальсификатов";
            this.gbTo.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
