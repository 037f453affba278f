/*
 * Presents the export options as a WinForms user control of checkboxes and a precision drop-down,
 * and keeps them in sync with three stores: registry values under a caller-supplied key prefix,
 * another IExport1cSettings object, and an XML node. The checkbox and combo states are the only
 * storage; every public property reads or writes a control directly, so there is no separate state
 * to drift. Save2Registry and LoadFromRegistry must use identical key suffixes for a round trip to
 * restore the same choices. The tooltip text is attached only when the Load event fires, after
 * InitializeComponent has wired that handler.
 */
namespace ralraRex.Export1c.Client
{
    using DevExpress.Utils;
    using ralraRex.MetaData.Core;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// Implements IExport1cSettings by mapping each interface property onto one control, so copying
    /// settings in or out is just reading and writing control state.
    /// </summary>
    public class UserControlSettings : UserControl, IExport1cSettings
    {
        /// <summary>
        /// Tooltip text for the small "?" label. The designer places that label beside
        /// chkCashSessionMove, and the text describes what changes in exported amounts when that
        /// flag is on or off.
        /// </summary>
        private const string hintMessage = "\r\nЕсли флаг не установлен:\r\nСуммы расходных документов = \"количество расхода * цена партии\".\r\nСкидка в розничных суммах не учитывается, а  указывается отдельно в соответствующем поле.\r\nТ.е. сумма со скидкой = сумма розничная с НДС - сумма скидки\r\nПродажа по прайс-листам не учитывается.\r\nЕсли была подмена партий для строк чеков, то цена партии будет взята как цена НОВОЙ партии.\r\nТ.е. будет расхождение между суммой кассовой смены и суммой полученной в результате выгрузки\r\n\r\nЕсли флаг установлен:\r\nВыгрузка сумм расходных документов производится по схеме \r\n\"сумма расхода документа\".\r\nСкидка в розничных суммах в результате будет уже со скидкой\r\nВ соответствующем поле будет значение этой скидки\r\nТ.o. сумма без скидки = сумма розничная с НДС + сумма скидки\r\nПродажа по прайс-листам учитывается\r\nПодмена партий для строк чеков никак не сказыватся на сумме кассовой смены, \r\nполученной в результате выгрузки. Т.е. совпадает с суммой по кассовой смене";
        /// <summary>
        /// Designer container. toolTipController is created with it, so disposing this container
        /// also disposes the tooltip controller.
        /// </summary>
        private IContainer components;
        private CheckBox chkInvoiceNumberGroups;
        private CheckBox chkCodeNameUnitGroups;
        private CheckBox chkChequeGroup;
        private CheckBox chkStoreGroup;
        private ComboBox comboBoxScaleResult;
        private Label labelScaleResult;
        private CheckBox chkOffBalanceGroups;
        private CheckBox chkPaymentTypeGroups;
        private CheckBox chbGTD;
        private CheckBox checkGroups;
        private Label label1;
        private CheckBox chkPaymentType;
        private CheckBox chkCashSessionMove;
        private CheckBox checkSupplier;
        private CheckBox checkDOS;
        private CheckBox checkQty;
        private CheckBox checkNds;
        private CheckBox chkCashSessionEndDate;
        private ToolTipController toolTipController;
        public UserControlSettings()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs on the control's Load event, which InitializeComponent hooks up.
        /// </summary>
        private void UserControlSettings_Load(object sender, EventArgs e)
        {
            // Attaches the long hint to label1 through the DevExpress controller, which also gives
            // it the information icon set in InitializeComponent.
            this.toolTipController.SetToolTip(this.label1, hintMessage);
        }

        public void Xml(XmlNode root)
        {
            // Passes the control itself as the settings source, so whatever the writer reads comes
            // from the current control states.
            XmlSettingsUtils.WriteXml(root, this);
        }

        /// <summary>
        /// Returns the same value as the CheckDos property getter.
        /// </summary>
        public bool CheckDOS()
        {
            return this.checkDOS.Checked;
        }

