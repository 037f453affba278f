#region Using

using ralraRex.ActRevaluation2.Client.RevaluationRequest.Client;
using ralraRex.CommonEx.Controls;
using ralraRex.Dictionary.Client.RevaluationReason;

#endregion

namespace ralraRex.ActRevaluation2.Client
{
    partial class ActRevaluation2Form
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
            this.tcMain = new System.Windows.Forms.TabControl();
            this.tpDoc = new System.Windows.Forms.TabPage();
            this.revaluationReasonSelector = new ralraRex.Dictionary.Client.RevaluationReason.RevaluationReasonSelector();
            this.mpsRevaluationRequest = new ralraRex.ActRevaluation2.Client.RevaluationRequest.Client.RevaluationRequestSelect();
            this.label13 = new System.Windows.Forms.Label();
            this.chkNewBarcode = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.pricingModelSelect = new ralraRex.Pricing.Client.UCPricingModelSelect();
            this.seDocBase = new ralraRex.CommonEx.Controls.BaseDocumentSelect();
            this.label5 = new System.Windows.Forms.Label();
            this.bRecalc = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.dtpDate = new ralraRex.MetaData.Controls.DateControl();
            this.beNumber = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.storeContractor = new ralraRex.CommonEx.Controls.StoreContractor();
            this.label1 = new System.Windows.Forms.Label();
            this.tpAdditional = new System.Windows.Forms.TabPage();
            this.teComment = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.scStoreTo = new ralraRex.CommonEx.Controls.StoreContractor();
            this.chkMovementNewBarcode = new System.Windows.Forms.CheckBox();
            this.tecItems = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.searchPanel = new ralraRex.Client.Core.Controls.ralraRexSearchPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lOptPrice = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.nbRetailSumVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label10 = new System.Windows.Forms.Label();
            this.nbRetailVatSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label11 = new System.Windows.Forms.Label();
            this.nbRetailSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label8 = new System.Windows.Forms.Label();
            this.nbSupplierSumVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label7 = new System.Windows.Forms.Label();
            this.nbSupplierVatSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label6 = new System.Windows.Forms.Label();
            this.nbSupplierSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.bActions = new System.Windows.Forms.Button();
            this.pBottom.SuspendLayout();
            this.tcMain.SuspendLayout();
            this.tpDoc.SuspendLayout();
            this.tpAdditional.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(655, 3);
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(730, 3);
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(580, 3);
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.bActions);
            this.pBottom.Controls.SetChildIndex(this.bCancel, 0);
            this.pBottom.Controls.SetChildIndex(this.bOK, 0);
            this.pBottom.Controls.SetChildIndex(this.bSave, 0);
            this.pBottom.Controls.SetChildIndex(this.bNext, 0);
            this.pBottom.Controls.SetChildIndex(this.bPrev, 0);
            this.pBottom.Controls.SetChildIndex(this.bActions, 0);
            this.pBottom.Location = new System.Drawing.Point(0, 438);
            this.pBottom.Size = new System.Drawing.Size(808,29);
            // 
            // bPrev
            // 
            this.bPrev.Location = new System.Drawing.Point(412, 3);
            // 
            // bNext
            // 
            this.bNext.Location = new System.Drawing.Point(496, 3);
            // 
            // tcMain
            // 
            this.tcMain.Controls.Add(this.tpDoc);
            this.tcMain.Controls.Add(this.tpAdditional);
            this.tcMain.Controls.Add(this.tabPage1);
            this.tcMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.tcMain.Location = new System.Drawing.Point(0, 0);
            this.tcMain.Name = "tcMain";
            this.tcMain.SelectedIndex = 0;
            this.tcMain.Size = new System.Drawing.Size(808, 149);
            this.tcMain.TabIndex = 2;
            // 
            // tpDoc
            // 
            this.tpDoc.Controls.Add(this.revaluationReasonSelector);
            this.tpDoc.Controls.Add(this.mpsRevaluationRequest);
            this.tpDoc.Controls.Add(this.label13);
            this.tpDoc.Controls.Add(this.chkNewBarcode);
            this.tpDoc.Controls.Add(this.label12);
            this.tpDoc.Controls.Add(this.pricingModelSelect);
            this.tpDoc.Controls.Add(this.seDocBase);
            this.tpDoc.Controls.Add(this.label5);
            this.tpDoc.Controls.Add(this.bRecalc);
            this.tpDoc.Controls.Add(this.label3);
            this.tpDoc.Controls.Add(this.dtpDate);
            this.tpDoc.Controls.Add(this.beNumber);
            this.tpDoc.Controls.Add(this.label2);
            this.tpDoc.Controls.Add(this.storeContractor);
            this.tpDoc.Controls.Add(this.label1);
            this.tpDoc.Location = new System.Drawing.Point(4, 22);
            this.tpDoc.Name = "tpDoc";
            this.tpDoc.Padding = new System.Windows.Forms.Padding(3);
            this.tpDoc.Size = new System.Drawing.Size(800, 123);
            this.tpDoc.TabIndex = 0;
            this.tpDoc.Text = "Документ";
            this.tpDoc.UseVisualStyleBackColor = true;
            // 
            // revaluationReasonSelector
            // 
            this.revaluationReasonSelector.ClearTextOnValidatingIfValueIsEmpty = true;
            this.revaluationReasonSelector.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.AnyPart;
            this.revaluationReasonSelector.FocusAfterSelectEntity = true;
            this.revaluationReasonSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.revaluationReasonSelector.Location = new System.Drawing.Point(479, 74);
            this.revaluationReasonSelector.Name = "revaluationReasonSelector";
            this.revaluationReasonSelector.PluginMnemocode = "REVALUATION_REASON";
            this.revaluationReasonSelector.ReadOnly = true;
            this.revaluationReasonSelector.SelectNextControlAfterSelectEntity = false;
            this.revaluationReasonSelector.Size = new System.Drawing.Size(313, 20);
            this.revaluationReasonSelector.TabIndex = 27;
            this.revaluationReasonSelector.UseEnterToOpenPlugin = true;
            this.revaluationReasonSelector.UseSpaceToOpenPlugin = true;
            // 
            // mpsRevaluationRequest
            // 
            this.mpsRevaluationRequest.ClearTextOnValidatingIfValueIsEmpty = true;
            this.mpsRevaluationRequest.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.AnyPart;
            this.mpsRevaluationRequest.FocusAfterSelectEntity = true;
            this.mpsRevaluationRequest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.mpsRevaluationRequest.Location = new System.Drawing.Point(138, 9);
            this.mpsRevaluationRequest.Name = "mpsRevaluationRequest";
            this.mpsRevaluationRequest.PluginMnemocode = "REVALUATION_REQUEST";
            this.mpsRevaluationRequest.RequestType = null;
            this.mpsRevaluationRequest.SelectNextControlAfterSelectEntity = false;
            this.mpsRevaluationRequest.Size = new System.Drawing.Size(221, 20);
            this.mpsRevaluationRequest.TabIndex = 26;
            this.mpsRevaluationRequest.UseEnterToOpenPlugin = true;
            this.mpsRevaluationRequest.UseSpaceToOpenPlugin = true;
            this.mpsRevaluationRequest.BeforePluginShow += new System.ComponentModel.CancelEventHandler(this.mpsRevaluationRequest_BeforePluginShow);
            this.mpsRevaluationRequest.ValueChanged += new System.EventHandler(this.mpsRevaluationRequest_ValueChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(8, 12);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(124, 13);
            this.label13.TabIndex = 25;
            this.label13.Text = "Заявка на переоценку:";
            // 
            // chkNewBarcode
            // 
            this.chkNewBarcode.AutoSize = true;
            this.chkNewBarcode.Location = new System.Drawing.Point(640, 100);
            this.chkNewBarcode.Name = "chkNewBarcode";
            this.chkNewBarcode.Size = new System.Drawing.Size(152, 17);
            this.chkNewBarcode.TabIndex = 24;
            this.chkNewBarcode.Text = "Формировать новый ШК";
            this.chkNewBarcode.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(365, 77);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(116, 13);
            this.label12.TabIndex = 23;
            this.label12.Text = "Причина переоценки:";
            // 
            // pricingModelSelect
            // 
            this.pricingModelSelect.BackColor = System.Drawing.SystemColors.Window;
            this.pricingModelSelect.ClearTextOnValidatingIfValueIsEmpty = true;
            this.pricingModelSelect.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.AnyPart;
            this.pricingModelSelect.FocusAfterSelectEntity = true;
            this.pricingModelSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.pricingModelSelect.Location = new System.Drawing.Point(365, 48);
            this.pricingModelSelect.Name = "pricingModelSelect";
            this.pricingModelSelect.PluginMnemocode = "PRICING_PRICING_MODEL";
            this.pricingModelSelect.SelectNextControlAfterSelectEntity = false;
            this.pricingModelSelect.Size = new System.Drawing.Size(315, 20);
            this.pricingModelSelect.TabIndex = 0;
            this.pricingModelSelect.UseEnterToOpenPlugin = true;
            this.pricingModelSelect.UseSpaceToOpenPlugin = true;
            this.pricingModelSelect.ValueChanging += new ralraRex.CommonEx.Controls.ValueChangingEventHandler(this.pricingModelSelect_ValueChanging);
            this.pricingModelSelect.BeforePluginShow += new System.ComponentModel.CancelEventHandler(this.pricingModelSelect_BeforePluginShow);
            this.pricingModelSelect.ValueChanged += new System.EventHandler(this.pricingModelSelect_OnValueChanged);
            // 
            // seDocBase
            // 
            this.seDocBase.BackColor = System.Drawing.SystemColors.Window;
            this.seDocBase.ClearTextOnValidatingIfValueIsEmpty = true;
            this.seDocBase.DocumentTypes = null;
            this.seDocBase.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.AnyPart;
            this.seDocBase.FocusAfterSelectEntity = true;
            this.seDocBase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.seDocBase.Location = new System.Drawing.Point(130, 96);
            this.seDocBase.Name = "seDocBase";
            this.seDocBase.PluginMnemocode = null;
            this.seDocBase.ReadOnly = true;
            this.seDocBase.SelectNextControlAfterSelectEntity = false;
            this.seDocBase.Size = new System.Drawing.Size(351, 20);
            this.seDocBase.TabIndex = 21;
            this.seDocBase.TabStop = false;
            this.seDocBase.UseEnterToOpenPlugin = true;
            this.seDocBase.UseSpaceToOpenPlugin = true;
            this.seDocBase.BeforePluginShow += new System.EventHandler<ralraRex.CommonEx.Controls.BaseDocumentSelectBeforePluginShowCancelEventArgs>(this.seDocBase_BeforePluginShow);
            this.seDocBase.ValueChanged += new System.EventHandler<ralraRex.CommonEx.Controls.BaseDocumentSelectValuesChangedEventArgs>(this.seDocBase_ValueChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 99);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(118, 13);
            this.label5.TabIndex = 20;
            this.label5.Text = "Документ основание:";
            // 
            // bRecalc
            // 
            this.bRecalc.Location = new System.Drawing.Point(683, 47);
            this.bRecalc.Name = "bRecalc";
            this.bRecalc.Size = new System.Drawing.Size(109, 21);
            this.bRecalc.TabIndex = 19;
            this.bRecalc.TabStop = false;
            this.bRecalc.Text = "Пересчитать(F5)";
            this.bRecalc.UseVisualStyleBackColor = true;
            this.bRecalc.Click += new System.EventHandler(this.bRecalc_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(364, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(44, 13);
            this.label3.TabIndex = 18;
            this.label3.Text = "Номер:";
            // 
            // dtpDate
            // 
            this.dtpDate.BackColor = System.Drawing.SystemColors.Window;
            this.dtpDate.Checked = true;
            this.dtpDate.DefaultDay = 10;
            this.dtpDate.DefaultMonth = 1;
            this.dtpDate.DefaultYear = 2008;
            this.dtpDate.ErrorColor = System.Drawing.Color.Red;
            this.dtpDate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dtpDate.Location = new System.Drawing.Point(650, 9);
            this.dtpDate.Mask = "00/00/0000";
            this.dtpDate.MaxDate = new System.DateTime(((long)(0)));
            this.dtpDate.MinDate = new System.DateTime(((long)(0)));
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.NormalColor = System.Drawing.SystemColors.Window;
            this.dtpDate.Size = new System.Drawing.Size(142, 20);
            this.dtpDate.TabIndex = 17;
            this.dtpDate.Text = "05072006";
            this.dtpDate.Value = new System.DateTime(2006, 7, 5, 0, 0, 0, 0);
            this.dtpDate.ValueChanged += new System.EventHandler(this.dtpDate_ValueChanged);
            // 
            // beNumber
            // 
            this.beNumber.BackColor = System.Drawing.SystemColors.Window;
            this.beNumber.Location = new System.Drawing.Point(414, 9);
            this.beNumber.Name = "beNumber";
            this.beNumber.ReadOnly = true;
            this.beNumber.Size = new System.Drawing.Size(188, 20);
            this.beNumber.TabIndex = 16;
            this.beNumber.TabStop = false;
            this.beNumber.EnabledChanged += new System.EventHandler(this.beNumber_EnabledChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(365, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(142, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "Модель ценообразования:";
            // 
            // storeContractor
            // 
            this.storeContractor.ClosePlugin = false;
            this.storeContractor.ContractorId = null;
            this.storeContractor.DocumentTypeId = 13;
            this.storeContractor.Location = new System.Drawing.Point(3, 40);
            this.storeContractor.Name = "storeContractor";
            this.storeContractor.NotContractorId = null;
            this.storeContractor.Size = new System.Drawing.Size(356, 50);
            this.storeContractor.StoreTypeCheckMode = ralraRex.CommonEx.StoreTypeCheckMode.StoreType;
            this.storeContractor.TabIndex = 2;
            this.storeContractor.TabStop = false;
            this.storeContractor.UsingOnlyMyStores = false;
            this.storeContractor.ValueChanged += new System.EventHandler(this.storeContractor_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(608, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Дата:";
            // 
            // tpAdditional
            // 
            this.tpAdditional.Controls.Add(this.teComment);
            this.tpAdditional.Controls.Add(this.label4);
            this.tpAdditional.Location = new System.Drawing.Point(4, 22);
            this.tpAdditional.Name = "tpAdditional";
            this.tpAdditional.Padding = new System.Windows.Forms.Padding(3);
            this.tpAdditional.Size = new System.Drawing.Size(800, 123);
            this.tpAdditional.TabIndex = 1;
            this.tpAdditional.Text = "Дополнительно";
            this.tpAdditional.UseVisualStyleBackColor = true;
            // 
            // teComment
            // 
            this.teComment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.teComment.Location = new System.Drawing.Point(3, 16);
            this.teComment.Multiline = true;
            this.teComment.Name = "teComment";
            this.teComment.Size = new System.Drawing.Size(794, 104);
            this.teComment.TabIndex = 20;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Top;
            this.label4.Location = new System.Drawing.Point(3, 3);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 13);
            this.label4.TabIndex = 19;
            this.label4.Text = "Комментарий:";
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(800, 123);
            this.tabPage1.TabIndex = 2;
            this.tabPage1.Text = "Перемещение";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.scStoreTo);
            this.groupBox1.Controls.Add(this.chkMovementNewBarcode);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(794, 117);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Склад куда";
            // 
            // scStoreTo
            // 
            this.scStoreTo.ClosePlugin = false;
            this.scStoreTo.ContractorId = null;
            this.scStoreTo.DocumentTypeId = 8;
            this.scStoreTo.Location = new System.Drawing.Point(6, 19);
            this.scStoreTo.Name = "scStoreTo";
            this.scStoreTo.NotContractorId = null;
            this.scStoreTo.Size = new System.Drawing.Size(356, 50);
            this.scStoreTo.StoreTypeCheckMode = ralraRex.CommonEx.StoreTypeCheckMode.NotStockRobot;
            this.scStoreTo.TabIndex = 3;
            this.scStoreTo.TabStop = false;
            this.scStoreTo.UsingOnlyMyStores = false;
            this.scStoreTo.BeforePluginShow += new ralraRex.CommonEx.Controls.StoreContractor.BeforePluginShowDelegate(this.scStoreTo_BeforePluginShow);
            this.scStoreTo.ValueChanged += new System.EventHandler(this.scStoreTo_ValueChanged);
            // 
            // chkMovementNewBarcode
            // 
            this.chkMovementNewBarcode.AutoSize = true;
            this.chkMovementNewBarcode.Location = new System.Drawing.Point(6, 73);
            this.chkMovementNewBarcode.Name = "chkMovementNewBarcode";
            this.chkMovementNewBarcode.Size = new System.Drawing.Size(152, 17);
            this.chkMovementNewBarcode.TabIndex = 0;
            this.chkMovementNewBarcode.Text = "Формировать новый ШК";
            this.chkMovementNewBarcode.UseVisualStyleBackColor = true;
            // 
            // tecItems
            // 
            this.tecItems.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.tecItems.DataSource = null;
            this.tecItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecItems.Location = new System.Drawing.Point(0, 175);
            this.tecItems.Mnemocode = "ACT_REVALUATION2_ITEMS";
            this.tecItems.Name = "tecItems";
            this.tecItems.ObjectList = null;
            this.tecItems.SearchingEnabled = true;
            this.tecItems.Size = new System.Drawing.Size(808, 198);
            this.tecItems.TabIndex = 3;
            // 
            // searchPanel
            // 
            this.searchPanel.AutoSize = true;
            this.searchPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.searchPanel.ExcludeGoodsNotForSale = false;
            this.searchPanel.KizPresenter = null;
            this.searchPanel.Location = new System.Drawing.Point(0, 149);
            this.searchPanel.MaximumSize = new System.Drawing.Size(0, 26);
            this.searchPanel.MinimumSize = new System.Drawing.Size(0, 26);
            this.searchPanel.Name = "searchPanel";
            this.searchPanel.SearchPlugin = ralraRex.Client.Core.Controls.SearchPlugin.GoodsSearch;
            this.searchPanel.ShowNotFound = true;
            this.searchPanel.Size = new System.Drawing.Size(808, 26);
            this.searchPanel.TabIndex = 4;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lOptPrice);
            this.panel2.Controls.Add(this.label9);
            this.panel2.Controls.Add(this.nbRetailSumVat);
            this.panel2.Controls.Add(this.label10);
            this.panel2.Controls.Add(this.nbRetailVatSum);
            this.panel2.Controls.Add(this.label11);
            this.panel2.Controls.Add(this.nbRetailSum);
            this.panel2.Controls.Add(this.label8);
            this.panel2.Controls.Add(this.nbSupplierSumVat);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.nbSupplierVatSum);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.nbSupplierSum);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 373);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(808, 65);
            this.panel2.TabIndex = 6;
            // 
            // lOptPrice
            // 
            this.lOptPrice.ForeColor = System.Drawing.Color.Red;
            this.lOptPrice.Location = new System.Drawing.Point(4, 8);
            this.lOptPrice.Name = "lOptPrice";
            this.lOptPrice.Size = new System.Drawing.Size(177, 44);
            this.lOptPrice.TabIndex = 40;
            this.lOptPrice.Text = "Этот документ переоценивает доступное количество";
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(587, 36);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(107, 13);
            this.label9.TabIndex = 39;
            this.label9.Text = "Сумма розн. с НДС";
            // 
            // nbRetailSumVat
            // 
            this.nbRetailSumVat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nbRetailSumVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbRetailSumVat.DecimalPlaces = 2;
            this.nbRetailSumVat.DecimalSeparator = '.';
            this.nbRetailSumVat.Location = new System.Drawing.Point(701, 32);
            this.nbRetailSumVat.MaxLength = 18;
            this.nbRetailSumVat.Name = "nbRetailSumVat";
            this.nbRetailSumVat.Nullable = false;
            this.nbRetailSumVat.Positive = true;
            this.nbRetailSumVat.ReadOnly = true;
            this.nbRetailSumVat.Size = new System.Drawing.Size(95, 20);
            this.nbRetailSumVat.TabIndex = 38;
            this.nbRetailSumVat.TabStop = false;
            this.nbRetailSumVat.Text = "0.00";
            this.nbRetailSumVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbRetailSumVat.ThousandSeparator = ' ';
            this.nbRetailSumVat.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbRetailSumVat.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label10
            // 
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(383, 36);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(98, 13);
            this.label10.TabIndex = 37;
            this.label10.Text = "Сумма НДС розн.";
            // 
            // nbRetailVatSum
            // 
            this.nbRetailVatSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nbRetailVatSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbRetailVatSum.DecimalPlaces = 2;
            this.nbRetailVatSum.DecimalSeparator = '.';
            this.nbRetailVatSum.Location = new System.Drawing.Point(487, 32);
            this.nbRetailVatSum.MaxLength = 18;
            this.nbRetailVatSum.Name = "nbRetailVatSum";
            this.nbRetailVatSum.Nullable = false;
            this.nbRetailVatSum.Positive = true;
            this.nbRetailVatSum.ReadOnly = true;
            this.nbRetailVatSum.Size = new System.Drawing.Size(95, 20);
            this.nbRetailVatSum.TabIndex = 36;
            this.nbRetailVatSum.TabStop = false;
            this.nbRetailVatSum.Text = "0.00";
            this.nbRetailVatSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbRetailVatSum.ThousandSeparator = ' ';
            this.nbRetailVatSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbRetailVatSum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label11
            // 
            this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(206, 34);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(71, 13);
            this.label11.TabIndex = 35;
            this.label11.Text = "Сумма розн.";
            // 
            // nbRetailSum
            // 
            this.nbRetailSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nbRetailSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbRetailSum.DecimalPlaces = 2;
            this.nbRetailSum.DecimalSeparator = '.';
            this.nbRetailSum.Location = new System.Drawing.Point(283, 32);
            this.nbRetailSum.MaxLength = 18;
            this.nbRetailSum.Name = "nbRetailSum";
            this.nbRetailSum.Nullable = false;
            this.nbRetailSum.Positive = true;
            this.nbRetailSum.ReadOnly = true;
            this.nbRetailSum.Size = new System.Drawing.Size(95, 20);
            this.nbRetailSum.TabIndex = 34;
            this.nbRetailSum.TabStop = false;
            this.nbRetailSum.Text = "0.00";
            this.nbRetailSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbRetailSum.ThousandSeparator = ' ';
            this.nbRetailSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbRetailSum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label8
            // 
            this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(589, 10);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(106, 13);
            this.label8.TabIndex = 33;
            this.label8.Text = "Сумма пост. с НДС";
            // 
            // nbSupplierSumVat
            // 
            this.nbSupplierSumVat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nbSupplierSumVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbSupplierSumVat.DecimalPlaces = 2;
            this.nbSupplierSumVat.DecimalSeparator = '.';
            this.nbSupplierSumVat.Location = new System.Drawing.Point(701, 6);
            this.nbSupplierSumVat.MaxLength = 18;
            this.nbSupplierSumVat.Name = "nbSupplierSumVat";
            this.nbSupplierSumVat.Nullable = false;
            this.nbSupplierSumVat.Positive = true;
            this.nbSupplierSumVat.ReadOnly = true;
            this.nbSupplierSumVat.Size = new System.Drawing.Size(95, 20);
            this.nbSupplierSumVat.TabIndex = 32;
            this.nbSupplierSumVat.TabStop = false;
            this.nbSupplierSumVat.Text = "0.00";
            this.nbSupplierSumVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbSupplierSumVat.ThousandSeparator = ' ';
            this.nbSupplierSumVat.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbSupplierSumVat.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(385, 10);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(97, 13);
            this.label7.TabIndex = 31;
            this.label7.Text = "Сумма НДС пост.";
            // 
            // nbSupplierVatSum
            // 
            this.nbSupplierVatSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nbSupplierVatSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbSupplierVatSum.DecimalPlaces = 2;
            this.nbSupplierVatSum.DecimalSeparator = '.';
            this.nbSupplierVatSum.Location = new System.Drawing.Point(488, 6);
            this.nbSupplierVatSum.MaxLength = 18;
            this.nbSupplierVatSum.Name = "nbSupplierVatSum";
            this.nbSupplierVatSum.Nullable = false;
            this.nbSupplierVatSum.Positive = true;
            this.nbSupplierVatSum.ReadOnly = true;
            this.nbSupplierVatSum.Size = new System.Drawing.Size(95, 20);
            this.nbSupplierVatSum.TabIndex = 30;
            this.nbSupplierVatSum.TabStop = false;
            this.nbSupplierVatSum.Text = "0.00";
            this.nbSupplierVatSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbSupplierVatSum.ThousandSeparator = ' ';
            this.nbSupplierVatSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbSupplierVatSum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(208, 8);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(70, 13);
            this.label6.TabIndex = 29;
            this.label6.Text = "Сумма пост.";
            // 
            // nbSupplierSum
            // 
            this.nbSupplierSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nbSupplierSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbSupplierSum.DecimalPlaces = 2;
            this.nbSupplierSum.DecimalSeparator = '.';
            this.nbSupplierSum.Location = new System.Drawing.Point(284, 6);
            this.nbSupplierSum.MaxLength = 18;
            this.nbSupplierSum.Name = "nbSupplierSum";
            this.nbSupplierSum.Nullable = false;
            this.nbSupplierSum.Positive = true;
            this.nbSupplierSum.ReadOnly = true;
            this.nbSupplierSum.Size = new System.Drawing.Size(95, 20);
            this.nbSupplierSum.TabIndex = 28;
            this.nbSupplierSum.TabStop = false;
            this.nbSupplierSum.Text = "0.00";
            this.nbSupplierSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbSupplierSum.ThousandSeparator = ' ';
            this.nbSupplierSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbSupplierSum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // bActions
            // 
            this.bActions.Dock = System.Windows.Forms.DockStyle.Right;
            this.bActions.Location = new System.Drawing.Point(337,3);
            this.bActions.Name = "bActions";
            this.bActions.Size = new System.Drawing.Size(75,23);
            this.bActions.TabIndex = 5;
            this.bActions.Text = "Действия";
            this.bActions.UseVisualStyleBackColor = true;
            this.bActions.Click += new System.EventHandler(this.bActions_Click);
            // 
            // ActRevaluation2Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(808, 467);
            this.Controls.Add(this.tecItems);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.searchPanel);
            this.Controls.Add(this.tcMain);
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(795, 393);
            this.Name = "ActRevaluation2Form";
            this.Text = "Акт переоценки";
            this.Load += new System.EventHandler(this.ActRevaluation2Form_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ActRevaluation2Form_KeyDown);
            this.Controls.SetChildIndex(this.tcMain, 0);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.Controls.SetChildIndex(this.searchPanel, 0);
            this.Controls.SetChildIndex(this.panel2, 0);
            this.Controls.SetChildIndex(this.tecItems, 0);
            this.pBottom.ResumeLayout(false);
            this.tcMain.ResumeLayout(false);
            this.tpDoc.ResumeLayout(false);
            this.tpDoc.PerformLayout();
            this.tpAdditional.ResumeLayout(false);
            this.tpAdditional.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl tcMain;
        private System.Windows.Forms.TabPage tpDoc;
        private System.Windows.Forms.TabPage tpAdditional;
        
        private MetaData.Core.MetaGe.TableEditorControl tecItems;
        private System.Windows.Forms.Label label1;
        private CommonEx.Controls.StoreContractor storeContractor;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button bRecalc;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox beNumber;
        private ralraRex.Client.Core.Controls.ralraRexSearchPanel searchPanel;
        private System.Windows.Forms.TextBox teComment;
        private System.Windows.Forms.Label label4;
        private CommonEx.Controls.BaseDocumentSelect seDocBase;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button bActions;
        private Pricing.Client.UCPricingModelSelect pricingModelSelect;
        private MetaData.Controls.DateControl dtpDate;
        private System.Windows.Forms.Label label9;
        private CommonEx.Controls.ralraRexNumericBox nbRetailSumVat;
        private System.Windows.Forms.Label label10;
        private CommonEx.Controls.ralraRexNumericBox nbRetailVatSum;
        private System.Windows.Forms.Label label11;
        private CommonEx.Controls.ralraRexNumericBox nbRetailSum;
        private System.Windows.Forms.Label label8;
        private CommonEx.Controls.ralraRexNumericBox nbSupplierSumVat;
        private System.Windows.Forms.Label label7;
        private CommonEx.Controls.ralraRexNumericBox nbSupplierVatSum;
        private System.Windows.Forms.Label label6;
        private CommonEx.Controls.ralraRexNumericBox nbSupplierSum;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.GroupBox groupBox1;
        private CommonEx.Controls.StoreContractor scStoreTo;
        private System.Windows.Forms.CheckBox chkMovementNewBarcode;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.CheckBox chkNewBarcode;
        private System.Windows.Forms.Label label13;
        private ralraRex.ActRevaluation2.Client.RevaluationRequest.Client.RevaluationRequestSelect mpsRevaluationRequest;
        private System.Windows.Forms.Label lOptPrice;
        private RevaluationReasonSelector revaluationReasonSelector;
    }
}
