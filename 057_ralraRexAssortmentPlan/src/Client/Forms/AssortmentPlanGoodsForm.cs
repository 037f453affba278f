/*
 * Edits one plan row, which may be a pharmacy plan row (ASSORTMENT_PLAN) or a base plan row
 * (BASE_ASSORTMENT_PLAN). The kind is found by casting the edited object, and the pharmacy name
 * and the supplier-correction flag are shown only for pharmacy rows. Object2Control copies
 * supplier, prices, markups and quantities into the controls, Control2Object copies them back, and
 * ValidateObject checks the markup range. isGroup changes only captions, while isApGoods calls
 * DisableNextPrevButtons. The minimum quantity has its own checkbox, which both enables its box
 * and marks the value as filled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.AssortmentPlan.BusinessObjects;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Controls;

namespace ralraRex.AssortmentPlan.Client.Forms
{
    /// <summary>
    /// Карточка строки ассортиментного плана: аптечного (ASSORTMENT_PLAN) или базового
    /// (BASE_ASSORTMENT_PLAN), для товара или для группы товаров. Правит цены, наценки,
    /// поставщика и количества строки.
    /// </summary>
    public class AssortmentPlanGoodsForm : BaseForm, IBaseFormMethods
    {
        /// <summary>
        /// Read by InitializeComponent for the first row's caption and by DocumentType, so it must
        /// be set before InitializeComponent runs.
        /// </summary>
        private readonly bool _isGroup;
        private readonly bool _isApGoods;

        private TableLayoutPanel tlpFields;
        private Label lGoods;
        private Label lContractor;
        private MetaPluginDictionarySelectControl mpSupplier;
        private NumericUpDown nPriceSup;
        private NumericUpDown nPriceSal;
        private NumericUpDown nAdpriceSal;
        private NumericUpDown nMinAdprice;
        private NumericUpDown nMaxAdprice;
        private CheckBox chkQuantityMin;
        private NumericUpDown nQuantityMin;
        private NumericUpDown nMaxBalance;
        private NumericUpDown nThresholdOrdering;
        private NumericUpDown nMinReserve;
        private CheckBox chkAutoCalc;
        private CheckBox chkApplySupplierCorrection;

        public AssortmentPlanGoodsForm(bool isGroup, bool isApGoods)
        {
            _isGroup = isGroup;
            _isApGoods = isApGoods;
            InitializeComponent();
            if (_isApGoods)
                DisableNextPrevButtons();
        }

        public string DocumentType
        {
            get
            {
                // Example: a group row of a base plan gives the base plan title followed by the
                // group suffix.
                string name = EditObject is ASSORTMENT_PLAN ? "Ассортиментный план" : "Базовый ассортиментный план";
                return _isGroup ? name + ": группа товаров" : name + ": товар";
            }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            // Anything that is not an ASSORTMENT_PLAN is handled as a BASE_ASSORTMENT_PLAN.
            ASSORTMENT_PLAN ap = editObject as ASSORTMENT_PLAN;
            BASE_ASSORTMENT_PLAN bap = editObject as BASE_ASSORTMENT_PLAN;
            lGoods.Text = editObject.RowText;
            lContractor.Text = ap != null ? ap.CONTRACTOR_NAME : string.Empty;
            lContractor.Visible = ap != null;
            chkApplySupplierCorrection.Visible = ap != null;
            if (ap != null)
            {
                // Pharmacy rows carry no supplier name here, so the picker gets only the id; base
                // rows pass their stored name.
                SetSupplier(ap.ID_SUPPLIER, null);
                SetValues(ap.PRICE_SUP, ap.PRICE_SAL, ap.ADPRICE_SAL, ap.MIN_ADPRICE, ap.MAX_ADPRICE, ap.QUANTITY_MIN,
                    ap.MAX_BALANCE, ap.THRESHOLD_ORDERING, ap.MIN_RESERVE);
                // The checkbox is set after the values; its CheckedChanged handler then enables or
                // disables the minimum box.
                chkQuantityMin.Checked = ap.QUANTITY_MIN_FILLED;
                chkAutoCalc.Checked = ap.AUTO_CALC;
                chkApplySupplierCorrection.Checked = ap.APPLY_SUPPLIER_CORRECTION;
            }
            else
            {
                SetSupplier(bap.ID_SUPPLIER, bap.SUPPLIER_NAME);
                SetValues(bap.PRICE_SUP, bap.PRICE_SAL, bap.ADPRICE_SAL, bap.MIN_ADPRICE, bap.MAX_ADPRICE, bap.QUANTITY_MIN,
                    bap.MAX_BALANCE, bap.THRESHOLD_ORDERING, bap.MIN_RESERVE);
                chkQuantityMin.Checked = bap.QUANTITY_MIN_FILLED;
                chkAutoCalc.Checked = bap.AUTO_CALC;
            }
        }

        public void Control2Object(IBusinessObject editObject)
        {
            ASSORTMENT_PLAN ap = editObject as ASSORTMENT_PLAN;
            BASE_ASSORTMENT_PLAN bap = editObject as BASE_ASSORTMENT_PLAN;
            // An unchecked minimum is sent as not filled (ToXml leaves it out) and kept at 0.
            decimal quantityMin = chkQuantityMin.Checked ? nQuantityMin.Value : 0;
            if (ap != null)
            {
                // Pharmacy rows store only the supplier id; base rows also store the name below.
                ap.ID_SUPPLIER = mpSupplier.Id;
                ap.PRICE_SUP = nPriceSup.Value;
                ap.PRICE_SAL = nPriceSal.Value;
                ap.ADPRICE_SAL = nAdpriceSal.Value;
                ap.MIN_ADPRICE = nMinAdprice.Value;
                ap.MAX_ADPRICE = nMaxAdprice.Value;
                ap.QUANTITY_MIN = quantityMin;
                ap.QUANTITY_MIN_FILLED = chkQuantityMin.Checked;
                ap.MAX_BALANCE = nMaxBalance.Value;
                ap.THRESHOLD_ORDERING = nThresholdOrdering.Value;
                ap.MIN_RESERVE = nMinReserve.Value;
                ap.AUTO_CALC = chkAutoCalc.Checked;
                ap.APPLY_SUPPLIER_CORRECTION = chkApplySupplierCorrection.Checked;
            }
            else
            {
                bap.ID_SUPPLIER = mpSupplier.Id;
                // Id 0 means the picker was cleared, so the stored name is cleared too; otherwise
                // the picker's text is kept for display.
                bap.SUPPLIER_NAME = mpSupplier.Id == 0 ? null : mpSupplier.Value.Text;
                bap.PRICE_SUP = nPriceSup.Value;
                bap.PRICE_SAL = nPriceSal.Value;
                bap.ADPRICE_SAL = nAdpriceSal.Value;
                bap.MIN_ADPRICE = nMinAdprice.Value;
                bap.MAX_ADPRICE = nMaxAdprice.Value;
                bap.QUANTITY_MIN = quantityMin;
                bap.QUANTITY_MIN_FILLED = chkQuantityMin.Checked;
                bap.MAX_BALANCE = nMaxBalance.Value;
                bap.THRESHOLD_ORDERING = nThresholdOrdering.Value;
                bap.MIN_RESERVE = nMinReserve.Value;
                bap.AUTO_CALC = chkAutoCalc.Checked;
            }
        }

        public void SetControlsState(bool canModify)
        {
            // Enables every non-label control, nQuantityMin included. The next line must come
            // after the loop so that the minimum box also depends on its checkbox.
            foreach (Control control in tlpFields.Controls)
            {
                if (!(control is Label))
                    control.Enabled = canModify;
            }
            nQuantityMin.Enabled = canModify && chkQuantityMin.Checked;
        }

        /// <summary>
        /// A maximum markup, when set, may not be below the minimum one.
        /// </summary>
        public bool ValidateObject(IBusinessObject editObject)
        {
            // A maximum of 0 counts as unset. Example: min 10, max 0 passes; min 10, max 5 fails
            // with a message and focus on the maximum; min 10, max 15 passes.
            if (nMaxAdprice.Value > 0 && nMaxAdprice.Value < nMinAdprice.Value)
            {
                MessageBox.Show(this, "Максимальная наценка меньше минимальной", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                nMaxAdprice.Focus();
                return false;
            }
            return true;
        }

        private void SetSupplier(long idSupplier, string supplierName)
        {
            // Three cases: id 0 empties the picker; a known name builds the item directly;
            // otherwise only the id is passed to the picker.
            if (idSupplier == 0)
                mpSupplier.Value = null;
            else if (supplierName != null)
                mpSupplier.Value = new ralraRex.MetaData.Client.DataRowItem(idSupplier, Guid.Empty, string.Empty, supplierName);
            else
                mpSupplier.Id = idSupplier;
        }

        /// <summary>
        /// Each box accepts ±999,999,999 with 2 decimals; NumericUpDown throws if a stored value
        /// falls outside that range.
        /// </summary>
        private void SetValues(decimal priceSup, decimal priceSal, decimal adpriceSal, decimal minAdprice, decimal maxAdprice,
            decimal quantityMin, decimal maxBalance, decimal thresholdOrdering, decimal minReserve)
        {
            nPriceSup.Value = priceSup;
            nPriceSal.Value = priceSal;
            nAdpriceSal.Value = adpriceSal;
            nMinAdprice.Value = minAdprice;
            nMaxAdprice.Value = maxAdprice;
            nQuantityMin.Value = quantityMin;
            nMaxBalance.Value = maxBalance;
            nThresholdOrdering.Value = thresholdOrdering;
            nMinReserve.Value = minReserve;
        }

        /// <summary>
        /// Every number box gets the same range and precision; each call appends a row, so the call
        /// order sets the row order.
        /// </summary>
        private NumericUpDown AddNumber(string caption)
        {
            NumericUpDown number = new NumericUpDown();
            number.DecimalPlaces = 2;
            number.Maximum = 999999999m;
            number.Minimum = -999999999m;
            number.Width = 120;
            AddRow(caption, number);
            return number;
        }

        /// <summary>
        /// The two-column table fills left to right, so a caption followed by its control makes one
        /// row.
        /// </summary>
        private void AddRow(string caption, Control control)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            label.Text = caption;
            tlpFields.Controls.Add(label);
            tlpFields.Controls.Add(control);
        }

        /// <summary>
        /// The minimum box sits on an uncaptioned row under its checkbox. The checkbox handler also
        /// checks CanModify, so ticking it in read-only mode does not enable the box. The pharmacy
        /// and supplier-correction rows exist for both kinds of row, and Object2Control hides them
        /// for base rows.
        /// </summary>
        private void InitializeComponent()
        {
            tlpFields = new TableLayoutPanel();
            lGoods = new Label();
            lContractor = new Label();
            mpSupplier = new MetaPluginDictionarySelectControl();
            chkQuantityMin = new CheckBox();
            chkAutoCalc = new CheckBox();
            chkApplySupplierCorrection = new CheckBox();
            SuspendLayout();

            tlpFields.ColumnCount = 2;
            tlpFields.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200F));
            tlpFields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpFields.Dock = DockStyle.Fill;
            tlpFields.Padding = new Padding(6);
            tlpFields.AutoScroll = true;

            lGoods.AutoSize = true;
            lGoods.Font = new Font(Font, FontStyle.Bold);
            lContractor.AutoSize = true;
            mpSupplier.PluginMnemocode = "CONTRACTOR";
            mpSupplier.ClearTextOnValidatingIfValueIsEmpty = true;
            mpSupplier.Width = 300;

            AddRow(_isGroup ? "Группа товаров:" : "Товар:", lGoods);
            AddRow("Аптека:", lContractor);
            AddRow("Поставщик:", mpSupplier);
            nPriceSup = AddNumber("Цена поставщика:");
            nPriceSal = AddNumber("Розничная цена:");
            nAdpriceSal = AddNumber("Наценка, %:");
            nMinAdprice = AddNumber("Минимальная наценка, %:");
            nMaxAdprice = AddNumber("Максимальная наценка, %:");
            chkQuantityMin.Text = "Задано";
            chkQuantityMin.CheckedChanged += delegate { nQuantityMin.Enabled = CanModify && chkQuantityMin.Checked; };
            AddRow("Минимальное количество:", chkQuantityMin);
            nQuantityMin = AddNumber(string.Empty);
            nMaxBalance = AddNumber("Максимальный остаток:");
            nThresholdOrdering = AddNumber("Порог формирования заказа:");
            nMinReserve = AddNumber("Страховой запас:");
            chkAutoCalc.Text = "Автоматический расчет";
            chkAutoCalc.AutoSize = true;
            AddRow(string.Empty, chkAutoCalc);
            chkApplySupplierCorrection.Text = "Применять поправку поставщика";
            chkApplySupplierCorrection.AutoSize = true;
            AddRow(string.Empty, chkApplySupplierCorrection);

            ClientSize = new Size(560, 470);
            Controls.Add(tlpFields);
            tlpFields.BringToFront();
            Name = "AssortmentPlanGoodsForm";
            ResumeLayout(false);
        }
    }
}