        /// <summary>
        /// Writes each flag as the string "1" or "0" under pref plus a fixed suffix. The suffixes
        /// must match those read in LoadFromRegistry. Some suffixes, such as "checkGroups" and
        /// "comboBoxScaleResult", happen to equal control names, so renaming a control must not
        /// change its key.
        /// </summary>
        public void Save2Registry(string pref)
        {
            Utils.RegistrySave(pref + "CashSessionEndDate", this.chkCashSessionEndDate.Checked ? "1" : "0");
            Utils.RegistrySave(pref + "VATRateDivision", this.checkNds.Checked ? "1" : "0");
            Utils.RegistrySave(pref + "ExportQuantity", this.checkQty.Checked ? "1" : "0");
            Utils.RegistrySave(pref + "IsDOS", this.checkDOS.Checked ? "1" : "0");
            Utils.RegistrySave(pref + "GroupSupplier", this.checkSupplier.Checked ? "1" : "0");
            Utils.RegistrySave(pref + "CashSessionMove", this.chkCashSessionMove.Checked ? "1" : "0");
            Utils.RegistrySave(pref + "PaymentType", this.chkPaymentType.Checked ? "1" : "0");
            Utils.RegistrySave(pref + "GTD", this.chbGTD.Checked ? "1" : "0");
            Utils.RegistrySave(pref + "checkGroups", this.checkGroups.Checked ? "1" : "0");
            Utils.RegistrySave(pref + "PaymentTypeGroups", this.chkPaymentTypeGroups.Checked ? "1" : "0");
            Utils.RegistrySave(pref + "OffBalanceGroups", this.chkOffBalanceGroups.Checked ? "1" : "0");
            Utils.RegistrySave(pref + "CodeNameUnitGroups", this.chkCodeNameUnitGroups.Checked ? "1" : "0");
            Utils.RegistrySave(pref + "InvoiceNumberGroups", this.chkInvoiceNumberGroups.Checked ? "1" : "0");
            // Stores the selected precision text ("2", "3" or "4"). The cast yields null if no
            // item is selected.
            Utils.RegistrySave(pref + "comboBoxScaleResult", (string)this.comboBoxScaleResult.SelectedItem);
            Utils.RegistrySave(pref + "StoreGroup", this.chkStoreGroup.Checked ? "1" : "0");
            Utils.RegistrySave(pref + "Cheque", this.chkChequeGroup.Checked ? "1" : "0");
        }

