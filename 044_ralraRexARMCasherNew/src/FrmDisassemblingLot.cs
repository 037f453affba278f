/*
 * Dialog that splits part of a stock lot into a smaller unit of measure and records the split
 * through the store logic. InitForm must run before the form is used: it checks marked (KIZ) goods
 * against the reserved cheque item, fills the unit combo with the goods' ratios and loads the
 * lot's own ratio into _baseScalingRatio, which every handler later reads. The whole-unit box and
 * the divided-unit box are kept in step by their TextChanged handlers. Both convert with selected
 * DENOMINATOR × base NUMERATOR ÷ selected NUMERATOR ÷ base DENOMINATOR. On confirm, buttonOk_Click
 * validates the input, lowers the cheque reservation, creates the disassembly act and keeps the
 * new lot id for the caller.
 */
using System;
using System.Linq;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.Controls;
using ralraRex.ARMCasher.Server;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMUtils;
using static ralraRex.MetaData.LicenseChecker;

namespace ralraRex.ARMCasherNew
{
    public class FrmDisassemblingLot : BaseFocusedForm
    {
        private STOCK_DETAIL _stockRecord;
        private ARM_SCALING_RATIO _baseScalingRatio;
        /// <summary>
        /// Stays Guid.Empty until ActDisassemblingLotProcess succeeds; while it holds a value, a
        /// later OK skips both the reservation change and a second act.
        /// </summary>
        private Guid _idNewLotGlobal;
        private CHEQUE_ITEM _reservedChequeItem;
        private DateTime _docDate;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private ralraRex.ARMCommon.Controls.ARMButton buttonCancel;
        private ralraRex.ARMCommon.Controls.ARMButton buttonOk;
        private NumericTextBox txtQuantityDivised;
        private System.Windows.Forms.ComboBox cmbUnit;
        private System.Windows.Forms.TextBox txtGoodsName;
        private ralraRex.ARMCommon.Controls.ARMLabel lblQuantity;
        private ralraRex.ARMCommon.Controls.ARMLabel label1;
        private ralraRex.ARMCommon.Controls.ARMLabel lblGoodsName;
        private NumericTextBox numAccessible;
        private ralraRex.ARMCommon.Controls.ARMLabel label2;
        private NumericTextBox txbQuantitySolid;
        private ralraRex.ARMCommon.Controls.ARMLabel armLabel1;

        public Guid IdNewLotGlobal { get { return _idNewLotGlobal; } }

        /// <summary>
        /// Truncates the box value to int; the box allows no decimal digits, so nothing is lost in
        /// practice.
        /// </summary>
        public int DisassembledQuantity
        {
            get { return (int)txtQuantityDivised.Value; }
        }

        /// <summary>
        /// Holds the single scanned KIZ of a marked item, or Guid.Empty for unmarked goods, and is
        /// passed unchanged to the disassembly act.
        /// </summary>
        private Guid IdKizGlobal = Guid.Empty;

        public FrmDisassemblingLot()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Unmarked goods get Guid.Empty with no checks. Marked goods need a cheque item holding
        /// exactly one KIZ and a quantity of at most 1; each other case throws with a message for
        /// the cashier.
        /// </summary>
        private Guid ExtractKizFromChequeItem(STOCK_DETAIL sd, CHEQUE_ITEM item)
        {
            if (!sd.IS_KIZ)
            {
                return Guid.Empty;
            }
            if (item == null)
            {
                throw new ApplicationException("Разукомплектация маркированного товара доступна только из основного окна АРМ");
            }
            if (!item.Kiz.Any())
            {
                throw new ApplicationException("Для разукомплектации маркированного товара требуется отсканировать КИЗ");
            }
            if (item.Kiz.Count > 1 || item.QUANTITY > 1)
            {
                throw new NotImplementedException("Разрешена разукомплектация только одной упаковки маркированного товара");
            }

            var result = item.Kiz.First().ID_KIZ_GLOBAL;
            // A marked item is split one pack at a time, so the whole-unit count is locked at its
            // current value.
            txbQuantitySolid.ReadOnly = true;
            return result;
        }

