/*
 * Sets layout, captions, defaults and event subscriptions for the contractor dialog's header
 * fields and its main tab control, including the license, commission, internet-order staff and
 * motivation pages.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using ralraRex.CommonEx;
using ralraRex.Controls;
using ralraRex.Controls.Windows;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core.MetaGe;
namespace ralraRex.Dictionary.Client
{
    public partial class ContractorForm : ralraRex.Controls.Windows.DialogBase
    {
        /// <summary>
        /// Dereferences every control field it configures, so those controls must already be
        /// constructed before this runs.
        /// </summary>
        private void InitializeComponentPart5()
        {
            tableLayoutPanelMainInfo.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanelMainInfo.Name = "tableLayoutPanelMainInfo";
            tableLayoutPanelMainInfo.RowCount = 3;
            tableLayoutPanelMainInfo.RowStyles.Add(new RowStyle());
            tableLayoutPanelMainInfo.RowStyles.Add(new RowStyle());
            tableLayoutPanelMainInfo.RowStyles.Add(new RowStyle());
            tableLayoutPanelMainInfo.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanelMainInfo.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanelMainInfo.Size = new System.Drawing.Size(926, 82);
            tableLayoutPanelMainInfo.TabIndex = 69;
            //
            //tableLayoutPanelCode
            //
            tableLayoutPanelCode.AutoSize = true;
            tableLayoutPanelCode.ColumnCount = 2;
            tableLayoutPanelCode.ColumnStyles.Add(new ColumnStyle());

            tableLayoutPanelCode.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanelCode.Controls.Add(ralraRexLabel1, 0, 0);
            tableLayoutPanelCode.Controls.Add(teContractorCode, 1, 0);
            tableLayoutPanelCode.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanelCode.Location = new System.Drawing.Point(772, 26);
            tableLayoutPanelCode.Name = "tableLayoutPanelCode";
            tableLayoutPanelCode.RowCount = 1;
            tableLayoutPanelCode.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanelCode.Size = new System.Drawing.Size(151, 26);
            tableLayoutPanelCode.TabIndex = 73;

            //
            //ralraRexLabel1
            //
            ralraRexLabel1.AutoSize = true;
            ralraRexLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            ralraRexLabel1.Location = new System.Drawing.Point(3, 0);
            ralraRexLabel1.Name = "ralraRexLabel1";
            ralraRexLabel1.Size = new System.Drawing.Size(29, 26);
            ralraRexLabel1.TabIndex = 7;
            ralraRexLabel1.Text = "Код:";
            ralraRexLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // teContractorCode
            // 
            teContractorCode.Dock = System.Windows.Forms.DockStyle.Fill;
            teContractorCode.Location = new System.Drawing.Point(38, 3);
            teContractorCode.MaxLength = 20;
            teContractorCode.Name = "teContractorCode";
            teContractorCode.Size = new System.Drawing.Size(113, 20);
            teContractorCode.TabIndex = 0;
            //
            //chbIsContractorSelf
            //
            tableLayoutPanelMainInfo.SetColumnSpan(chbIsContractorSelf, 2);
            chbIsContractorSelf.DataMember = "";
            chbIsContractorSelf.Dock = System.Windows.Forms.DockStyle.Fill;
            chbIsContractorSelf.Location = new System.Drawing.Point(3, 3);
            chbIsContractorSelf.Name = "chbIsContractorSelf";
            chbIsContractorSelf.ReadOnly = false;
            chbIsContractorSelf.Size = new System.Drawing.Size(301, 16);
            chbIsContractorSelf.TabIndex = 0;
            chbIsContractorSelf.TextCheck = "Установить как \'Контрагент МЫ\'";
            chbIsContractorSelf.Value = false;
            this.chbIsContractorSelf.Visible = false;
            //
            //checkBoxIsHub
            //
            checkBoxIsHub.AutoSize = true;
            checkBoxIsHub.Location = new System.Drawing.Point(772, 3);
            checkBoxIsHub.Name = "checkBoxIsHub";
            checkBoxIsHub.Size = new System.Drawing.Size(127, 17);
            checkBoxIsHub.TabIndex = 74;
            checkBoxIsHub.Text = "Установить как хаб";
            checkBoxIsHub.UseVisualStyleBackColor = true;
            //
            //chkMakeSchetFactura
            //
            tableLayoutPanelMainInfo.SetColumnSpan(chkMakeSchetFactura, 2);
            this.chkMakeSchetFactura.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkMakeSchetFactura.Location = new System.Drawing.Point(310, 3);
            this.chkMakeSchetFactura.Name = "chkMakeSchetFactura";
            this.chkMakeSchetFactura.Size = new System.Drawing.Size(302, 17);
            this.chkMakeSchetFactura.TabIndex = 1;
            this.chkMakeSchetFactura.Text = "Создавать Счет-фактуру (для выгрузки в 1С)";
            this.chkMakeSchetFactura.UseVisualStyleBackColor = true;
            this.chkMakeSchetFactura.CheckedChanged += new System.EventHandler(this.chkMakeSchetFactura_CheckedChanged);
            //tableLayoutPanelAPCode
            //
            tableLayoutPanelAPCode.AutoSize = true;
            tableLayoutPanelAPCode.ColumnCount = 2;
            tableLayoutPanelAPCode.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanelAPCode.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanelAPCode.Controls.Add(this.tbA_COD, 1, 0);
            tableLayoutPanelAPCode.Controls.Add(this.panel5, 0, 0);
            tableLayoutPanelAPCode.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanelAPCode.Location = new System.Drawing.Point(618, 26);
            tableLayoutPanelAPCode.Name = "tableLayoutPanelAPCode";
            tableLayoutPanelAPCode.RowCount = 1;
            tableLayoutPanelAPCode.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanelAPCode.Size = new System.Drawing.Size(148, 26);
            tableLayoutPanelAPCode.TabIndex = 72;
            // 
            // tbA_COD
            // 
            this.tbA_COD.BackColor = System.Drawing.SystemColors.Window;
            this.tbA_COD.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbA_COD.Enabled = false;
            this.tbA_COD.Location = new System.Drawing.Point(71, 3);
            this.tbA_COD.MaxLength = 4;
            this.tbA_COD.Name = "tbA_COD";
            this.tbA_COD.Size = new System.Drawing.Size(74, 20);
            this.tbA_COD.TabIndex = 0;
            // 
            // lblUniqueFlag
            // 
            this.lblUniqueFlag.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblUniqueFlag.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblUniqueFlag.ForeColor = System.Drawing.Color.Red;
            this.lblUniqueFlag.Location = new System.Drawing.Point(0, 0);
            this.lblUniqueFlag.Name = "lblUniqueFlag";
            this.lblUniqueFlag.Size = new System.Drawing.Size(13, 20);
            this.lblUniqueFlag.TabIndex = 4;
            this.lblUniqueFlag.Text = "*";
            this.lblUniqueFlag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label7.Dock = System.Windows.Forms.DockStyle.Left;
            this.label7.Location = new System.Drawing.Point(13, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(48, 20);
            this.label7.TabIndex = 5;
            this.label7.Text = "Код АП:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.panel5.Controls.Add(this.label7);
            this.panel5.Controls.Add(this.lblUniqueFlag);
            this.panel5.Location = new System.Drawing.Point(3, 3);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(62, 20);
            this.panel5.TabIndex = 8;
            this.chkIsEEC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkIsEEC.Location = new System.Drawing.Point(618, 3);
            this.chkIsEEC.Name = "chkIsEEC";
            this.chkIsEEC.Size = new System.Drawing.Size(148, 17);
            this.chkIsEEC.TabIndex = 2;
            this.chkIsEEC.Text = "Член стран ЕЭС";
            this.chkIsEEC.UseVisualStyleBackColor = true;
            ralraRexLabel2.AutoSize = true;
            this.ralraRexLabel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ralraRexLabel2.Location = new System.Drawing.Point(3, 23);
            this.ralraRexLabel2.Name = "ralraRexLabel2";
            this.ralraRexLabel2.Size = new System.Drawing.Size(133, 32);
            this.ralraRexLabel2.TabIndex = 2;
            this.ralraRexLabel2.Text = "Краткое наименование:";
            this.ralraRexLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtName
            // 
            this.txtName.AutoSize = true;
            this.txtName.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            tableLayoutPanelMainInfo.SetColumnSpan(this.txtName, 3);
            this.txtName.DataMember = "NAME";
            this.txtName.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txtName.FIELD = ralraRex.Controls.SmartText.TextFormat.Normal;

            this.txtName.Location = new System.Drawing.Point(142, 29);
            this.txtName.Mask = "";
            this.txtName.Name = "txtName";
            this.txtName.Properties.Appearance.BackColor = System.Drawing.Color.Yellow;
            this.txtName.Properties.Appearance.Options.UseBackColor = true;
            this.txtName.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
            this.txtName.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.txtName.ReadOnly = false;

            this.txtName.Size = new System.Drawing.Size(470, 20);
            this.txtName.TabIndex = 3;
            this.txtName.Value = "";
            // 
            // ralraRexLabel3
            // 
            this.ralraRexLabel3.AutoSize = true;
            this.ralraRexLabel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ralraRexLabel3.Location = new System.Drawing.Point(3, 55);
            this.ralraRexLabel3.Name = "ralraRexLabel3";
            this.ralraRexLabel3.Size = new System.Drawing.Size(133, 27);
            this.ralraRexLabel3.TabIndex = 9;
            this.ralraRexLabel3.Text = "Полное наименование:";
            this.ralraRexLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtFullName
            // 
            this.txtFullName.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            tableLayoutPanelMainInfo.SetColumnSpan(this.txtFullName, 5);
            this.txtFullName.DataMember = "FULL_NAME";
            this.txtFullName.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txtFullName.FIELD = ralraRex.Controls.SmartText.TextFormat.Normal;

            this.txtFullName.Location = new System.Drawing.Point(142, 59);
            this.txtFullName.Mask = "";
            this.txtFullName.Name = "txtFullName";
            this.txtFullName.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
            this.txtFullName.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.txtFullName.ReadOnly = false;

            this.txtFullName.Size = new System.Drawing.Size(781, 20);
            this.txtFullName.TabIndex = 4;
            this.txtFullName.Value = "";
            // 
            // tabControlMain
            // 
            this.tabControlMain.Controls.Add(this.tabPageMain);
            this.tabControlMain.Controls.Add(this.tabPageOption);
            this.tabControlMain.Controls.Add(this.tabPageLicControl);
            this.tabControlMain.Controls.Add(this.tabPageComission);
            this.tabControlMain.Controls.Add(this.tpCorporateLic);
            this.tabControlMain.Controls.Add(this.tabPage1);
            this.tabControlMain.Controls.Add(this.tpInternetOrderEmployee);
            this.tabControlMain.Controls.Add(this.tpInternetOrderDP);
            this.tabControlMain.Controls.Add(this.tpInternetOrderAddress);
            this.tabControlMain.Controls.Add(this.tabPageMotivation);
            this.tabControlMain.Controls.Add(this.tabPage5);
            this.tabControlMain.Controls.Add(this.tabKiz);
            this.tabControlMain.Controls.Add(this.tabPage6);
            this.tabControlMain.Controls.Add(this.tabPriceLists);
            this.tabControlMain.Controls.Add(this.tabNortavel);
            this.tabControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlMain.Location = new System.Drawing.Point(0, 0);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.Padding = new System.Drawing.Point(6, 6);
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.Size = new System.Drawing.Size(934, 435);
            this.tabControlMain.TabIndex = 0;
            this.tabControlMain.TabStop = false;
            this.tabControlMain.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            this.tabControlMain.VisibleChanged += new System.EventHandler(this.tabPageImportExport_VisibleChanged);
            // 
            // tabPageLicControl
            // 
            this.tabPageLicControl.Controls.Add(this.groupBox1);
            this.tabPageLicControl.Location = new System.Drawing.Point(4, 28);
            this.tabPageLicControl.Name = "tabPageLicControl";
            this.tabPageLicControl.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageLicControl.Size = new System.Drawing.Size(926, 403);
            this.tabPageLicControl.TabIndex = 30;
            this.tabPageLicControl.Text = "Контроль лицензий";
            this.tabPageLicControl.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label49);
            this.groupBox1.Controls.Add(this.dtpFarmBeginDate);
            this.groupBox1.Controls.Add(this.label48);
            this.groupBox1.Controls.Add(this.dtpMedBeginDate);
            this.groupBox1.Controls.Add(this.dt3Lic);
            this.groupBox1.Controls.Add(this.dt2Lic);
            this.groupBox1.Controls.Add(this.dtDateFarmLic);
            this.groupBox1.Controls.Add(this.dtDataMedLic);
            this.groupBox1.Controls.Add(this.tb3Lic);
            this.groupBox1.Controls.Add(this.tb2Lic);
            this.groupBox1.Controls.Add(this.tbFarmLic);
            this.groupBox1.Controls.Add(this.tbMedLic);
            this.groupBox1.Controls.Add(this.label18);
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(920, 123);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Контроль лицензий";
            // 
            // label49
            // 
            this.label49.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(665, 46);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(17, 13);
            this.label49.TabIndex = 19;
            this.label49.Text = "С:";
            // 
            // dtpFarmBeginDate
            // 
            this.dtpFarmBeginDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpFarmBeginDate.Checked = false;
            this.dtpFarmBeginDate.DefaultDay = 19;
            this.dtpFarmBeginDate.DefaultMonth = 10;
            this.dtpFarmBeginDate.DefaultYear = 2010;
            this.dtpFarmBeginDate.ErrorColor = System.Drawing.Color.Red;
            this.dtpFarmBeginDate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dtpFarmBeginDate.Location = new System.Drawing.Point(702, 43);
            this.dtpFarmBeginDate.Mask = "00/00/0000";
            this.dtpFarmBeginDate.MaxDate = new System.DateTime(((long)(0)));
            this.dtpFarmBeginDate.MinDate = new System.DateTime(((long)(0)));
            this.dtpFarmBeginDate.Name = "dtpFarmBeginDate";
            this.dtpFarmBeginDate.NormalColor = System.Drawing.SystemColors.Window;
            this.dtpFarmBeginDate.Size = new System.Drawing.Size(90, 20);
            this.dtpFarmBeginDate.TabIndex = 18;
            this.dtpFarmBeginDate.Value = new System.DateTime(((long)(0)));
            // 
            // label48
            // 
            this.label48.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(665, 22);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(17, 13);
            this.label48.TabIndex = 17;
            this.label48.Text = "С:";
            // 
            // dtpMedBeginDate
            // 
            this.dtpMedBeginDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpMedBeginDate.BackColor = System.Drawing.SystemColors.Window;
            this.dtpMedBeginDate.Checked = false;
            this.dtpMedBeginDate.DefaultDay = 19;
            this.dtpMedBeginDate.DefaultMonth = 10;
            this.dtpMedBeginDate.DefaultYear = 2010;
            this.dtpMedBeginDate.ErrorColor = System.Drawing.Color.Red;
            this.dtpMedBeginDate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dtpMedBeginDate.Location = new System.Drawing.Point(702, 20);
            this.dtpMedBeginDate.Mask = "00/00/0000";
            this.dtpMedBeginDate.MaxDate = new System.DateTime(((long)(0)));
            this.dtpMedBeginDate.MinDate = new System.DateTime(((long)(0)));
            this.dtpMedBeginDate.Name = "dtpMedBeginDate";
            this.dtpMedBeginDate.NormalColor = System.Drawing.SystemColors.Window;
            this.dtpMedBeginDate.Size = new System.Drawing.Size(90, 20);
            this.dtpMedBeginDate.TabIndex = 16;
            this.dtpMedBeginDate.Value = new System.DateTime(((long)(0)));
            // 
            // dt3Lic
            // 
            this.dt3Lic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dt3Lic.Checked = false;
            this.dt3Lic.DefaultDay = 19;
            this.dt3Lic.DefaultMonth = 10;
            this.dt3Lic.DefaultYear = 2010;
            this.dt3Lic.ErrorColor = System.Drawing.Color.Red;
            this.dt3Lic.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dt3Lic.Location = new System.Drawing.Point(702, 89);
            this.dt3Lic.Mask = "00/00/0000";
            this.dt3Lic.MaxDate = new System.DateTime(((long)(0)));
            this.dt3Lic.MinDate = new System.DateTime(((long)(0)));
            this.dt3Lic.Name = "dt3Lic";
            this.dt3Lic.NormalColor = System.Drawing.SystemColors.Window;
            this.dt3Lic.Size = new System.Drawing.Size(90, 20);
            this.dt3Lic.TabIndex = 15;
            this.dt3Lic.Value = new System.DateTime(((long)(0)));
            // 
            // dt2Lic
            // 
            this.dt2Lic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dt2Lic.Checked = false;
            this.dt2Lic.DefaultDay = 19;
            this.dt2Lic.DefaultMonth = 10;
            this.dt2Lic.DefaultYear = 2010;
            this.dt2Lic.ErrorColor = System.Drawing.Color.Red;
            this.dt2Lic.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dt2Lic.Location = new System.Drawing.Point(702, 66);
            this.dt2Lic.Mask = "00/00/0000";
            this.dt2Lic.MaxDate = new System.DateTime(((long)(0)));
            this.dt2Lic.MinDate = new System.DateTime(((long)(0)));
            this.dt2Lic.Name = "dt2Lic";
            this.dt2Lic.NormalColor = System.Drawing.SystemColors.Window;
            this.dt2Lic.Size = new System.Drawing.Size(90, 20);
            this.dt2Lic.TabIndex = 11;
            this.dt2Lic.Value = new System.DateTime(((long)(0)));
            // 
            // dtDateFarmLic
            // 
            this.dtDateFarmLic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dtDateFarmLic.Checked = false;
            this.dtDateFarmLic.DefaultDay = 19;
            this.dtDateFarmLic.DefaultMonth = 10;
            this.dtDateFarmLic.DefaultYear = 2010;
            this.dtDateFarmLic.ErrorColor = System.Drawing.Color.Red;
            this.dtDateFarmLic.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dtDateFarmLic.Location = new System.Drawing.Point(824, 43);
            this.dtDateFarmLic.Mask = "00/00/0000";
            this.dtDateFarmLic.MaxDate = new System.DateTime(((long)(0)));
            this.dtDateFarmLic.MinDate = new System.DateTime(((long)(0)));
            this.dtDateFarmLic.Name = "dtDateFarmLic";
            this.dtDateFarmLic.NormalColor = System.Drawing.SystemColors.Window;
            this.dtDateFarmLic.Size = new System.Drawing.Size(89, 20);
            this.dtDateFarmLic.TabIndex = 7;
            this.dtDateFarmLic.Value = new System.DateTime(((long)(0)));
            // 
            // dtDataMedLic
            // 
            this.dtDataMedLic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dtDataMedLic.Checked = false;
            this.dtDataMedLic.DefaultDay = 19;
            this.dtDataMedLic.DefaultMonth = 10;
            this.dtDataMedLic.DefaultYear = 2010;
            this.dtDataMedLic.ErrorColor = System.Drawing.Color.Red;
            this.dtDataMedLic.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dtDataMedLic.Location = new System.Drawing.Point(824, 20);
            this.dtDataMedLic.Mask = "00/00/0000";
            this.dtDataMedLic.MaxDate = new System.DateTime(((long)(0)));
            this.dtDataMedLic.MinDate = new System.DateTime(((long)(0)));
            this.dtDataMedLic.Name = "dtDataMedLic";
            this.dtDataMedLic.NormalColor = System.Drawing.SystemColors.Window;
            this.dtDataMedLic.Size = new System.Drawing.Size(89, 20);
            this.dtDataMedLic.TabIndex = 3;
            this.dtDataMedLic.Value = new System.DateTime(((long)(0)));
            // 
            // tb3Lic
            // 
            this.tb3Lic.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb3Lic.Location = new System.Drawing.Point(182, 89);
            this.tb3Lic.Name = "tb3Lic";
            this.tb3Lic.Size = new System.Drawing.Size(475, 20);
            this.tb3Lic.TabIndex = 13;
            // 
            // tb2Lic
            // 
            this.tb2Lic.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb2Lic.Location = new System.Drawing.Point(182, 66);
            this.tb2Lic.Name = "tb2Lic";
            this.tb2Lic.Size = new System.Drawing.Size(475, 20);
            this.tb2Lic.TabIndex = 9;
            // 
            // tbFarmLic
            // 
            this.tbFarmLic.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFarmLic.Location = new System.Drawing.Point(182, 43);
            this.tbFarmLic.Name = "tbFarmLic";
            this.tbFarmLic.Size = new System.Drawing.Size(475, 20);
            this.tbFarmLic.TabIndex = 5;
            // 
            // tbMedLic
            // 
            this.tbMedLic.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbMedLic.Location = new System.Drawing.Point(182, 20);
            this.tbMedLic.Name = "tbMedLic";
            this.tbMedLic.Size = new System.Drawing.Size(475, 20);
            this.tbMedLic.TabIndex = 1;
            // 
            // label18
            // 
            this.label18.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(665, 91);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(36, 13);
            this.label18.TabIndex = 14;
            this.label18.Text = "Дата:";
            // 
            // label17
            // 
            this.label17.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(665, 69);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(36, 13);
            this.label17.TabIndex = 10;
            this.label17.Text = "Дата:";
            // 
            // label16
            // 
            this.label16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(794, 46);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(24, 13);
            this.label16.TabIndex = 6;
            this.label16.Text = "По:";
            // 
            // label15
            // 
            this.label15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(794, 23);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(24, 13);
            this.label15.TabIndex = 2;
            this.label15.Text = "По:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 45);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(175, 13);
            this.label12.TabIndex = 4;
            this.label12.Text = "Лицензия на фарм. деят. Номер:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 68);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(163, 13);
            this.label13.TabIndex = 8;
            this.label13.Text = "Лицензия на список II. Номер:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(6, 91);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(166, 13);
            this.label14.TabIndex = 12;
            this.label14.Text = "Лицензия на список III. Номер:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 22);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(167, 13);
            this.label11.TabIndex = 0;
            this.label11.Text = "Лицензия на мед. деят. Номер:";
            //
            // tabPageComission
            //
            tabPageComission.Controls.Add(ralraRexNumericBoxEncashmentProcent);
            tabPageComission.Controls.Add(ralraRexNumericBoxEquairingProcent);
            tabPageComission.Controls.Add(labelEncashmentProcent);
            tabPageComission.Controls.Add(labelEquairingProcent);
            tabPageComission.Location = new System.Drawing.Point(4, 28);
            tabPageComission.Name = "tabPageComission";
            tabPageComission.Size = new System.Drawing.Size(926, 403);
            tabPageComission.TabIndex = 32;
            tabPageComission.Text = "Комиссия";
            tabPageComission.UseVisualStyleBackColor = true;
            // 
            // labelEquairingProcent
            //
            this.labelEquairingProcent.AutoSize = true;
            this.labelEquairingProcent.Location = new System.Drawing.Point(16, 24);
            this.labelEquairingProcent.Name = "labelEquairingProcent";
            this.labelEquairingProcent.Size = new System.Drawing.Size(115, 13);
            this.labelEquairingProcent.TabIndex = 0;
            this.labelEquairingProcent.Text = "Процент эквайринга:";
            // 
            // labelEncashmentProcent
            //
            this.labelEncashmentProcent.AutoSize = true;
            this.labelEncashmentProcent.Location = new System.Drawing.Point(16, 66);
            this.labelEncashmentProcent.Name = "labelEncashmentProcent";
            this.labelEncashmentProcent.Size = new System.Drawing.Size(116, 13);
            this.labelEncashmentProcent.TabIndex = 1;
            this.labelEncashmentProcent.Text = "Процент инкассации:";
            // 
            // ralraRexNumericBoxEquairingProcent
            //
            ralraRexNumericBoxEquairingProcent.BackColor = System.Drawing.Color.Yellow;
            ralraRexNumericBoxEquairingProcent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            ralraRexNumericBoxEquairingProcent.DecimalPlaces = 2;
            ralraRexNumericBoxEquairingProcent.DecimalSeparator = ',';
            ralraRexNumericBoxEquairingProcent.Location = new System.Drawing.Point(151, 27);
            ralraRexNumericBoxEquairingProcent.MaxLength = 6;
            ralraRexNumericBoxEquairingProcent.Name = "ralraRexNumericBoxEquairingProcent";
            ralraRexNumericBoxEquairingProcent.Nullable = false;
            ralraRexNumericBoxEquairingProcent.Positive = false;
            ralraRexNumericBoxEquairingProcent.Size = new System.Drawing.Size(100, 20);
            ralraRexNumericBoxEquairingProcent.TabIndex = 3;
            ralraRexNumericBoxEquairingProcent.Text = "0,00";
            ralraRexNumericBoxEquairingProcent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ralraRexNumericBoxEquairingProcent.ThousandSeparator = ' ';
            ralraRexNumericBoxEquairingProcent.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            ralraRexNumericBoxEquairingProcent.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // ralraRexNumericBoxEncashmentProcent
            //
            ralraRexNumericBoxEncashmentProcent.BackColor = System.Drawing.Color.Yellow;
            ralraRexNumericBoxEncashmentProcent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            ralraRexNumericBoxEncashmentProcent.DecimalPlaces = 2;
            ralraRexNumericBoxEncashmentProcent.DecimalSeparator = ',';
            ralraRexNumericBoxEncashmentProcent.Location = new System.Drawing.Point(151, 69);
            ralraRexNumericBoxEncashmentProcent.MaxLength = 6;
            ralraRexNumericBoxEncashmentProcent.Name = "ralraRexNumericBoxEncashmentProcent";
            ralraRexNumericBoxEncashmentProcent.Nullable = false;
            ralraRexNumericBoxEncashmentProcent.Positive = false;
            ralraRexNumericBoxEncashmentProcent.Size = new System.Drawing.Size(100, 20);
            ralraRexNumericBoxEncashmentProcent.TabIndex = 4;
            ralraRexNumericBoxEncashmentProcent.Text = "0,00";
            ralraRexNumericBoxEncashmentProcent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ralraRexNumericBoxEncashmentProcent.ThousandSeparator = ' ';
            ralraRexNumericBoxEncashmentProcent.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            ralraRexNumericBoxEncashmentProcent.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tpInternetOrderEmployee
            // 
            this.tpInternetOrderEmployee.Controls.Add(this.grdInternetOrderEmployee);
            this.tpInternetOrderEmployee.Controls.Add(this.flowLayoutPanel1);
            this.tpInternetOrderEmployee.Location = new System.Drawing.Point(4, 28);
            this.tpInternetOrderEmployee.Name = "tpInternetOrderEmployee";
            this.tpInternetOrderEmployee.Padding = new System.Windows.Forms.Padding(3);
            this.tpInternetOrderEmployee.Size = new System.Drawing.Size(926, 403);
            this.tpInternetOrderEmployee.TabIndex = 28;
            this.tpInternetOrderEmployee.Text = "Сотрудники";
            this.tpInternetOrderEmployee.UseVisualStyleBackColor = true;
            // 
            // grdInternetOrderEmployee
            // 
            this.grdInternetOrderEmployee.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.grdInternetOrderEmployee.DataSource = null;
            this.grdInternetOrderEmployee.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdInternetOrderEmployee.DoNotUseCustomRowHeader = false;            this.grdInternetOrderEmployee.Location = new System.Drawing.Point(3, 28);
            this.grdInternetOrderEmployee.Margin = new System.Windows.Forms.Padding(4);
            this.grdInternetOrderEmployee.Mnemocode = "INTERNET_ORDER_EMPLOYEE";
            this.grdInternetOrderEmployee.Name = "grdInternetOrderEmployee";
            this.grdInternetOrderEmployee.ObjectList = null;
            this.grdInternetOrderEmployee.SearchingEnabled = true;
            this.grdInternetOrderEmployee.Size = new System.Drawing.Size(920, 372);
            this.grdInternetOrderEmployee.SupportsSorting = true;
            this.grdInternetOrderEmployee.TabIndex = 14;
            this.grdInternetOrderEmployee.ContextMenuAddRow += new ralraRex.MetaData.Core.MetaGe.ContextMenuDelegate(this.grdInternetOrderEmployee_ContextMenuAddRow);
            this.grdInternetOrderEmployee.ContextMenuDelRow += new ralraRex.MetaData.Core.MetaGe.ContextMenuDelegate(this.grdInternetOrderEmployee_ContextMenuDelRow);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.btnAddEmployee);
            this.flowLayoutPanel1.Controls.Add(this.btnEditEmployee);
            this.flowLayoutPanel1.Controls.Add(this.btnRemoveEmployee);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(1);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(920, 25);
            this.flowLayoutPanel1.TabIndex = 13;
            // 
            // btnAddEmployee
            // 
            this.btnAddEmployee.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Добавить_16x16;
            this.btnAddEmployee.Location = new System.Drawing.Point(1, 1);
            this.btnAddEmployee.Margin = new System.Windows.Forms.Padding(1);
            this.btnAddEmployee.Name = "btnAddEmployee";
            this.btnAddEmployee.Size = new System.Drawing.Size(25, 24);
            this.btnAddEmployee.TabIndex = 10;
            this.btnAddEmployee.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAddEmployee.UseVisualStyleBackColor = true;
            this.btnAddEmployee.Click += new System.EventHandler(this.btnAddEmployee_Click);
            // 
            // btnEditEmployee
            // 
            this.btnEditEmployee.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Редактировать_16x16;
            this.btnEditEmployee.Location = new System.Drawing.Point(28, 1);
            this.btnEditEmployee.Margin = new System.Windows.Forms.Padding(1);
            this.btnEditEmployee.Name = "btnEditEmployee";
            this.btnEditEmployee.Size = new System.Drawing.Size(25, 24);
            this.btnEditEmployee.TabIndex = 11;
            this.btnEditEmployee.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnEditEmployee.UseVisualStyleBackColor = true;
            this.btnEditEmployee.Click += new System.EventHandler(this.btnEditEmployee_Click);
            // 
            // btnRemoveEmployee
            // 
            this.btnRemoveEmployee.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Удалить_16x16;
            this.btnRemoveEmployee.Location = new System.Drawing.Point(55, 1);
            this.btnRemoveEmployee.Margin = new System.Windows.Forms.Padding(1);
            this.btnRemoveEmployee.Name = "btnRemoveEmployee";
            this.btnRemoveEmployee.Size = new System.Drawing.Size(25, 24);
            this.btnRemoveEmployee.TabIndex = 12;
            this.btnRemoveEmployee.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRemoveEmployee.UseVisualStyleBackColor = true;
            this.btnRemoveEmployee.Click += new System.EventHandler(this.btnRemoveEmployee_Click); 
            // 
            // tpInternetOrderDP
            // 
            this.tpInternetOrderDP.Controls.Add(this.flowLayoutPanel2);
            this.tpInternetOrderDP.Controls.Add(this.grdInternetOrderDP);
            this.tpInternetOrderDP.Location = new System.Drawing.Point(4, 28);
            this.tpInternetOrderDP.Name = "tpInternetOrderDP";
            this.tpInternetOrderDP.Size = new System.Drawing.Size(926, 403);
            this.tpInternetOrderDP.TabIndex = 25;
            this.tpInternetOrderDP.Text = "ДП";
            this.tpInternetOrderDP.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.btnAddDP);
            this.flowLayoutPanel2.Controls.Add(this.btnRemoveDP);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(926, 25);
            this.flowLayoutPanel2.TabIndex = 12;
            // 
            // btnAddDP
            // 
            this.btnAddDP.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Добавить_16x16;
            this.btnAddDP.Location = new System.Drawing.Point(1, 1);
            this.btnAddDP.Margin = new System.Windows.Forms.Padding(1);
            this.btnAddDP.Name = "btnAddDP";
            this.btnAddDP.Size = new System.Drawing.Size(25, 24);
            this.btnAddDP.TabIndex = 10;
            this.btnAddDP.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAddDP.UseVisualStyleBackColor = true;
            this.btnAddDP.Click += new System.EventHandler(this.btnAddDP_Click);
            // 
            // btnRemoveDP
            // 
            this.btnRemoveDP.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Удалить_16x16;
            this.btnRemoveDP.Location = new System.Drawing.Point(28, 1);
            this.btnRemoveDP.Margin = new System.Windows.Forms.Padding(1);
            this.btnRemoveDP.Name = "btnRemoveDP";
            this.btnRemoveDP.Size = new System.Drawing.Size(25, 24);
            this.btnRemoveDP.TabIndex = 12;
            this.btnRemoveDP.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRemoveDP.UseVisualStyleBackColor = true;
            this.btnRemoveDP.Click += new System.EventHandler(this.btnRemoveDP_Click);
            // 
            // grdInternetOrderDP
            // 
            this.grdInternetOrderDP.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.grdInternetOrderDP.DataSource = null;
            this.grdInternetOrderDP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdInternetOrderDP.DoNotUseCustomRowHeader = false;            this.grdInternetOrderDP.Location = new System.Drawing.Point(0, 0);
            this.grdInternetOrderDP.Margin = new System.Windows.Forms.Padding(4);
            this.grdInternetOrderDP.Mnemocode = "INTERNET_ORDER_DP";
            this.grdInternetOrderDP.Name = "grdInternetOrderDP";
            this.grdInternetOrderDP.ObjectList = null;
            this.grdInternetOrderDP.SearchingEnabled = true;
            this.grdInternetOrderDP.Size = new System.Drawing.Size(926, 403);
            this.grdInternetOrderDP.SupportsSorting = true;
            this.grdInternetOrderDP.TabIndex = 0;
            this.grdInternetOrderDP.ContextMenuAddRow += new ralraRex.MetaData.Core.MetaGe.ContextMenuDelegate(this.grdInternetOrderDP_ContextMenuAddRow);
            this.grdInternetOrderDP.ContextMenuDelRow += new ralraRex.MetaData.Core.MetaGe.ContextMenuDelegate(this.grdInternetOrderDP_ContextMenuDelRow);
            // 
            // tabPageMotivation
            // 
            this.tabPageMotivation.Controls.Add(this.tableLayoutPanelMotivation);
            this.tabPageMotivation.Location = new System.Drawing.Point(4, 28);
            this.tabPageMotivation.Name = "tabPageMotivation";
            this.tabPageMotivation.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageMotivation.Size = new System.Drawing.Size(926, 403);
            this.tabPageMotivation.TabIndex = 29;
            this.tabPageMotivation.Text = "Мотивация";
            this.tabPageMotivation.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanelMotivation
            // 
            this.tableLayoutPanelMotivation.ColumnCount = 1;
            this.tableLayoutPanelMotivation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMotivation.Controls.Add(this.flowLayoutPanelMotivation, 0, 1);
            this.tableLayoutPanelMotivation.Controls.Add(this.tableLayoutPanel3, 0, 0);
            this.tableLayoutPanelMotivation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMotivation.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanelMotivation.Name = "tableLayoutPanelMotivation";
            this.tableLayoutPanelMotivation.RowCount = 2;
            this.tableLayoutPanelMotivation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 61.96474F));
            this.tableLayoutPanelMotivation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 38.03526F));
            this.tableLayoutPanelMotivation.Size = new System.Drawing.Size(920, 397);
            this.tableLayoutPanelMotivation.TabIndex = 5;
            // 
            // flowLayoutPanelMotivation
            // 
            this.flowLayoutPanelMotivation.AutoScroll = true;
            this.flowLayoutPanelMotivation.AutoSize = true;
            this.flowLayoutPanelMotivation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelMotivation.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanelMotivation.Location = new System.Drawing.Point(3, 249);
            this.flowLayoutPanelMotivation.Name = "flowLayoutPanelMotivation";
            this.flowLayoutPanelMotivation.Size = new System.Drawing.Size(914, 145);
            this.flowLayoutPanelMotivation.TabIndex = 6;
            this.flowLayoutPanelMotivation.WrapContents = false;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49.37611F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.62389F));
            this.tableLayoutPanel3.Controls.Add(this.labelSkipProfitCheckType, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.gbMotivationInternetOrder, 0, 4);
            this.tableLayoutPanel3.Controls.Add(this.panel3, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.panel1, 1, 3);
            this.tableLayoutPanel3.Controls.Add(this.panel2, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.labelBonusDefaultVariant, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.label44, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.cbBonusRegCardMyHealth, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.numBoxBonusRegCardMyHealth, 1, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 5;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 129F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(914, 240);
            this.tableLayoutPanel3.TabIndex = 7;
            // 
            // labelSkipProfitCheckType
            // 
            this.labelSkipProfitCheckType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelSkipProfitCheckType.AutoSize = true;
            this.labelSkipProfitCheckType.Location = new System.Drawing.Point(6, 35);
            this.labelSkipProfitCheckType.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
            this.labelSkipProfitCheckType.Name = "labelSkipProfitCheckType";
            this.labelSkipProfitCheckType.Size = new System.Drawing.Size(179, 13);
            this.labelSkipProfitCheckType.TabIndex = 17;
            this.labelSkipProfitCheckType.Text = "Вариант учета упущенной выгоды";
            this.labelSkipProfitCheckType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbMotivationInternetOrder
            // 
            this.tableLayoutPanel3.SetColumnSpan(this.gbMotivationInternetOrder, 2);
            this.gbMotivationInternetOrder.Controls.Add(this.tableLayoutPanelMotivationInternetOrder);
            this.gbMotivationInternetOrder.Controls.Add(this.cbMotivationActiveInternetOrder);
            this.gbMotivationInternetOrder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMotivationInternetOrder.Location = new System.Drawing.Point(3, 115);
            this.gbMotivationInternetOrder.Name = "gbMotivationInternetOrder";
            this.gbMotivationInternetOrder.Size = new System.Drawing.Size(908, 123);
            this.gbMotivationInternetOrder.TabIndex = 16;
            this.gbMotivationInternetOrder.TabStop = false;
            this.gbMotivationInternetOrder.Text = "                                                              ";
            // 
            // tableLayoutPanelMotivationInternetOrder
            // 
            this.tableLayoutPanelMotivationInternetOrder.ColumnCount = 2;
            this.tableLayoutPanelMotivationInternetOrder.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49.36248F));
            this.tableLayoutPanelMotivationInternetOrder.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.63752F));
            this.tableLayoutPanelMotivationInternetOrder.Controls.Add(this.cbMotivationActiveAddSaleInternetOrder, 0, 3);
            this.tableLayoutPanelMotivationInternetOrder.Controls.Add(this.panel4, 1, 3);
            this.tableLayoutPanelMotivationInternetOrder.Controls.Add(this.label56, 0, 2);
            this.tableLayoutPanelMotivationInternetOrder.Controls.Add(this.label55, 0, 1);
            this.tableLayoutPanelMotivationInternetOrder.Controls.Add(this.label54, 0, 0);
            this.tableLayoutPanelMotivationInternetOrder.Controls.Add(this.nbSumPremiumInternetOrder, 1, 2);
            this.tableLayoutPanelMotivationInternetOrder.Controls.Add(this.nbSumPenaltyInternetOrder, 1, 1);
            this.tableLayoutPanelMotivationInternetOrder.Controls.Add(this.nbPeriodReglBuildInternetOrder, 1, 0);
            this.tableLayoutPanelMotivationInternetOrder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMotivationInternetOrder.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanelMotivationInternetOrder.Name = "tableLayoutPanelMotivationInternetOrder";
            this.tableLayoutPanelMotivationInternetOrder.RowCount = 4;
            this.tableLayoutPanelMotivationInternetOrder.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelMotivationInternetOrder.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelMotivationInternetOrder.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanelMotivationInternetOrder.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanelMotivationInternetOrder.Size = new System.Drawing.Size(902, 104);
            this.tableLayoutPanelMotivationInternetOrder.TabIndex = 16;
            // 
            // cbMotivationActiveAddSaleInternetOrder
            // 
            this.cbMotivationActiveAddSaleInternetOrder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbMotivationActiveAddSaleInternetOrder.Location = new System.Drawing.Point(7, 77);
            this.cbMotivationActiveAddSaleInternetOrder.Margin = new System.Windows.Forms.Padding(7, 3, 3, 3);
            this.cbMotivationActiveAddSaleInternetOrder.Name = "cbMotivationActiveAddSaleInternetOrder";
            this.cbMotivationActiveAddSaleInternetOrder.Size = new System.Drawing.Size(435, 24);
            this.cbMotivationActiveAddSaleInternetOrder.TabIndex = 20;
            this.cbMotivationActiveAddSaleInternetOrder.Text = "Мотивация за доп. продажу";
            this.cbMotivationActiveAddSaleInternetOrder.UseVisualStyleBackColor = true;
            this.cbMotivationActiveAddSaleInternetOrder.CheckedChanged += new System.EventHandler(this.cbMotivationActiveAddSaleInternetOrder_CheckedChanged);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.comboBoxBonusUnitAddSaleInternetOrder);
            this.panel4.Controls.Add(this.nbBonusAddSaleInternetOrder);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(448, 77);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(451, 24);
            this.panel4.TabIndex = 19;
            // 
            // comboBoxBonusUnitAddSaleInternetOrder
            // 
            this.comboBoxBonusUnitAddSaleInternetOrder.Dock = System.Windows.Forms.DockStyle.Right;
            this.comboBoxBonusUnitAddSaleInternetOrder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBonusUnitAddSaleInternetOrder.FormattingEnabled = true;
            this.comboBoxBonusUnitAddSaleInternetOrder.ItemHeight = 13;
            this.comboBoxBonusUnitAddSaleInternetOrder.Location = new System.Drawing.Point(279, 0);
            this.comboBoxBonusUnitAddSaleInternetOrder.Name = "comboBoxBonusUnitAddSaleInternetOrder";
            this.comboBoxBonusUnitAddSaleInternetOrder.Size = new System.Drawing.Size(172, 21);
            this.comboBoxBonusUnitAddSaleInternetOrder.TabIndex = 20;
            // 
            // nbBonusAddSaleInternetOrder
            // 
            this.nbBonusAddSaleInternetOrder.BackColor = System.Drawing.Color.Yellow;
            this.nbBonusAddSaleInternetOrder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbBonusAddSaleInternetOrder.DecimalPlaces = 0;
            this.nbBonusAddSaleInternetOrder.DecimalSeparator = ',';
            this.nbBonusAddSaleInternetOrder.Dock = System.Windows.Forms.DockStyle.Left;
            this.nbBonusAddSaleInternetOrder.Location = new System.Drawing.Point(0, 0);
            this.nbBonusAddSaleInternetOrder.MaxLength = 4;
            this.nbBonusAddSaleInternetOrder.Name = "nbBonusAddSaleInternetOrder";
            this.nbBonusAddSaleInternetOrder.Nullable = false;
            this.nbBonusAddSaleInternetOrder.Positive = true;
            this.nbBonusAddSaleInternetOrder.Size = new System.Drawing.Size(100, 20);
            this.nbBonusAddSaleInternetOrder.TabIndex = 19;
            this.nbBonusAddSaleInternetOrder.Text = "0";
            this.nbBonusAddSaleInternetOrder.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbBonusAddSaleInternetOrder.ThousandSeparator = ' ';
            this.nbBonusAddSaleInternetOrder.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbBonusAddSaleInternetOrder.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label56
            // 
            this.label56.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(3, 55);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(108, 13);
            this.label56.TabIndex = 18;
            this.label56.Text = "Сумма премии (руб)";
            this.label56.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label55
            // 
            this.label55.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point(3, 31);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(109, 13);
            this.label55.TabIndex = 17;
            this.label55.Text = "Сумма штрафа (руб)";
            this.label55.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label54
            // 
            this.label54.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(3, 6);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(183, 13);
            this.label54.TabIndex = 16;
            this.label54.Text = "Регламентное время сборки (мин)";
            this.label54.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nbSumPremiumInternetOrder
            // 
            this.nbSumPremiumInternetOrder.BackColor = System.Drawing.Color.Yellow;
            this.nbSumPremiumInternetOrder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbSumPremiumInternetOrder.DecimalPlaces = 2;
            this.nbSumPremiumInternetOrder.DecimalSeparator = ',';
            this.nbSumPremiumInternetOrder.Dock = System.Windows.Forms.DockStyle.Left;
            this.nbSumPremiumInternetOrder.Location = new System.Drawing.Point(448, 53);
            this.nbSumPremiumInternetOrder.MaxLength = 8;
            this.nbSumPremiumInternetOrder.Name = "nbSumPremiumInternetOrder";
            this.nbSumPremiumInternetOrder.Nullable = false;
            this.nbSumPremiumInternetOrder.Positive = true;
            this.nbSumPremiumInternetOrder.Size = new System.Drawing.Size(100, 20);
            this.nbSumPremiumInternetOrder.TabIndex = 15;
            this.nbSumPremiumInternetOrder.Text = "0,00";
            this.nbSumPremiumInternetOrder.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbSumPremiumInternetOrder.ThousandSeparator = ' ';
            this.nbSumPremiumInternetOrder.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbSumPremiumInternetOrder.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // nbSumPenaltyInternetOrder
            // 
            this.nbSumPenaltyInternetOrder.BackColor = System.Drawing.Color.Yellow;
            this.nbSumPenaltyInternetOrder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbSumPenaltyInternetOrder.DecimalPlaces = 2;
            this.nbSumPenaltyInternetOrder.DecimalSeparator = ',';
            this.nbSumPenaltyInternetOrder.Dock = System.Windows.Forms.DockStyle.Left;
            this.nbSumPenaltyInternetOrder.Location = new System.Drawing.Point(448, 28);
            this.nbSumPenaltyInternetOrder.MaxLength = 8;
            this.nbSumPenaltyInternetOrder.Name = "nbSumPenaltyInternetOrder";
            this.nbSumPenaltyInternetOrder.Nullable = false;
            this.nbSumPenaltyInternetOrder.Positive = true;
            this.nbSumPenaltyInternetOrder.Size = new System.Drawing.Size(100, 20);
            this.nbSumPenaltyInternetOrder.TabIndex = 14;
            this.nbSumPenaltyInternetOrder.Text = "0,00";
            this.nbSumPenaltyInternetOrder.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbSumPenaltyInternetOrder.ThousandSeparator = ' ';
            this.nbSumPenaltyInternetOrder.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbSumPenaltyInternetOrder.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // nbPeriodReglBuildInternetOrder
            // 
            this.nbPeriodReglBuildInternetOrder.BackColor = System.Drawing.Color.Yellow;
            this.nbPeriodReglBuildInternetOrder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbPeriodReglBuildInternetOrder.DecimalPlaces = 0;
            this.nbPeriodReglBuildInternetOrder.DecimalSeparator = ',';
            this.nbPeriodReglBuildInternetOrder.Dock = System.Windows.Forms.DockStyle.Left;
            this.nbPeriodReglBuildInternetOrder.Location = new System.Drawing.Point(448, 3);
            this.nbPeriodReglBuildInternetOrder.MaxLength = 4;
            this.nbPeriodReglBuildInternetOrder.Name = "nbPeriodReglBuildInternetOrder";
            this.nbPeriodReglBuildInternetOrder.Nullable = false;
            this.nbPeriodReglBuildInternetOrder.Positive = true;
            this.nbPeriodReglBuildInternetOrder.Size = new System.Drawing.Size(100, 20);
            this.nbPeriodReglBuildInternetOrder.TabIndex = 13;
            this.nbPeriodReglBuildInternetOrder.Text = "30";
            this.nbPeriodReglBuildInternetOrder.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbPeriodReglBuildInternetOrder.ThousandSeparator = ' ';
            this.nbPeriodReglBuildInternetOrder.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbPeriodReglBuildInternetOrder.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // cbMotivationActiveInternetOrder
            // 
            this.cbMotivationActiveInternetOrder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbMotivationActiveInternetOrder.Location = new System.Drawing.Point(3, -1);
            this.cbMotivationActiveInternetOrder.Margin = new System.Windows.Forms.Padding(7, 3, 3, 3);
            this.cbMotivationActiveInternetOrder.Name = "cbMotivationActiveInternetOrder";
            this.cbMotivationActiveInternetOrder.Size = new System.Drawing.Size(560, 19);
            this.cbMotivationActiveInternetOrder.TabIndex = 15;
            this.cbMotivationActiveInternetOrder.Text = "Мотивация по интернет-заказам";
            this.cbMotivationActiveInternetOrder.UseVisualStyleBackColor = true;
            this.cbMotivationActiveInternetOrder.CheckedChanged += new System.EventHandler(this.cbMotivationActiveInternetOrder_CheckedChanged);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.comboBoxSkipProfitCheckType);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(454, 31);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(457, 22);
            this.panel3.TabIndex = 14;
            // 
            // comboBoxSkipProfitCheckType
            // 
            this.comboBoxSkipProfitCheckType.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxSkipProfitCheckType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSkipProfitCheckType.FormattingEnabled = true;
            this.comboBoxSkipProfitCheckType.Location = new System.Drawing.Point(0, 0);
            this.comboBoxSkipProfitCheckType.Name = "comboBoxSkipProfitCheckType";
            this.comboBoxSkipProfitCheckType.Size = new System.Drawing.Size(373, 21);
            this.comboBoxSkipProfitCheckType.TabIndex = 10;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.comboBoxBonusDefaultVariant);
        }
    }
}