        /// <summary>
        /// Restores every control from the registry. Only the exact string "1" counts as checked,
        /// so a missing or unexpected value leaves most boxes unchecked; StoreGroup and
        /// InvoiceNumberGroups instead default to checked when their key is absent.
        /// </summary>
        public void LoadFromRegistry(string pref)
        {
            // Sets the precision first through a helper that validates the stored text against the
            // combo's items.
            this.LoadComboBoxScaleResult(pref + "comboBoxScaleResult");
            this.chkCashSessionEndDate.Checked = Utils.RegistryLoad(pref + "CashSessionEndDate", null) == "1";
            this.checkNds.Checked = Utils.RegistryLoad(pref + "VATRateDivision", null) == "1";
            this.checkQty.Checked = Utils.RegistryLoad(pref + "ExportQuantity", null) == "1";
            this.checkDOS.Checked = Utils.RegistryLoad(pref + "IsDOS", null) == "1";
            this.checkSupplier.Checked = Utils.RegistryLoad(pref + "GroupSupplier", null) == "1";
            this.chkCashSessionMove.Checked = Utils.RegistryLoad(pref + "CashSessionMove", null) == "1";
            this.chkPaymentType.Checked = Utils.RegistryLoad(pref + "PaymentType", null) == "1";
            this.chbGTD.Checked = Utils.RegistryLoad(pref + "GTD", null) == "1";
            this.checkGroups.Checked = Utils.RegistryLoad(pref + "checkGroups", null) == "1";
            this.chkPaymentTypeGroups.Checked = Utils.RegistryLoad(pref + "PaymentTypeGroups", null) == "1";
            this.chkOffBalanceGroups.Checked = Utils.RegistryLoad(pref + "OffBalanceGroups", null) == "1";
            this.chkCodeNameUnitGroups.Checked = Utils.RegistryLoad(pref + "CodeNameUnitGroups", null) == "1";
            // Reads InvoiceNumberGroups with a default of "1". The second read of the same key
            // further down then decides the final state, with the same result: a missing key
            // leaves the box checked.
            this.chkInvoiceNumberGroups.Checked = Utils.RegistryLoad(pref + "InvoiceNumberGroups", "1") == "1";

            // Distinguishes a missing key (null) from a stored "0", so a fresh prefix starts with
            // grouping by store enabled, matching the designer default.
            string value = Utils.RegistryLoad(pref + "StoreGroup", null);
            if (value == null)
            {
                this.chkStoreGroup.Checked = true;
            }
            else
            {
                this.chkStoreGroup.Checked = value == "1";
            }
            // Missing key gives checked, "1" gives checked, and any other stored text gives
            // unchecked.
            value = Utils.RegistryLoad(pref + "InvoiceNumberGroups", null);
            if (value == null)
            {
                this.chkInvoiceNumberGroups.Checked = true;
            }
            else
            {
                this.chkInvoiceNumberGroups.Checked = value == "1";
            }
            this.chkChequeGroup.Checked = Utils.RegistryLoad(pref + "Cheque", null) == "1";
        }

        /// <summary>
        /// Copies all sixteen values from another settings object into the controls through this
        /// class's own property setters.
        /// </summary>
        public void LoadFromSettings(IExport1cSettings _settings)
        {
            this.CheckcashSessionEndDate = _settings.CheckcashSessionEndDate;
            this.CheckNds = _settings.CheckNds;
            this.CheckQty = _settings.CheckQty;
            this.CheckDos = _settings.CheckDos;
            this.CheckSupplier = _settings.CheckSupplier;
            this.CheckGroups = _settings.CheckGroups;
            this.CheckSessionMove = _settings.CheckSessionMove;
            this.CheckPaymentType = _settings.CheckPaymentType;
            this.CheckGtd = _settings.CheckGtd;
            this.CheckPaymentTypeGroups = _settings.CheckPaymentTypeGroups;
            this.CheckOffBalanceGroups = _settings.CheckOffBalanceGroups;
            this.CheckCodeNameUnitGroups = _settings.CheckCodeNameUnitGroups;
            this.CheckInvoiceNumberGroups = _settings.CheckInvoiceNumberGroups;
            this.ScaleResult = _settings.ScaleResult;
            this.CheckStoreGroup = _settings.CheckStoreGroup;
            this.CheckChequeGroup = _settings.CheckChequeGroup;
        }

        /// <summary>
        /// Reverse of LoadFromSettings: pushes the current control states into the given settings
        /// object, field for field.
        /// </summary>
        public void SaveToSettings(IExport1cSettings _settings)
        {
            _settings.CheckcashSessionEndDate = this.CheckcashSessionEndDate;
            _settings.CheckNds = this.CheckNds;
            _settings.CheckQty = this.CheckQty;
            _settings.CheckDos = this.CheckDos;
            _settings.CheckSupplier = this.CheckSupplier;
            _settings.CheckGroups = this.CheckGroups;
            _settings.CheckSessionMove = this.CheckSessionMove;
            _settings.CheckPaymentType = this.CheckPaymentType;
            _settings.CheckGtd = this.CheckGtd;
            _settings.CheckPaymentTypeGroups = this.CheckPaymentTypeGroups;
            _settings.CheckOffBalanceGroups = this.CheckOffBalanceGroups;
            _settings.CheckCodeNameUnitGroups = this.CheckCodeNameUnitGroups;
            _settings.CheckInvoiceNumberGroups = this.CheckInvoiceNumberGroups;
            _settings.ScaleResult = this.ScaleResult;
            _settings.CheckStoreGroup = this.CheckStoreGroup;
            _settings.CheckChequeGroup = this.CheckChequeGroup;
        }