        public void InitForm(STOCK_DETAIL stockRecord, CHEQUE_ITEM reservedChequeItem, DateTime docDate)
        {
            IdKizGlobal = ExtractKizFromChequeItem(stockRecord, reservedChequeItem);
            _reservedChequeItem = reservedChequeItem;
            _stockRecord = stockRecord;
            txtGoodsName.Text = stockRecord.GOODS_NAME;
            // Marked goods therefore show 1 available, since the checks above allow exactly one
            // KIZ; other goods show the lot's ACCESSIBLE stock.
            numAccessible.Value = _stockRecord.IS_KIZ ? reservedChequeItem.Kiz.Count : stockRecord.ACCESSIBLE;
            _docDate = docDate;
            ARM_SCALING_RATIO_BL scalingRatioBL = new ARM_SCALING_RATIO_BL();
            var scalingRatioBaseList = scalingRatioBL.List(_stockRecord.ID_GOODS)
                                                     .OrderBy(x => x.DENOMINATOR)
                                                     .ToList();
            // Loaded before the combo gets its DataSource, because cmbUnit_SelectedIndexChanged
            // divides by this ratio and may run as soon as the combo is filled.
            _baseScalingRatio = scalingRatioBL.Load(_stockRecord.ID_SCALING_RATIO);

            if (_baseScalingRatio == null)
            {
                throw new Exception(@"Не удалось загрузить коэффициент пеерсчета для выбранной партии");
            }

            cmbUnit.DataSource = scalingRatioBaseList;
            cmbUnit.DisplayMember = "UNIT_NAME";
            // With several units, the one with the largest DENOMINATOR is preselected. With a
            // single unit, the combo keeps its default first item.
            if (scalingRatioBaseList.Count > 1)
            {
                cmbUnit.SelectedIndex = GetIndex(scalingRatioBaseList);
            }

            // Starts the divided count at the selected unit's DENOMINATOR, for example 10 for a
            // 1/10 unit.
            txtQuantityDivised.Value = ((ARM_SCALING_RATIO)cmbUnit.SelectedItem).DENOMINATOR;
            txbQuantitySolid.Focus();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            var quantityMin = (int)txtQuantityDivised.Value;
            var scalingItem = cmbUnit.SelectedItem as ARM_SCALING_RATIO;
            // Converts the divided count back to whole lot units, rounding up. Example: base 1/1
            // and selected 1/10 give a ratio of 10, so 25 divided units need ceil(25/10) = 3 whole
            // units.
            var lNumAccessible = Math.Ceiling((txtQuantityDivised.Value / ((decimal)scalingItem.DENOMINATOR * _baseScalingRatio.NUMERATOR / scalingItem.NUMERATOR / _baseScalingRatio.DENOMINATOR)));

            if (txbQuantitySolid.Value > numAccessible.Value)
            {
                throw new Exception(@"Недостаточно товара на складе");
            }

            if (lNumAccessible > numAccessible.Value)
            {
                throw new Exception(@"Недостаточно товара на складе");
            }


            if (scalingItem == null)
            {
                throw new Exception(@"Не указана единица измерения");
            }
            else if (_stockRecord.ID_SCALING_RATIO == scalingItem.ID_SCALING_RATIO)
            {
                UtilsArm.ShowMessageInformationOK(@"Нельзя разукомплектовывать в исходное измерение");
                return;
            }
            else
            {
                // Compares ratios as decimals. With a base of 1/1, a 1/10 unit (0.1) passes, while
                // a 2/1 unit (2) is rejected.
                if ((decimal)scalingItem.NUMERATOR / scalingItem.DENOMINATOR >
                    (decimal)_baseScalingRatio.NUMERATOR / _baseScalingRatio.DENOMINATOR)
                {
                    throw new Exception(@"Нельзя разукомплектовывать в измерение с меньшим коэффициентом деления");
                }
            }

            if (quantityMin <= 0)
            {
                throw new Exception(@"К-во разукомплектованных единиц должно превышать 0");
            }

            // Under the ChainStoreClient license only lots kept in a unit with DENOMINATOR ≤ 1 may
            // be split. Other setups instead require the converted lot quantity to be whole.
            if (License.LicensedModules.Contains(ralraRex.MetaData.LicensedModules.ChainStoreClient))
            {
                if (_baseScalingRatio.DENOMINATOR > 1)
                {
                    throw new Exception("Можно разукомплектовывать товар только в базовой единице измерения");
                }
            }
            else
            {
                var lotUnitQuantity = (decimal)DisassembledQuantity * ((decimal)scalingItem.DENOMINATOR) * ((decimal)_baseScalingRatio.NUMERATOR) / ((decimal)scalingItem.NUMERATOR) / ((decimal)_baseScalingRatio.DENOMINATOR);

                if (quantityMin > lotUnitQuantity)
                {
                    throw new Exception("К-во для разукомплектации превышает остаток");
                }
                if (lotUnitQuantity % 1 != 0)
                {
                    throw new Exception("Количество после разукомплектации нецелое");
                }
            }

            ARM_STORE_BL store = new ARM_STORE_BL();
            try
            {
                if (_idNewLotGlobal == default(Guid))
                {
                    if (_reservedChequeItem != null)
                    {
                        // Lowers the reservation by the whole units being split, but never below
                        // zero. Example: 3 reserved and 2 split leave 1, which is then re-reserved
                        // on the cheque.
                        int quantityToRelease = Convert.ToInt32(txbQuantitySolid.Value);
                        _reservedChequeItem.QUANTITY -= quantityToRelease > _reservedChequeItem.QUANTITY
                                                            ? _reservedChequeItem.QUANTITY
                                                            : quantityToRelease;
                        ARMLogger.Trace("Разукомплектация: резевр");
                        new STOCK_DETAIL_BL().Reserve(_reservedChequeItem.ID_LOT_GLOBAL, _reservedChequeItem.QUANTITY,
                                                      _reservedChequeItem.Cheque.ID_CHEQUE_GLOBAL);
                    }
                    ARMLogger.Trace("Разукомплектация: создание акта разукомплектации");
                    _idNewLotGlobal = store.ActDisassemblingLotProcess(_stockRecord.ID_LOT_GLOBAL,
                                                                         _stockRecord.ID_SCALING_RATIO,
                                                                         scalingItem.ID_SCALING_RATIO, quantityMin,
                                                                         _docDate, IdKizGlobal);
                }

                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            catch (Exception ex)
            {
                ARMLogger.Error(ex.Message);
                ARMLogger.Error(ex.ToString());

                DialogResult = System.Windows.Forms.DialogResult.Cancel;
                throw;
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Esc and Enter are routed to the button handlers here; KeyPreview is on, so the form sees
        /// them first. The key is still passed to the base handling afterwards.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            if (keyData == System.Windows.Forms.Keys.Escape)
            {
                buttonCancel_Click(null, null);
            }
            else if (keyData == System.Windows.Forms.Keys.Enter)
            {
                buttonOk_Click(null, null);
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void txtQuantityDivised_OnValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Over-stock input only sets the error marker and leaves the divided box unchanged.
        /// Otherwise divided = whole × ratio, for example 2 × 10 = 20.
        /// </summary>
        private void txbQuantitySolid_TextChanged(object sender, EventArgs e)
        {
            var lScalingItem = (decimal)((ARM_SCALING_RATIO)cmbUnit.SelectedItem).DENOMINATOR * _baseScalingRatio.NUMERATOR / ((ARM_SCALING_RATIO)cmbUnit.SelectedItem).NUMERATOR / _baseScalingRatio.DENOMINATOR;

            if (txbQuantitySolid.Value > numAccessible.Value)
            {
                errorProvider.SetError(txbQuantitySolid, @"Недостаточно товара на складе");
                return;
            }
            else
            {
                errorProvider.Clear();
            }

            // The other box's handler is detached during the write so the two handlers do not
            // trigger each other in a loop.
            txtQuantityDivised.TextChanged -= txtQuantityDivised_TextChanged;
            txtQuantityDivised.Value = txbQuantitySolid.Value * lScalingItem;
            txtQuantityDivised.TextChanged += txtQuantityDivised_TextChanged;
        }

        private void txtQuantityDivised_TextChanged(object sender, EventArgs e)
        {
            var lScalingItem = (decimal)((ARM_SCALING_RATIO)cmbUnit.SelectedItem).DENOMINATOR * _baseScalingRatio.NUMERATOR / ((ARM_SCALING_RATIO)cmbUnit.SelectedItem).NUMERATOR / _baseScalingRatio.DENOMINATOR;
            // Rounds up so that any part of a whole unit counts as a full unit taken from stock.
            var lNumAccessible = Math.Ceiling((txtQuantityDivised.Value / lScalingItem));

            if (lNumAccessible > numAccessible.Value)
            {
                errorProvider.SetError(txtQuantityDivised, @"Недостаточно товара на складе");
                return;
            }
            else
            {
                errorProvider.Clear();
            }
            // Detached for the same reason as in txbQuantitySolid_TextChanged: writing the rounded
            // whole count must not trigger a recalculation of the divided count.
            txbQuantitySolid.TextChanged -= txbQuantitySolid_TextChanged;
            txbQuantitySolid.Value = lNumAccessible;
            txbQuantitySolid.TextChanged += txbQuantitySolid_TextChanged;
        }

        private void cmbUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo can report no selection while its data is being bound; in that case
            // nothing is recomputed.
            var scalingRatioDivised = cmbUnit.SelectedItem as ARM_SCALING_RATIO;
            if (scalingRatioDivised == null)
            {
                return;
            }
            var rat = (decimal)scalingRatioDivised.DENOMINATOR * _baseScalingRatio.NUMERATOR / scalingRatioDivised.NUMERATOR /
                      _baseScalingRatio.DENOMINATOR;
            txtQuantityDivised.Value = txbQuantitySolid.Value * rat;
        }


        /// <summary>
        /// Expects a list of ARM_SCALING_RATIO and returns the index of the largest DENOMINATOR. On
        /// ties the first one wins, because the comparison is strict, and an empty list gives 0.
        /// </summary>
        private int GetIndex(System.Collections.IList scalingRatioBaseList)
        {

            var itemList = (System.Collections.Generic.IList<ralraRex.ARMCasher.BusinessObjects.ARM_SCALING_RATIO>)scalingRatioBaseList;
            var index = 0;

            int maxDenominator = 0;
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i].DENOMINATOR > maxDenominator)
                {
                    maxDenominator = itemList[i].DENOMINATOR;
                    index = i;
                }
            }

            return index;
        }

