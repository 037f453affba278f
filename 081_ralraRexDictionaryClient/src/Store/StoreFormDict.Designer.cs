using ralraRex.CommonEx;
using ralraRex.MetaData.Client;

namespace ralraRex.Dictionary.Client.Store
{
    public partial class StoreFormDict : BaseDialogForm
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

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.teName = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
            this.lblFullName = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.textMnemocode = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
            this.ralraRexLabel1 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.mpsPricingModel = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.chkIsAccountable = new ralraRex.Controls.NewControls.ralraRexCheckEdit();
            this.selectContractor = new ralraRex.Controls.NewControls.ralraRexSelectEdit(this.components);
            this.ralraRexLabel2 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.ralraRexLabel3 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.storeTypeSelector = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.invCustSelector = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.labelInvCust = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.ralraRexLabel4 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.tbPropertyMainStore = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.ralraRexLabel5 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.cbIsInternalBarcode = new System.Windows.Forms.ComboBox();
            this.DefaultCheckBox = new System.Windows.Forms.CheckBox();
            this.mpsPricingModelOptPrice = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.lPricingModelOptPrice = new System.Windows.Forms.Label();
            this.mpsPricingModelIsg = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.lPricingModelIsg = new System.Windows.Forms.Label();
            this.chbIsWholesaleAccounting = new System.Windows.Forms.CheckBox();
            this.chbIsReferencePrices = new System.Windows.Forms.CheckBox();
            this.replNetwork = new ralraRex.MetaData.Client.UCMetaPluginSelect();
            this.labelNetwork = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.snoTypesComboBox = new System.Windows.Forms.ComboBox();
            this.lblExternalContractor = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.mpsExternalContractor = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.edmSendingTypeLabel = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.edmSendingTypeComboBox = new System.Windows.Forms.ComboBox();
            this.chbKizScanning = new System.Windows.Forms.CheckBox();
            this.chbHospitalApteka = new System.Windows.Forms.CheckBox();
            this.chbUsePricingModelSampleParameters = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // teName
            // 
            this.teName.BackColor = System.Drawing.SystemColors.Window;
            this.teName.DataMember = "NAME";
            this.teName.EnterMoveNextControl = true;
            this.teName.Location = new System.Drawing.Point(131, 21);
            this.teName.Name = "teName";
            this.teName.NumericOnly = false;
            this.teName.Size = new System.Drawing.Size(266, 20);
            this.teName.TabIndex = 1;
            this.teName.Value = "";
            this.teName.ValueRequired = true;
            // 
            // lblFullName
            // 
            this.lblFullName.Location = new System.Drawing.Point(12, 24);
            this.lblFullName.Name = "lblFullName";
            this.lblFullName.Size = new System.Drawing.Size(88, 13);
            this.lblFullName.TabIndex = 0;
            this.lblFullName.Text = "Наименование:";
            this.lblFullName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textMnemocode
            // 
            this.textMnemocode.BackColor = System.Drawing.SystemColors.Window;
            this.textMnemocode.DataMember = "NAME";
            this.textMnemocode.EnterMoveNextControl = true;
            this.textMnemocode.Location = new System.Drawing.Point(481, 21);
            this.textMnemocode.Name = "textMnemocode";
            this.textMnemocode.NumericOnly = false;
            this.textMnemocode.Size = new System.Drawing.Size(91, 20);
            this.textMnemocode.TabIndex = 3;
            this.textMnemocode.Value = "";
            this.textMnemocode.ValueRequired = true;
            // 
            // ralraRexLabel1
            // 
            this.ralraRexLabel1.Location = new System.Drawing.Point(403, 21);
            this.ralraRexLabel1.Name = "ralraRexLabel1";
            this.ralraRexLabel1.Size = new System.Drawing.Size(72, 16);
            this.ralraRexLabel1.TabIndex = 2;
            this.ralraRexLabel1.Text = "Код склада:";
            this.ralraRexLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mpsPricingModel
            // 
            this.mpsPricingModel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.mpsPricingModel.ClearTextOnValidatingIfValueIsEmpty = true;
            this.mpsPricingModel.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.NotELike;
            this.mpsPricingModel.FocusAfterSelectEntity = true;
            this.mpsPricingModel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.mpsPricingModel.Location = new System.Drawing.Point(130, 114);
            this.mpsPricingModel.Name = "mpsPricingModel";
            this.mpsPricingModel.PluginMnemocode = "PRICING_PRICING_MODEL";
            this.mpsPricingModel.SelectNextControlAfterSelectEntity = false;
            this.mpsPricingModel.Size = new System.Drawing.Size(433, 20);
            this.mpsPricingModel.TabIndex = 11;
            this.mpsPricingModel.UseEnterToOpenPlugin = true;
            this.mpsPricingModel.UseSpaceToOpenPlugin = true;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(12, 108);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(112, 31);
            this.label4.TabIndex = 10;
            this.label4.Text = "Модель ценообразования:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(384, 499);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(92, 26);
            this.buttonOk.TabIndex = 23;
            this.buttonOk.Text = "Сохранить";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(482, 499);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(91, 26);
            this.buttonCancel.TabIndex = 24;
            this.buttonCancel.Text = "Отмена";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // chkIsAccountable
            // 
            this.chkIsAccountable.AutoSize = true;
            this.chkIsAccountable.Checked = true;
            this.chkIsAccountable.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIsAccountable.DataMember = "IS_ACCOUNTABLE";
            this.chkIsAccountable.Location = new System.Drawing.Point(513, 310);
            this.chkIsAccountable.Name = "chkIsAccountable";
            this.chkIsAccountable.Size = new System.Drawing.Size(50, 17);
            this.chkIsAccountable.TabIndex = 25;
            this.chkIsAccountable.Text = "Учёт";
            this.chkIsAccountable.UseVisualStyleBackColor = true;
            this.chkIsAccountable.Value = true;
            this.chkIsAccountable.ValueRequired = false;
            this.chkIsAccountable.Visible = false;
            // 
            // selectContractor
            // 
            this.selectContractor.BackColor = System.Drawing.SystemColors.Window;
            this.selectContractor.CloseButtonShortcut = System.Windows.Forms.Keys.None;
            this.selectContractor.DataMember = "NAME";
            this.selectContractor.DataMemberId = null;
            this.selectContractor.EnterMoveNextControl = true;
            this.selectContractor.Location = new System.Drawing.Point(131, 52);
            this.selectContractor.Name = "selectContractor";
            this.selectContractor.NumericOnly = false;
            this.selectContractor.SelectButtonShortcut = System.Windows.Forms.Keys.None;
            this.selectContractor.Size = new System.Drawing.Size(266, 20);
            this.selectContractor.TabIndex = 5;
            this.selectContractor.Value = "";
            this.selectContractor.ValueId = ((long)(0));
            this.selectContractor.ValueRequired = true;
            // 
            // ralraRexLabel2
            // 
            this.ralraRexLabel2.Location = new System.Drawing.Point(12, 55);
            this.ralraRexLabel2.Name = "ralraRexLabel2";
            this.ralraRexLabel2.Size = new System.Drawing.Size(88, 13);
            this.ralraRexLabel2.TabIndex = 4;
            this.ralraRexLabel2.Text = "Контрагент:";
            this.ralraRexLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ralraRexLabel3
            // 
            this.ralraRexLabel3.Location = new System.Drawing.Point(12, 87);
            this.ralraRexLabel3.Name = "ralraRexLabel3";
            this.ralraRexLabel3.Size = new System.Drawing.Size(88, 13);
            this.ralraRexLabel3.TabIndex = 7;
            this.ralraRexLabel3.Text = "Тип склада:";
            this.ralraRexLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // storeTypeSelector
            // 
            this.storeTypeSelector.ClearTextOnValidatingIfValueIsEmpty = true;
            this.storeTypeSelector.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.NotELike;
            this.storeTypeSelector.FocusAfterSelectEntity = true;
            this.storeTypeSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.storeTypeSelector.Location = new System.Drawing.Point(130, 84);
            this.storeTypeSelector.Name = "storeTypeSelector";
            this.storeTypeSelector.PluginMnemocode = "STORE_TYPE";
            this.storeTypeSelector.SelectNextControlAfterSelectEntity = false;
            this.storeTypeSelector.Size = new System.Drawing.Size(266, 20);
            this.storeTypeSelector.TabIndex = 8;
            this.storeTypeSelector.UseEnterToOpenPlugin = true;
            this.storeTypeSelector.UseSpaceToOpenPlugin = true;
            this.storeTypeSelector.ValueChanged += new System.EventHandler(this.storeTypeSelector_ValueChanged);
            // 
            // invCustSelector
            // 
            this.invCustSelector.ClearTextOnValidatingIfValueIsEmpty = true;
            this.invCustSelector.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.NotELike;
            this.invCustSelector.FocusAfterSelectEntity = true;
            this.invCustSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.invCustSelector.Location = new System.Drawing.Point(130, 308);
            this.invCustSelector.Name = "invCustSelector";
            this.invCustSelector.PluginMnemocode = "EMPLOYEE";
            this.invCustSelector.SelectNextControlAfterSelectEntity = false;
            this.invCustSelector.Size = new System.Drawing.Size(362, 20);
            this.invCustSelector.TabIndex = 17;
            this.invCustSelector.UseEnterToOpenPlugin = true;
            this.invCustSelector.UseSpaceToOpenPlugin = false;
            // 
            // labelInvCust
            // 
            this.labelInvCust.Location = new System.Drawing.Point(12, 304);
            this.labelInvCust.Name = "labelInvCust";
            this.labelInvCust.Size = new System.Drawing.Size(88, 26);
            this.labelInvCust.TabIndex = 16;
            this.labelInvCust.Text = "Материально- ответственный:";
            this.labelInvCust.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ralraRexLabel4
            // 
            this.ralraRexLabel4.Location = new System.Drawing.Point(127, 337);
            this.ralraRexLabel4.Name = "ralraRexLabel4";
            this.ralraRexLabel4.Size = new System.Drawing.Size(149, 13);
            this.ralraRexLabel4.TabIndex = 18;
            this.ralraRexLabel4.Text = "Приоритет распределения:";
            this.ralraRexLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbPropertyMainStore
            // 
            this.tbPropertyMainStore.DecimalPlaces = 0;
            this.tbPropertyMainStore.DecimalSeparator = '.';
            this.tbPropertyMainStore.Location = new System.Drawing.Point(282, 334);
            this.tbPropertyMainStore.MaxLength = 2;
            this.tbPropertyMainStore.Name = "tbPropertyMainStore";
            this.tbPropertyMainStore.Nullable = false;
            this.tbPropertyMainStore.Positive = true;
            this.tbPropertyMainStore.Size = new System.Drawing.Size(62, 20);
            this.tbPropertyMainStore.TabIndex = 19;
            this.tbPropertyMainStore.Text = "0";
            this.tbPropertyMainStore.ThousandSeparator = '\0';
            this.tbPropertyMainStore.TypingMode = ralraRex.CommonEx.Controls.TypingMode.ManualSet;
            this.tbPropertyMainStore.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // ralraRexLabel5
            // 
            this.ralraRexLabel5.Location = new System.Drawing.Point(16, 361);
            this.ralraRexLabel5.Name = "ralraRexLabel5";
            this.ralraRexLabel5.Size = new System.Drawing.Size(87, 16);
            this.ralraRexLabel5.TabIndex = 21;
            this.ralraRexLabel5.Text = "Учет по ВШК:";
            this.ralraRexLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbIsInternalBarcode
            // 
            this.cbIsInternalBarcode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbIsInternalBarcode.FormattingEnabled = true;
            this.cbIsInternalBarcode.Location = new System.Drawing.Point(109, 360);
            this.cbIsInternalBarcode.Name = "cbIsInternalBarcode";
            this.cbIsInternalBarcode.Size = new System.Drawing.Size(91, 21);
            this.cbIsInternalBarcode.TabIndex = 22;
            // 
            // DefaultCheckBox
            // 
            this.DefaultCheckBox.AutoSize = true;
            this.DefaultCheckBox.Location = new System.Drawing.Point(15, 346);
            this.DefaultCheckBox.Name = "DefaultCheckBox";
            this.DefaultCheckBox.Size = new System.Drawing.Size(99, 17);
            this.DefaultCheckBox.TabIndex = 20;
            this.DefaultCheckBox.Text = "По умолчанию";
            this.DefaultCheckBox.UseVisualStyleBackColor = true;
            // 
            // mpsPricingModelOptPrice
            // 
            this.mpsPricingModelOptPrice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.mpsPricingModelOptPrice.ClearTextOnValidatingIfValueIsEmpty = true;
            this.mpsPricingModelOptPrice.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.NotELike;
            this.mpsPricingModelOptPrice.FocusAfterSelectEntity = true;
            this.mpsPricingModelOptPrice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.mpsPricingModelOptPrice.Location = new System.Drawing.Point(130, 159);
            this.mpsPricingModelOptPrice.Name = "mpsPricingModelOptPrice";
            this.mpsPricingModelOptPrice.PluginMnemocode = "PRICING_PRICING_MODEL";
            this.mpsPricingModelOptPrice.SelectNextControlAfterSelectEntity = false;
            this.mpsPricingModelOptPrice.Size = new System.Drawing.Size(433, 20);
            this.mpsPricingModelOptPrice.TabIndex = 13;
            this.mpsPricingModelOptPrice.UseEnterToOpenPlugin = true;
            this.mpsPricingModelOptPrice.UseSpaceToOpenPlugin = true;
            // 
            // lPricingModelOptPrice
            // 
            this.lPricingModelOptPrice.Location = new System.Drawing.Point(12, 139);
            this.lPricingModelOptPrice.Name = "lPricingModelOptPrice";
            this.lPricingModelOptPrice.Size = new System.Drawing.Size(112, 59);
            this.lPricingModelOptPrice.TabIndex = 12;
            this.lPricingModelOptPrice.Text = "Модель ценообразования для оптимальной цены:";
            this.lPricingModelOptPrice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mpsPricingModelIsg
            // 
            this.mpsPricingModelIsg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.mpsPricingModelIsg.ClearTextOnValidatingIfValueIsEmpty = true;
            this.mpsPricingModelIsg.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.NotELike;
            this.mpsPricingModelIsg.FocusAfterSelectEntity = true;
            this.mpsPricingModelIsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.mpsPricingModelIsg.Location = new System.Drawing.Point(130, 223);
            this.mpsPricingModelIsg.Name = "mpsPricingModelIsg";
            this.mpsPricingModelIsg.PluginMnemocode = "PRICING_PRICING_MODEL";
            this.mpsPricingModelIsg.SelectNextControlAfterSelectEntity = false;
            this.mpsPricingModelIsg.Size = new System.Drawing.Size(433, 20);
            this.mpsPricingModelIsg.TabIndex = 15;
            this.mpsPricingModelIsg.UseEnterToOpenPlugin = true;
            this.mpsPricingModelIsg.UseSpaceToOpenPlugin = true;
            // 
            // lPricingModelIsg
            // 
            this.lPricingModelIsg.Location = new System.Drawing.Point(12, 198);
            this.lPricingModelIsg.Name = "lPricingModelIsg";
            this.lPricingModelIsg.Size = new System.Drawing.Size(112, 68);
            this.lPricingModelIsg.TabIndex = 14;
            this.lPricingModelIsg.Text = "Модель ценообразования для переоценки себестоимости товара:";
            this.lPricingModelIsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chbIsWholesaleAccounting
            // 
            this.chbIsWholesaleAccounting.AutoSize = true;
            this.chbIsWholesaleAccounting.Location = new System.Drawing.Point(406, 54);
            this.chbIsWholesaleAccounting.Name = "chbIsWholesaleAccounting";
            this.chbIsWholesaleAccounting.Size = new System.Drawing.Size(95, 17);
            this.chbIsWholesaleAccounting.TabIndex = 6;
            this.chbIsWholesaleAccounting.Text = "Оптовый учет";
            this.chbIsWholesaleAccounting.UseVisualStyleBackColor = true;
            // 
            // chbIsReferencePrices
            // 
            this.chbIsReferencePrices.AutoSize = true;
            this.chbIsReferencePrices.Location = new System.Drawing.Point(406, 86);
            this.chbIsReferencePrices.Name = "chbIsReferencePrices";
            this.chbIsReferencePrices.Size = new System.Drawing.Size(125, 17);
            this.chbIsReferencePrices.TabIndex = 9;
            this.chbIsReferencePrices.Text = "Референтные цены";
            this.chbIsReferencePrices.UseVisualStyleBackColor = true;
            // 
            // replNetwork
            // 
            this.replNetwork.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.replNetwork.BackColor = System.Drawing.SystemColors.Control;
            this.replNetwork.ButtonStyle = ralraRex.MetaData.Client.EButtonStyle.DefaultButton;
            this.replNetwork.Location = new System.Drawing.Point(12, 400);
            this.replNetwork.Margin = new System.Windows.Forms.Padding(4);
            this.replNetwork.Mnemocode = "REPLICATION_NETWORK";
            this.replNetwork.Name = "replNetwork";
            this.replNetwork.Size = new System.Drawing.Size(271, 21);
            this.replNetwork.TabIndex = 26;
            // 
            // labelNetwork
            // 
            this.labelNetwork.AutoSize = true;
            this.labelNetwork.Location = new System.Drawing.Point(12, 384);
            this.labelNetwork.Name = "labelNetwork";
            this.labelNetwork.Size = new System.Drawing.Size(80, 13);
            this.labelNetwork.TabIndex = 27;
            this.labelNetwork.Text = "Аптечная сеть";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 268);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(91, 26);
            this.label1.TabIndex = 28;
            this.label1.Text = "Система Налого\r\nОбложения";
            // 
            // snoTypesComboBox
            // 
            this.snoTypesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.snoTypesComboBox.FormattingEnabled = true;
            this.snoTypesComboBox.Location = new System.Drawing.Point(131, 265);
            this.snoTypesComboBox.Name = "snoTypesComboBox";
            this.snoTypesComboBox.Size = new System.Drawing.Size(361, 21);
            this.snoTypesComboBox.TabIndex = 29;
            this.snoTypesComboBox.SelectedIndexChanged += new System.EventHandler(this.snoTypesComboBox_SelectedIndexChanged);
            // 
            // lblExternalContractor
            // 
            this.lblExternalContractor.Location = new System.Drawing.Point(9, 427);
            this.lblExternalContractor.Name = "lblExternalContractor";
            this.lblExternalContractor.Size = new System.Drawing.Size(88, 34);
            this.lblExternalContractor.TabIndex = 30;
            this.lblExternalContractor.Text = "Внешний контрагент:";
            this.lblExternalContractor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mpsExternalContractor
            // 
            this.mpsExternalContractor.ClearTextOnValidatingIfValueIsEmpty = true;
            this.mpsExternalContractor.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.NotELike;
            this.mpsExternalContractor.FocusAfterSelectEntity = true;
            this.mpsExternalContractor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.mpsExternalContractor.Location = new System.Drawing.Point(130, 435);
            this.mpsExternalContractor.Name = "mpsExternalContractor";
            this.mpsExternalContractor.PluginMnemocode = "CONTRACTOR";
            this.mpsExternalContractor.SelectNextControlAfterSelectEntity = false;
            this.mpsExternalContractor.Size = new System.Drawing.Size(433, 20);
            this.mpsExternalContractor.TabIndex = 32;
            this.mpsExternalContractor.UseEnterToOpenPlugin = true;
            this.mpsExternalContractor.UseSpaceToOpenPlugin = true;
            // 
            // edmSendingTypeLabel
            // 
            this.edmSendingTypeLabel.Location = new System.Drawing.Point(9, 461);
            this.edmSendingTypeLabel.Name = "edmSendingTypeLabel";
            this.edmSendingTypeLabel.Size = new System.Drawing.Size(94, 34);
            this.edmSendingTypeLabel.TabIndex = 33;
            this.edmSendingTypeLabel.Text = "Тип выгрузки в ЭДО:";
            this.edmSendingTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edmSendingTypeComboBox
            // 
            this.edmSendingTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.edmSendingTypeComboBox.FormattingEnabled = true;
            this.edmSendingTypeComboBox.Items.AddRange(new object[] {
            "Выгружать",
            "Не выгружать"});
            this.edmSendingTypeComboBox.Location = new System.Drawing.Point(130, 469);
            this.edmSendingTypeComboBox.Name = "edmSendingTypeComboBox";
            this.edmSendingTypeComboBox.Size = new System.Drawing.Size(361, 21);
            this.edmSendingTypeComboBox.TabIndex = 34;
            // 
            // chbKizScanning
            // 
            this.chbKizScanning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chbKizScanning.AutoSize = true;
            this.chbKizScanning.CheckAlign = System.Drawing.ContentAlignment.TopRight;
            this.chbKizScanning.Location = new System.Drawing.Point(439, 340);
            this.chbKizScanning.Margin = new System.Windows.Forms.Padding(0);
            this.chbKizScanning.Name = "chbKizScanning";
            this.chbKizScanning.Size = new System.Drawing.Size(124, 17);
            this.chbKizScanning.TabIndex = 33;
            this.chbKizScanning.Text = "Сканирование КИЗ";
            this.chbKizScanning.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.chbKizScanning.UseVisualStyleBackColor = true;
            // 
            // chbHospitalApteka
            // 
            this.chbHospitalApteka.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chbHospitalApteka.AutoSize = true;
            this.chbHospitalApteka.CheckAlign = System.Drawing.ContentAlignment.TopRight;
            this.chbHospitalApteka.Location = new System.Drawing.Point(438, 360);
            this.chbHospitalApteka.Margin = new System.Windows.Forms.Padding(0);
            this.chbHospitalApteka.Name = "chbHospitalApteka";
            this.chbHospitalApteka.Size = new System.Drawing.Size(124, 17);
            this.chbHospitalApteka.TabIndex = 35;
            this.chbHospitalApteka.Text = "Больничная аптека";
            this.chbHospitalApteka.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.chbHospitalApteka.UseVisualStyleBackColor = true;
            this.chbHospitalApteka.CheckedChanged += new System.EventHandler(this.cbHospitalApteka_CheckedChanged);
            // 
            // chbUsePricingModelSampleParameters
            // 
            this.chbUsePricingModelSampleParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chbUsePricingModelSampleParameters.AutoSize = true;
            this.chbUsePricingModelSampleParameters.CheckAlign = System.Drawing.ContentAlignment.TopRight;
            this.chbUsePricingModelSampleParameters.Location = new System.Drawing.Point(294, 381);
            this.chbUsePricingModelSampleParameters.Margin = new System.Windows.Forms.Padding(0);
            this.chbUsePricingModelSampleParameters.Name = "chbUsePricingModelSampleParameters";
            this.chbUsePricingModelSampleParameters.Size = new System.Drawing.Size(268, 17);
            this.chbUsePricingModelSampleParameters.TabIndex = 36;
            this.chbUsePricingModelSampleParameters.Text = "Использовать эталонные показатели для МЦО";
            this.chbUsePricingModelSampleParameters.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.chbUsePricingModelSampleParameters.UseVisualStyleBackColor = true;
            // 
            // StoreFormDict
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(581, 533);
            this.Controls.Add(this.chbUsePricingModelSampleParameters);
            this.Controls.Add(this.chbHospitalApteka);
            this.Controls.Add(this.edmSendingTypeComboBox);
            this.Controls.Add(this.edmSendingTypeLabel);
            this.Controls.Add(this.chbKizScanning);
            this.Controls.Add(this.mpsExternalContractor);
            this.Controls.Add(this.lblExternalContractor);
            this.Controls.Add(this.snoTypesComboBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.replNetwork);
            this.Controls.Add(this.chbIsReferencePrices);
            this.Controls.Add(this.chbIsWholesaleAccounting);
            this.Controls.Add(this.mpsPricingModelIsg);
            this.Controls.Add(this.mpsPricingModelOptPrice);
            this.Controls.Add(this.cbIsInternalBarcode);
            this.Controls.Add(this.ralraRexLabel5);
            this.Controls.Add(this.tbPropertyMainStore);
            this.Controls.Add(this.ralraRexLabel4);
            this.Controls.Add(this.invCustSelector);
            this.Controls.Add(this.storeTypeSelector);
            this.Controls.Add(this.selectContractor);
            this.Controls.Add(this.chkIsAccountable);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.mpsPricingModel);
            this.Controls.Add(this.textMnemocode);
            this.Controls.Add(this.ralraRexLabel1);
            this.Controls.Add(this.teName);
            this.Controls.Add(this.lPricingModelIsg);
            this.Controls.Add(this.lPricingModelOptPrice);
            this.Controls.Add(this.labelInvCust);
            this.Controls.Add(this.ralraRexLabel3);
            this.Controls.Add(this.ralraRexLabel2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblFullName);
            this.Controls.Add(this.DefaultCheckBox);
            this.Controls.Add(this.labelNetwork);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "StoreFormDict";
            this.Text = "Склад";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ralraRex.Controls.NewControls.ralraRexTextEdit teName;
        private ralraRex.Controls.NewControls.ralraRexLabel lblFullName;
        private ralraRex.Controls.NewControls.ralraRexTextEdit textMnemocode;
        private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel1;
        private CommonEx.Controls.MetaPluginDictionarySelectControl mpsPricingModel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private ralraRex.Controls.NewControls.ralraRexCheckEdit chkIsAccountable;
        private ralraRex.Controls.NewControls.ralraRexSelectEdit selectContractor;
        private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel2;
        private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel3;
        private CommonEx.Controls.MetaPluginDictionarySelectControl storeTypeSelector;
        private CommonEx.Controls.MetaPluginDictionarySelectControl invCustSelector;
        private ralraRex.Controls.NewControls.ralraRexLabel labelInvCust;
        private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel4;
        private CommonEx.Controls.ralraRexNumericBox tbPropertyMainStore;
        private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel5;
        private System.Windows.Forms.ComboBox cbIsInternalBarcode;
        private System.Windows.Forms.CheckBox DefaultCheckBox;
        private CommonEx.Controls.MetaPluginDictionarySelectControl mpsPricingModelOptPrice;
        private System.Windows.Forms.Label lPricingModelOptPrice;
        private CommonEx.Controls.MetaPluginDictionarySelectControl mpsPricingModelIsg;
        private System.Windows.Forms.Label lPricingModelIsg;
        private System.Windows.Forms.CheckBox chbIsWholesaleAccounting;
        private System.Windows.Forms.CheckBox chbIsReferencePrices;
        private UCMetaPluginSelect replNetwork;
        private System.Windows.Forms.Label labelNetwork;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox snoTypesComboBox;
        private ralraRex.Controls.NewControls.ralraRexLabel lblExternalContractor;
        private CommonEx.Controls.MetaPluginDictionarySelectControl mpsExternalContractor;
        private ralraRex.Controls.NewControls.ralraRexLabel edmSendingTypeLabel;
        private System.Windows.Forms.ComboBox edmSendingTypeComboBox;
        private System.Windows.Forms.CheckBox chbKizScanning;
        private System.Windows.Forms.CheckBox chbHospitalApteka;
        private System.Windows.Forms.CheckBox chbUsePricingModelSampleParameters;
    }
}