        /// <summary>
        /// Falls back to "2" when the key is missing, empty, or holds text not among the combo
        /// items. For example, a stored "5" selects "2", and a stored "3" selects "3". This keeps a
        /// DropDownList combo from being left without a selection.
        /// </summary>
        private void LoadComboBoxScaleResult(string key)
        {
            string value = Utils.RegistryLoad(key, null);
            if (
                (string.IsNullOrEmpty(value)) ||
                (!this.comboBoxScaleResult.Items.Contains(value)))
            {
                this.comboBoxScaleResult.SelectedItem = "2";
            }
            else
            {
                this.comboBoxScaleResult.SelectedItem = value;
            }
        }

        public bool CheckcashSessionEndDate
        {
            get
            {
                return this.chkCashSessionEndDate.Checked;
            }
            set
            {
                this.chkCashSessionEndDate.Checked = value;
            }
        }

        public bool CheckNds
        {
            get
            {
                return this.checkNds.Checked;
            }
            set
            {
                this.checkNds.Checked = value;
            }
        }

        public bool CheckQty
        {
            get
            {
                return this.checkQty.Checked;
            }
            set
            {
                this.checkQty.Checked = value;
            }
        }

        public bool CheckDos
        {
            get
            {
                return this.checkDOS.Checked;
            }
            set
            {
                this.checkDOS.Checked = value;
            }
        }

        public bool CheckSupplier
        {
            get
            {
                return this.checkSupplier.Checked;
            }
            set
            {
                this.checkSupplier.Checked = value;
            }
        }

        public bool CheckGroups
        {
            get
            {
                return this.checkGroups.Checked;
            }
            set
            {
                this.checkGroups.Checked = value;
            }
        }

        public bool CheckSessionMove
        {
            get
            {
                return this.chkCashSessionMove.Checked;
            }
            set
            {
                this.chkCashSessionMove.Checked = value;
            }
        }

        public bool CheckPaymentType
        {
            get
            {
                return this.chkPaymentType.Checked;
            }
            set
            {
                this.chkPaymentType.Checked = value;
            }
        }

        public bool CheckGtd
        {
            get
            {
                return this.chbGTD.Checked;
            }
            set
            {
                this.chbGTD.Checked = value;
            }
        }

        public bool CheckPaymentTypeGroups
        {
            get
            {
                return this.chkPaymentTypeGroups.Checked;
            }
            set
            {
                this.chkPaymentTypeGroups.Checked = value;
            }
        }

        public bool CheckOffBalanceGroups
        {
            get
            {
                return this.chkOffBalanceGroups.Checked;
            }
            set
            {
                this.chkOffBalanceGroups.Checked = value;
            }
        }

        public bool CheckCodeNameUnitGroups
        {
            get
            {
                return this.chkCodeNameUnitGroups.Checked;
            }
            set
            {
                this.chkCodeNameUnitGroups.Checked = value;
            }
        }

        public bool CheckInvoiceNumberGroups
        {
            get
            {
                return this.chkInvoiceNumberGroups.Checked;
            }
            set
            {
                this.chkInvoiceNumberGroups.Checked = value;
            }
        }

        /// <summary>
        /// Returns the selected item as text, or null if nothing is selected. The setter assigns
        /// SelectedItem directly, with none of the validation done in LoadComboBoxScaleResult.
        /// </summary>
        public string ScaleResult
        {
            get
            {
                return (string)this.comboBoxScaleResult.SelectedItem;
            }
            set
            {
                this.comboBoxScaleResult.SelectedItem = value;
            }
        }

        public bool CheckStoreGroup
        {
            get
            {
                return this.chkStoreGroup.Checked;
            }
            set
            {
                this.chkStoreGroup.Checked = value;
            }
        }