        /// <summary>
        /// Releases the designer container, which owns the error provider.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed-size dialog. Both quantity boxes start at 1 and allow no decimals,
        /// numAccessible is display-only, and OK and Cancel are also the form's Accept and Cancel
        /// buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmDisassemblingLot));
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.txtQuantityDivised = new NumericTextBox();
            this.cmbUnit = new System.Windows.Forms.ComboBox();
            this.txtGoodsName = new System.Windows.Forms.TextBox();
            this.lblQuantity = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.label1 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.lblGoodsName = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.buttonOk = new ralraRex.ARMCommon.Controls.ARMButton();
            this.buttonCancel = new ralraRex.ARMCommon.Controls.ARMButton();
            this.label2 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.numAccessible = new NumericTextBox();
            this.txbQuantitySolid = new NumericTextBox();
            this.armLabel1 = new ralraRex.ARMCommon.Controls.ARMLabel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // stpMain
            // 
            this.stpMain.Location = new System.Drawing.Point(0, 199);
            this.stpMain.Size = new System.Drawing.Size(428, 2);
            this.stpMain.Visible = false;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // txtQuantityDivised
            // 
            this.txtQuantityDivised.DecimalDigitCount = 0;
            this.txtQuantityDivised.Location = new System.Drawing.Point(183, 127);
            this.txtQuantityDivised.MaxValue = new decimal(new int[] { -1, -1, -1, 0 });
            this.txtQuantityDivised.Name = "txtQuantityDivised";
            this.txtQuantityDivised.NumericDigitCount = 10;
            this.txtQuantityDivised.Size = new System.Drawing.Size(72, 20);
            this.txtQuantityDivised.TabIndex = 1;
            this.txtQuantityDivised.Text = "1";
            this.txtQuantityDivised.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtQuantityDivised.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.txtQuantityDivised.TextChanged += new System.EventHandler(this.txtQuantityDivised_TextChanged);
            this.txtQuantityDivised.OnValueChanged += new System.EventHandler(this.txtQuantityDivised_OnValueChanged);
            // 
            // cmbUnit
            // 
            this.cmbUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUnit.FormattingEnabled = true;
            this.cmbUnit.Location = new System.Drawing.Point(183, 74);
            this.cmbUnit.Name = "cmbUnit";
            this.cmbUnit.Size = new System.Drawing.Size(72, 21);
            this.cmbUnit.TabIndex = 4;
            this.cmbUnit.SelectedIndexChanged += new System.EventHandler(this.cmbUnit_SelectedIndexChanged);
            // 
            // txtGoodsName
            // 
            this.txtGoodsName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtGoodsName.BackColor = System.Drawing.SystemColors.Window;
            this.txtGoodsName.Enabled = false;
            this.txtGoodsName.Location = new System.Drawing.Point(6, 20);
            this.txtGoodsName.Name = "txtGoodsName";
            this.txtGoodsName.ReadOnly = true;
            this.txtGoodsName.Size = new System.Drawing.Size(410, 20);
            this.txtGoodsName.TabIndex = 5;
            this.txtGoodsName.TabStop = false;
            // 
            // lblQuantity
            // 
            this.lblQuantity.AutoSize = true;
            this.lblQuantity.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblQuantity.Location = new System.Drawing.Point(12, 128);
            this.lblQuantity.Name = "lblQuantity";
            this.lblQuantity.Size = new System.Drawing.Size(145, 16);
            this.lblQuantity.TabIndex = 4;
            this.lblQuantity.Text = "Получить делённых:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(12, 75);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(165, 16);
            this.label1.TabIndex = 5;
            this.label1.Text = "Коэффициент деления:";
            // 
            // lblGoodsName
            // 
            this.lblGoodsName.AutoSize = true;
            this.lblGoodsName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblGoodsName.Location = new System.Drawing.Point(3, 3);
            this.lblGoodsName.Name = "lblGoodsName";
            this.lblGoodsName.Size = new System.Drawing.Size(110, 16);
            this.lblGoodsName.TabIndex = 7;
            this.lblGoodsName.Text = "Наименование:";
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOk.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonOk.Location = new System.Drawing.Point(12, 165);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(203, 24);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "Разукомплектовать (Enter)";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonCancel.Location = new System.Drawing.Point(297, 165);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(118, 24);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Отмена (Esc)";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label2.Location = new System.Drawing.Point(12, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(120, 16);
            this.label2.TabIndex = 4;
            this.label2.Text = "Доступно целых:";
            // 
            // numAccessible
            // 
            this.numAccessible.BackColor = System.Drawing.SystemColors.Window;
            this.numAccessible.DecimalDigitCount = 0;
            this.numAccessible.Enabled = false;
            this.numAccessible.Location = new System.Drawing.Point(183, 43);
            this.numAccessible.MaxValue = new decimal(new int[] { -1, -1, -1, 0 });
            this.numAccessible.Name = "numAccessible";
            this.numAccessible.NumericDigitCount = 10;
            this.numAccessible.ReadOnly = true;
            this.numAccessible.Size = new System.Drawing.Size(72, 20);
            this.numAccessible.TabIndex = 6;
            this.numAccessible.TabStop = false;
            this.numAccessible.Text = "0";
            this.numAccessible.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numAccessible.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // txbQuantitySolid
            // 
            this.txbQuantitySolid.DecimalDigitCount = 0;
            this.txbQuantitySolid.Location = new System.Drawing.Point(183, 101);
            this.txbQuantitySolid.MaxValue = new decimal(new int[] { -1, -1, -1, 0 });
            this.txbQuantitySolid.Name = "txbQuantitySolid";
            this.txbQuantitySolid.NumericDigitCount = 10;
            this.txbQuantitySolid.Size = new System.Drawing.Size(72, 20);
            this.txbQuantitySolid.TabIndex = 0;
            this.txbQuantitySolid.Text = "1";
            this.txbQuantitySolid.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txbQuantitySolid.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.txbQuantitySolid.TextChanged += new System.EventHandler(this.txbQuantitySolid_TextChanged);
            // 
            // armLabel1
            // 
            this.armLabel1.AutoSize = true;
            this.armLabel1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.armLabel1.Location = new System.Drawing.Point(12, 102);
            this.armLabel1.Name = "armLabel1";
            this.armLabel1.Size = new System.Drawing.Size(129, 16);
            this.armLabel1.TabIndex = 8;
            this.armLabel1.Text = "Разделить целых:";
            // 
            // FrmDisassemblingLot
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(428, 201);
            this.Controls.Add(this.txbQuantitySolid);
            this.Controls.Add(this.armLabel1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.txtGoodsName);
            this.Controls.Add(this.txtQuantityDivised);
            this.Controls.Add(this.numAccessible);
            this.Controls.Add(this.cmbUnit);
            this.Controls.Add(this.lblQuantity);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblGoodsName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDisassemblingLot";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Разукомплектация товара";
            this.Controls.SetChildIndex(this.lblGoodsName, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.lblQuantity, 0);
            this.Controls.SetChildIndex(this.cmbUnit, 0);
            this.Controls.SetChildIndex(this.numAccessible, 0);
            this.Controls.SetChildIndex(this.txtQuantityDivised, 0);
            this.Controls.SetChildIndex(this.txtGoodsName, 0);
            this.Controls.SetChildIndex(this.buttonOk, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.stpMain, 0);
            this.Controls.SetChildIndex(this.armLabel1, 0);
            this.Controls.SetChildIndex(this.txbQuantitySolid, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