        public bool CheckChequeGroup
        {
            get
            {
                return this.chkChequeGroup.Checked;
            }
            set
            {
                this.chkChequeGroup.Checked = value;
            }
        }

        /// <summary>
        /// Disposes the designer container, and with it toolTipController, only on explicit
        /// disposal. Then it lets the base class release the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: checkboxes stacked at x=14, with precision items "2", "3", "4" and
        /// chkStoreGroup checked by default. Layout is suspended while controls are added. The
        /// method ends by subscribing the Load handler that assigns the tooltip text.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            chkInvoiceNumberGroups = new System.Windows.Forms.CheckBox();
            chkCodeNameUnitGroups = new System.Windows.Forms.CheckBox();
            chkChequeGroup = new System.Windows.Forms.CheckBox();
            chkStoreGroup = new System.Windows.Forms.CheckBox();
            comboBoxScaleResult = new System.Windows.Forms.ComboBox();
            labelScaleResult = new System.Windows.Forms.Label();
            chkOffBalanceGroups = new System.Windows.Forms.CheckBox();
            chkPaymentTypeGroups = new System.Windows.Forms.CheckBox();
            chbGTD = new System.Windows.Forms.CheckBox();
            checkGroups = new System.Windows.Forms.CheckBox();
            label1 = new System.Windows.Forms.Label();
            chkPaymentType = new System.Windows.Forms.CheckBox();
            chkCashSessionMove = new System.Windows.Forms.CheckBox();
            checkSupplier = new System.Windows.Forms.CheckBox();
            checkDOS = new System.Windows.Forms.CheckBox();
            checkQty = new System.Windows.Forms.CheckBox();
            checkNds = new System.Windows.Forms.CheckBox();
            chkCashSessionEndDate = new System.Windows.Forms.CheckBox();
            toolTipController = new DevExpress.Utils.ToolTipController(components);
            SuspendLayout();
            // 
            // chkInvoiceNumberGroups
            // 
            chkInvoiceNumberGroups.AutoSize = true;
            chkInvoiceNumberGroups.Location = new System.Drawing.Point(14, 345);
            chkInvoiceNumberGroups.Name = "chkInvoiceNumberGroups";
            chkInvoiceNumberGroups.Size = new System.Drawing.Size(235, 17);
            chkInvoiceNumberGroups.TabIndex = 50;
            chkInvoiceNumberGroups.Text = "Разбивать по номеру/дате счет-фактуры";
            chkInvoiceNumberGroups.UseVisualStyleBackColor = true;
            // 
            // chkCodeNameUnitGroups
            // 
            chkCodeNameUnitGroups.AutoSize = true;
            chkCodeNameUnitGroups.Location = new System.Drawing.Point(14, 207);
            chkCodeNameUnitGroups.Name = "chkCodeNameUnitGroups";
            chkCodeNameUnitGroups.Size = new System.Drawing.Size(294, 17);
            chkCodeNameUnitGroups.TabIndex = 49;
            chkCodeNameUnitGroups.Text = "Разбивать по Коду/Названию/Ед.измерения товара";
            chkCodeNameUnitGroups.UseVisualStyleBackColor = true;
            // 
            // chkChequeGroup
            // 
            chkChequeGroup.AutoSize = true;
            chkChequeGroup.Location = new System.Drawing.Point(14, 368);
            chkChequeGroup.Name = "chkChequeGroup";
            chkChequeGroup.Size = new System.Drawing.Size(301, 17);
            chkChequeGroup.TabIndex = 51;
            chkChequeGroup.Text = "Разбивать по чекам (тип документов: Кассовые чеки)";
            chkChequeGroup.UseVisualStyleBackColor = true;
            // 
            // chkStoreGroup
            // 
            chkStoreGroup.AutoSize = true;
            chkStoreGroup.Checked = true;
            chkStoreGroup.CheckState = System.Windows.Forms.CheckState.Checked;
            chkStoreGroup.Location = new System.Drawing.Point(14, 324);
            chkStoreGroup.Name = "chkStoreGroup";
            chkStoreGroup.Size = new System.Drawing.Size(142, 17);
            chkStoreGroup.TabIndex = 48;
            chkStoreGroup.Text = "Разбивать по складам";
            chkStoreGroup.UseVisualStyleBackColor = true;
            // 
            // comboBoxScaleResult
            // 
            comboBoxScaleResult.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxScaleResult.FormattingEnabled = true;
            comboBoxScaleResult.Items.AddRange(new object[] { "2", "3", "4" });
            comboBoxScaleResult.Location = new System.Drawing.Point(283, 397);
            comboBoxScaleResult.Name = "comboBoxScaleResult";
            comboBoxScaleResult.Size = new System.Drawing.Size(63, 21);
            comboBoxScaleResult.TabIndex = 53;
            // 
            // labelScaleResult
            // 
            labelScaleResult.AutoSize = true;
            labelScaleResult.Location = new System.Drawing.Point(11, 400);
            labelScaleResult.Name = "labelScaleResult";
            labelScaleResult.Size = new System.Drawing.Size(268, 13);
            labelScaleResult.TabIndex = 52;
            labelScaleResult.Text = "Точность результата (колич.знаков после запятой)";
            // 
            // chkOffBalanceGroups
            // 
            chkOffBalanceGroups.AutoSize = true;
            chkOffBalanceGroups.Location = new System.Drawing.Point(14, 183);
            chkOffBalanceGroups.Name = "chkOffBalanceGroups";
            chkOffBalanceGroups.Size = new System.Drawing.Size(249, 17);
            chkOffBalanceGroups.TabIndex = 43;
            chkOffBalanceGroups.Text = "Разбивать по признаку \"Баланс/Забаланс\"";
            chkOffBalanceGroups.UseVisualStyleBackColor = true;
            // 
            // chkPaymentTypeGroups
            // 
            chkPaymentTypeGroups.AutoSize = true;
            chkPaymentTypeGroups.Location = new System.Drawing.Point(14, 160);
            chkPaymentTypeGroups.Name = "chkPaymentTypeGroups";
            chkPaymentTypeGroups.Size = new System.Drawing.Size(169, 17);
            chkPaymentTypeGroups.TabIndex = 42;
            chkPaymentTypeGroups.Text = "Разбивать по типам оплаты";
            chkPaymentTypeGroups.UseVisualStyleBackColor = true;
            // 
            // chbGTD
            // 
            chbGTD.AutoSize = true;
            chbGTD.Location = new System.Drawing.Point(14, 283);
            chbGTD.Name = "chbGTD";
            chbGTD.Size = new System.Drawing.Size(207, 17);
            chbGTD.TabIndex = 47;
            chbGTD.Text = "Выгружать ПН с разбивкой по ГТД";
            chbGTD.UseVisualStyleBackColor = true;
            // 
            // checkGroups
            // 
            checkGroups.AutoSize = true;
            checkGroups.Location = new System.Drawing.Point(14, 137);
            checkGroups.Name = "checkGroups";
            checkGroups.Size = new System.Drawing.Size(212, 17);
            checkGroups.TabIndex = 41;
            checkGroups.Text = "Разбивать по группам контрагентов";
            checkGroups.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            label1.BackColor = System.Drawing.Color.RoyalBlue;
            label1.ForeColor = System.Drawing.SystemColors.Window;
            label1.Location = new System.Drawing.Point(338, 232);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(13, 13);
            label1.TabIndex = 45;
            label1.Text = "?";
            toolTipController.SetToolTipIconType(label1, DevExpress.Utils.ToolTipIconType.Information);
            // 
            // chkPaymentType
            // 
            chkPaymentType.AutoSize = true;
            chkPaymentType.Location = new System.Drawing.Point(14, 251);
            chkPaymentType.Name = "chkPaymentType";
            chkPaymentType.Size = new System.Drawing.Size(278, 30);
            chkPaymentType.TabIndex = 46;
            chkPaymentType.Text = "Выгружать суммы по безналичному типу оплаты \r\nдля расходных накладных и кассовых смен";
            chkPaymentType.UseVisualStyleBackColor = true;
            // 
            // chkCashSessionMove
            // 
            chkCashSessionMove.AutoSize = true;
            chkCashSessionMove.Location = new System.Drawing.Point(14, 230);
            chkCashSessionMove.Name = "chkCashSessionMove";
            chkCashSessionMove.Size = new System.Drawing.Size(307, 17);
            chkCashSessionMove.TabIndex = 44;
            chkCashSessionMove.Text = "Выгружать расходные документы по движению партии";
            chkCashSessionMove.UseVisualStyleBackColor = true;
            // 
            // checkSupplier
            // 
            checkSupplier.AutoSize = true;
            checkSupplier.Location = new System.Drawing.Point(14, 113);
            checkSupplier.Name = "checkSupplier";
            checkSupplier.Size = new System.Drawing.Size(168, 17);
            checkSupplier.TabIndex = 40;
            checkSupplier.Text = "Разбивать по поставщикам";
            checkSupplier.UseVisualStyleBackColor = true;
            // 
            // checkDOS
            // 
            checkDOS.AutoSize = true;
            checkDOS.Location = new System.Drawing.Point(14, 89);
            checkDOS.Name = "checkDOS";
            checkDOS.Size = new System.Drawing.Size(174, 17);
            checkDOS.TabIndex = 39;
            checkDOS.Text = "Выгружать в кодировке DOS";
            checkDOS.UseVisualStyleBackColor = true;
            // 
            // checkQty
            // 
            checkQty.AutoSize = true;
            checkQty.Location = new System.Drawing.Point(14, 64);
            checkQty.Name = "checkQty";
            checkQty.Size = new System.Drawing.Size(143, 17);
            checkQty.TabIndex = 38;
            checkQty.Text = "Выгружать количество";
            checkQty.UseVisualStyleBackColor = true;
            // 
            // checkNds
            // 
            checkNds.AutoSize = true;
            checkNds.Location = new System.Drawing.Point(14, 39);
            checkNds.Name = "checkNds";
            checkNds.Size = new System.Drawing.Size(168, 17);
            checkNds.TabIndex = 37;
            checkNds.Text = "Разбивать по ставкам НДС";
            checkNds.UseVisualStyleBackColor = true;
            // 
            // chkCashSessionEndDate
            // 
            chkCashSessionEndDate.AutoSize = true;
            chkCashSessionEndDate.Location = new System.Drawing.Point(14, 7);
            chkCashSessionEndDate.Name = "chkCashSessionEndDate";
            chkCashSessionEndDate.Size = new System.Drawing.Size(230, 30);
            chkCashSessionEndDate.TabIndex = 36;
            chkCashSessionEndDate.Text = "При экспорте кассовых смен\r\nдата документа = дата закрытия смены";
            chkCashSessionEndDate.UseVisualStyleBackColor = true;
            // 
            // UserControlSettings
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(chkInvoiceNumberGroups);
            Controls.Add(chkCodeNameUnitGroups);
            Controls.Add(checkNds);
            Controls.Add(chkChequeGroup);
            Controls.Add(chkCashSessionEndDate);
            Controls.Add(chkStoreGroup);
            Controls.Add(checkQty);
            Controls.Add(comboBoxScaleResult);
            Controls.Add(checkDOS);
            Controls.Add(labelScaleResult);
            Controls.Add(checkSupplier);
            Controls.Add(chkOffBalanceGroups);
            Controls.Add(chkCashSessionMove);
            Controls.Add(chkPaymentTypeGroups);
            Controls.Add(chkPaymentType);
            Controls.Add(chbGTD);
            Controls.Add(label1);
            Controls.Add(checkGroups);
            Name = "UserControlSettings";
            Size = new System.Drawing.Size(370, 435);
            Load += new EventHandler(UserControlSettings_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
