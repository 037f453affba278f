/*
 * A dialog for editing one line of a revaluation act. Init keeps the passed item and works on the
 * object returned by its Clone, exposed as Item, with the parent form. Object2Control and
 * Price2Control then fill the controls from Item. Edits to quantity, retail markup, retail price
 * with VAT and retail VAT all go to ValueChanged. ValueChanged writes the edited value into Item,
 * asks the parent ActRevaluation2Form to recalculate it, and redraws the derived fields. OK runs
 * Save and closes only when Save returns true; the caller then reads Item.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Pricing.Compilation;
using ralraRex.Pricing.Server;

namespace ralraRex.ActRevaluation2.Client
{
	public class ActRevaluation2ItemForm : Form
	{
		/// <summary>
		/// Set only by Init in add mode with a non-null newItem; Save then adds the original item's
		/// quantity to the edited one and recalculates.
		/// </summary>
		private bool _alreadyCounted;
		/// <summary>
		/// When true, the retail markup and retail price boxes stay read-only whatever the edit
		/// rights are.
		/// </summary>
		private bool _basedOnRequest;

		public ActRevaluation2ItemForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Passing true locks the retail VAT selector, so the retail VAT can't be changed from this
		/// dialog.
		/// </summary>
		public ActRevaluation2ItemForm(bool disableVatChange)
		    : this()
		{
			cbVatRetail.Enabled = !disableVatChange;
		}

		/// <summary>
		/// Value a numeric box held when it got focus; numericBoxValidated compares against it so
		/// an unchanged value triggers no recalculation.
		/// </summary>
		private decimal _oldValue;
		/// <summary>
		/// The item as passed to Init; its QUANTITY is shown in label23 and added back in Save.
		/// </summary>
		private ACT_REVALUATION2_ITEM _originalItem;
        private BaseForm _parentForm;

		/// <summary>
		/// Working object that ValueChanged edits and the parent recalculates; the caller reads it
		/// after the dialog returns OK.
		/// </summary>
		public ACT_REVALUATION2_ITEM Item { get; private set; }

        public string RetailPriceChangeReason
        {
            get { return edtRetailPriceChangeReason.Text; }
            set { edtRetailPriceChangeReason.Text = value; }
        }

		/// <summary>
		/// Must run before the form is shown, and parent must be an ActRevaluation2Form, since
		/// several methods cast it. Example in add mode: item has quantity 5, newItem has 3. Item
		/// is recalculated at 3 and label23 shows "Уже добавлено 5". On OK, Save raises it to 8 and
		/// recalculates again.
		/// </summary>
		public void Init(ACT_REVALUATION2_ITEM item, ACT_REVALUATION2_ITEM newItem, EEditMode editMode, BaseForm parent, bool basedOnRequest = false)
		{
			_originalItem = item;
			Item = (ACT_REVALUATION2_ITEM)item.Clone();
			_parentForm = parent;
		    _basedOnRequest = basedOnRequest;
            if (editMode == EEditMode.Add && newItem != null)
			{
				_alreadyCounted = true;
				Item.QUANTITY = newItem.QUANTITY;
				((ActRevaluation2Form)parent).CalculateItem(Item, null, hasAdprice: false, hasRetailPrice: true, uiCalcType: null);
				label23.Text = string.Format("Уже добавлено {0}", _originalItem.QUANTITY);
				label23.Visible = true;
			}
			else
			{
				label23.Visible = false;
			}
			// Weight goods get the Weight input settings; all others get N0.
			nbQty.Behavior.Settings = item.IS_WEIGHT ? NumericBehaviorSettings.Weight : NumericBehaviorSettings.N0;
			Object2Control();
			SetControlsState();
		}

		private void bCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void bOK_Click(object sender, EventArgs e)
		{
			if (!Save())
			{
				return;
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		private void Object2Control()
		{
			lGoods.Text = string.Format("{0}\r\n({1})", Item.GOODS, Item.PRODUCER);
			chkImportant.Checked = Item.IMPORTANT;
			nbRegisterPrice.Value = Item.REGISTER_PRICE;
			// DateTime.MinValue stands for no date and is shown as an empty box.
			tbBestBefore.Text = Item.BEST_BEFORE == DateTime.MinValue ? string.Empty : string.Format("{0:dd.MM.yyyy}", Item.BEST_BEFORE);
			tbSupplier.Text = Item.SUPPLIER;
			tbScaling.Text = Item.SCALING;
			nbRemain.Value = Item.QUANTITY_REM;
			nbOldPrice.Value = Item.OLD_PRICE;
			nbOldAdprice.Value = Item.OLD_ADPRICE;
			nbRetailAdprice.Value = Item.RETAIL_ADPRICE;
			nbISG.Value = Item.ISG;
			// Caps the quantity at the stock remaining and copies it to Item through ValueChanged,
			// so Item and the shown sums follow the capped quantity. This must run after
			// Price2Control, which sets the field from Item.
			Price2Control();
			// Caps the quantity at the stock remaining and copies it to Item through ValueChanged,
			// so Item and the shown sums follow the capped quantity. This must run
			// after Price2Control, which sets the field from Item.
			if (Item.QUANTITY_REM < Item.QUANTITY)
			{
				nbQty.Value = Item.QUANTITY_REM;
				ValueChanged(nbQty, null);
			}
		}

		/// <summary>
		/// Supplier sums are worked out here from the quantity box times the per-unit values, while
		/// retail sums come from Item as the parent calculated them. Example: quantity 4 and
		/// SUPPLIER_PRICE 12.50 give a supplier sum of 50.00.
		/// </summary>
		private void Price2Control()
		{
			nbQty.Value = Item.QUANTITY;
			nbProducerPrice.Value = Item.PRODUCER_PRICE;
			nbSupplierVat.Value = Item.SUPPLIER_VAT;
			nbSupplierAdprice.Value = Item.SUPPLIER_ADPRICE;
			nbSupplierPrice.Value = Item.SUPPLIER_PRICE;
			nbSupplierVatPerUnit.Value = ((IPricingItem)Item).SUPPLIER_VAT_PER_UNIT;
			nbSupplierPriceVat.Value = Item.SUPPLIER_PRICE_VAT;
			nbSupplierSum.Value = nbQty.Value * Item.SUPPLIER_PRICE;
			nbSupplierVatSum.Value = nbQty.Value * ((IPricingItem)Item).SUPPLIER_VAT_PER_UNIT;
			nbSupplierSumVat.Value = nbQty.Value * Item.SUPPLIER_PRICE_VAT;

			cbVatRetail.TaxRate = Item.RETAIL_VAT;
			nbRealRetailAdprice.Value = Item.RETAIL_ADPRICE;
			nbRetailPriceVat.Value = Item.RETAIL_PRICE_VAT;
			nbRetailSum.Value = Item.RETAIL_SUM;
			nbRetailVatSum.Value = Item.RETAIL_VAT_SUM;
			nbRetailSumVat.Value = Item.RETAIL_SUM_VAT;
		}

		/// <summary>
		/// The producer price box is always disabled. Quantity, markup and price need both the
		/// parent's CanModify and the item's CanModifyItem. The OK button follows only the parent's
		/// CanModify.
		/// </summary>
		private void SetControlsState()
		{
		    nbProducerPrice.Enabled = false;
			var parentEditable = _parentForm.CanModify;
            var itemEditable = ((ActRevaluation2Form)_parentForm).CanModifyItem;
            nbQty.ReadOnly = !parentEditable || !itemEditable;
            nbRetailAdprice.ReadOnly = _basedOnRequest || (!parentEditable || !itemEditable);
            nbRetailPriceVat.ReadOnly = _basedOnRequest || (!parentEditable || !itemEditable);

			bOK.Enabled = parentEditable;
		}

		/// <summary>
		/// A false result keeps the dialog open. Control2Object must run first so Item holds the
		/// quantity from the box before any add-back.
		/// </summary>
		private bool Save()
		{
			Control2Object();
			if (!ValidateObject())
			{
				return false;
			}
			if (_alreadyCounted)
			{
				Item.QUANTITY += _originalItem.QUANTITY;
                ((ActRevaluation2Form)_parentForm).CalculateItem(Item, null, hasAdprice: false, hasRetailPrice: true, uiCalcType: null);
			}
			return true;
		}

		private bool ValidateObject()
		{
			return true;
		}

		/// <summary>
		/// Runs the quantity path of ValueChanged, so Item is recalculated from whatever the
		/// quantity box shows.
		/// </summary>
		private void Control2Object()
		{
            ValueChanged(nbQty, null);
		}

		private void numericBoxEnter(object sender, EventArgs e)
		{
			_oldValue = ((ralraRexNumericBox)sender).Value;
		}

		/// <summary>
		/// hasAdprice is true when the markup box sent the change or the markup is above zero.
		/// hasRetailPrice is true only for the retail price box. A VAT change passes no
		/// recalculation type. After the parent recalculates Item, Price2Control and the reason box
		/// are refreshed from it.
		/// </summary>
		private void ValueChanged(object sender, EventArgs e)
		{
		    var isRecalcFromForm = sender == nbRetailAdprice;
			var recalc = isRecalcFromForm || (nbRetailAdprice.Value > 0);
            var priceChanged = sender == nbRetailPriceVat;
		    PricingRecalculationType? recalcType = null;
            if (sender == nbRetailAdprice)
            {
                recalcType = PricingRecalculationType.Percent;
                Item.RETAIL_ADPRICE = nbRetailAdprice.Value;
            }
            else if (sender == nbRetailPriceVat)
            {
                recalcType = PricingRecalculationType.Price;
                Item.RETAIL_PRICE_VAT = nbRetailPriceVat.Value;
            }
            else if (sender == nbQty)
            {
                recalcType = PricingRecalculationType.Quantity;
                Item.QUANTITY = nbQty.Value;
            }
            else if (sender == cbVatRetail)
            {
                // A null tax rate keeps the current VAT, and the retail VAT then takes that same
                // value.
                Item.VAT = cbVatRetail.TaxRate ?? Item.VAT;
                Item.RETAIL_VAT = cbVatRetail.TaxRate ?? Item.VAT;
            }
            ((ActRevaluation2Form)_parentForm).CalculateItem(Item, null, hasAdprice: recalc, hasRetailPrice: priceChanged, uiCalcType: recalcType);
			Price2Control();
            edtRetailPriceChangeReason.Text = Item.RETAIL_PRICE_CHANGE_REASON;
		}

		/// <summary>
		/// Recalculates only when the box value differs from the one saved on Enter.
		/// </summary>
		private void numericBoxValidated(object sender, EventArgs e)
		{
			if (_oldValue == ((ralraRexNumericBox)sender).Value)
			{
				return;
			}
			ValueChanged(sender, e);
		}

        /// <summary>
        /// Skips recalculation when the chosen rate equals the current retail VAT; a null selection
        /// always recalculates.
        /// </summary>
        private void cbVatRetail_ValueChangedByUser(object sender, EventArgs e)
        {
            if (Item.RETAIL_VAT == cbVatRetail.TaxRate && cbVatRetail.TaxRate != null)
            {
                return;
            }
            ValueChanged(sender, e);
        }

		/// <summary>
		/// KeyPreview is on, so the form sees Escape before the focused control. It closes as
		/// Cancel and the key press is suppressed.
		/// </summary>
		private void ActRevaluation2ItemForm_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData != Keys.Escape)
			{
				return;
			}
			DialogResult = DialogResult.Cancel;
			Close();
			e.SuppressKeyPress = true;
		}

		/// <summary>
		/// When the control marks a key as handled, the saved Enter value is replaced so that the
		/// next Validated comparison is expected to differ and a recalculation runs.
		/// </summary>
		private void numericBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!e.Handled)
			{
				return;
			}
            _oldValue = -999;
		}

		#region WinFormDesigner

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
		    this.groupBox1 = new System.Windows.Forms.GroupBox();
		    this.tbSupplier = new System.Windows.Forms.TextBox();
		    this.label11 = new System.Windows.Forms.Label();
		    this.tbBestBefore = new System.Windows.Forms.TextBox();
		    this.label1 = new System.Windows.Forms.Label();
		    this.chkImportant = new System.Windows.Forms.CheckBox();
		    this.nbRegisterPrice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
		    this.label10 = new System.Windows.Forms.Label();
		    this.nbRetailPriceVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
		    this.nbSupplierVatPerUnit = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
		    this.nbSupplierPriceVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
		    this.nbRealRetailAdprice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
		    this.nbRetailAdprice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
		    this.nbSupplierVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
		    this.nbSupplierPrice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
		    this.nbSupplierAdprice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
		    this.lGoods = new System.Windows.Forms.Label();
		    this.nbProducerPrice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
		    this.label7 = new System.Windows.Forms.Label();
		    this.label9 = new System.Windows.Forms.Label();
		    this.label8 = new System.Windows.Forms.Label();
		    this.label6 = new System.Windows.Forms.Label();
		    this.label5 = new System.Windows.Forms.Label();
		    this.label4 = new System.Windows.Forms.Label();
		    this.label3 = new System.Windows.Forms.Label();
		    this.label2 = new System.Windows.Forms.Label();
		    this.nbSupplierVatSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
		    this.nbSupplierSumVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
		    this.nbRetailSumVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
		    this.nbSupplierSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
		    this.nbRetailVatSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
		    this.nbRetailSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
		    this.bOK = new System.Windows.Forms.Button();
		    this.bCancel = new System.Windows.Forms.Button();
		    this.label12 = new System.Windows.Forms.Label();
		    this.label13 = new System.Windows.Forms.Label();
		    this.label14 = new System.Windows.Forms.Label();
		    this.label15 = new System.Windows.Forms.Label();
		    this.label16 = new System.Windows.Forms.Label();
		    this.label17 = new System.Windows.Forms.Label();
		    this.nbQty = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
		    this.label18 = new System.Windows.Forms.Label();
		    this.tbScaling = new System.Windows.Forms.TextBox();
		    this.label20 = new System.Windows.Forms.Label();
		    this.label19 = new System.Windows.Forms.Label();
		    this.nbRemain = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
		    this.groupBox2 = new System.Windows.Forms.GroupBox();
		    this.nbOldPrice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
		    this.label21 = new System.Windows.Forms.Label();
		    this.nbOldAdprice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
		    this.label22 = new System.Windows.Forms.Label();
		    this.label23 = new System.Windows.Forms.Label();
		    this.label24 = new System.Windows.Forms.Label();
		    this.nbISG = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
		    this.edtRetailPriceChangeReason = new System.Windows.Forms.TextBox();
		    this.label25 = new System.Windows.Forms.Label();
		    this.label26 = new System.Windows.Forms.Label();
		    this.cbVatRetail = new ralraRex.Dictionary.Client.DictionaryControl.ucTaxTypeSelect();
		    this.label27 = new System.Windows.Forms.Label();
		    this.SuspendLayout();
		    // 
		    // groupBox1
		    // 
		    this.groupBox1.Location = new System.Drawing.Point(17, 130);
		    this.groupBox1.Name = "groupBox1";
		    this.groupBox1.Size = new System.Drawing.Size(652, 9);
		    this.groupBox1.TabIndex = 15;
		    this.groupBox1.TabStop = false;
		    // 
		    // tbSupplier
		    // 
		    this.tbSupplier.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.tbSupplier.Location = new System.Drawing.Point(85, 101);
		    this.tbSupplier.Name = "tbSupplier";
		    this.tbSupplier.ReadOnly = true;
		    this.tbSupplier.Size = new System.Drawing.Size(455, 20);
		    this.tbSupplier.TabIndex = 7;
		    this.tbSupplier.TabStop = false;
		    // 
		    // label11
		    // 
		    this.label11.AutoSize = true;
		    this.label11.Location = new System.Drawing.Point(11, 103);
		    this.label11.Name = "label11";
		    this.label11.Size = new System.Drawing.Size(68, 13);
		    this.label11.TabIndex = 6;
		    this.label11.Text = "Поставщик:";
		    // 
		    // tbBestBefore
		    // 
		    this.tbBestBefore.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.tbBestBefore.Location = new System.Drawing.Point(430, 62);
		    this.tbBestBefore.Name = "tbBestBefore";
		    this.tbBestBefore.ReadOnly = true;
		    this.tbBestBefore.Size = new System.Drawing.Size(110, 20);
		    this.tbBestBefore.TabIndex = 5;
		    this.tbBestBefore.TabStop = false;
		    // 
		    // label1
		    // 
		    this.label1.AutoSize = true;
		    this.label1.Location = new System.Drawing.Point(340, 64);
		    this.label1.Name = "label1";
		    this.label1.Size = new System.Drawing.Size(84, 13);
		    this.label1.TabIndex = 4;
		    this.label1.Text = "Срок годности:";
		    // 
		    // chkImportant
		    // 
		    this.chkImportant.AutoSize = true;
		    this.chkImportant.Enabled = false;
		    this.chkImportant.Location = new System.Drawing.Point(15, 63);
		    this.chkImportant.Name = "chkImportant";
		    this.chkImportant.Size = new System.Drawing.Size(68, 17);
		    this.chkImportant.TabIndex = 1;
		    this.chkImportant.TabStop = false;
		    this.chkImportant.Text = "ЖНВЛП";
		    this.chkImportant.UseVisualStyleBackColor = true;
		    // 
		    // nbRegisterPrice
		    // 
		    this.nbRegisterPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.nbRegisterPrice.DecimalPlaces = 2;
		    this.nbRegisterPrice.DecimalSeparator = '.';
		    this.nbRegisterPrice.Location = new System.Drawing.Point(240, 62);
		    this.nbRegisterPrice.MaxLength = 18;
		    this.nbRegisterPrice.Name = "nbRegisterPrice";
		    this.nbRegisterPrice.Nullable = false;
		    this.nbRegisterPrice.Positive = true;
		    this.nbRegisterPrice.ReadOnly = true;
		    this.nbRegisterPrice.Size = new System.Drawing.Size(68, 20);
		    this.nbRegisterPrice.TabIndex = 3;
		    this.nbRegisterPrice.TabStop = false;
		    this.nbRegisterPrice.Text = "0.00";
		    this.nbRegisterPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		    this.nbRegisterPrice.ThousandSeparator = ' ';
		    this.nbRegisterPrice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimal;
		    this.nbRegisterPrice.Value = new decimal(new int[] {
		            0,
		            0,
		            0,
		            131072});
		    // 
		    // label10
		    // 
		    this.label10.AutoSize = true;
		    this.label10.Location = new System.Drawing.Point(87, 64);
		    this.label10.Name = "label10";
		    this.label10.Size = new System.Drawing.Size(156, 13);
		    this.label10.TabIndex = 2;
		    this.label10.Text = "Предельная цена произв-ля: ";
		    // 
		    // nbRetailPriceVat
		    // 
		    this.nbRetailPriceVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.nbRetailPriceVat.DecimalPlaces = 2;
		    this.nbRetailPriceVat.DecimalSeparator = '.';
		    this.nbRetailPriceVat.Location = new System.Drawing.Point(548, 207);
		    this.nbRetailPriceVat.MaxLength = 18;
		    this.nbRetailPriceVat.Name = "nbRetailPriceVat";
		    this.nbRetailPriceVat.Nullable = false;
		    this.nbRetailPriceVat.Positive = true;
		    this.nbRetailPriceVat.Size = new System.Drawing.Size(111, 20);
		    this.nbRetailPriceVat.TabIndex = 3;
		    this.nbRetailPriceVat.Text = "0.00";
		    this.nbRetailPriceVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		    this.nbRetailPriceVat.ThousandSeparator = ' ';
		    this.nbRetailPriceVat.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimal;
		    this.nbRetailPriceVat.Value = new decimal(new int[] {
		            0,
		            0,
		            0,
		            131072});
		    this.nbRetailPriceVat.Enter += new System.EventHandler(this.numericBoxEnter);
		    this.nbRetailPriceVat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
		    this.nbRetailPriceVat.Validated += new System.EventHandler(this.numericBoxValidated);
		    // 
		    // nbSupplierVatPerUnit
		    // 
		    this.nbSupplierVatPerUnit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.nbSupplierVatPerUnit.DecimalPlaces = 2;
		    this.nbSupplierVatPerUnit.DecimalSeparator = '.';
		    this.nbSupplierVatPerUnit.Location = new System.Drawing.Point(110, 207);
		    this.nbSupplierVatPerUnit.MaxLength = 18;
		    this.nbSupplierVatPerUnit.Name = "nbSupplierVatPerUnit";
		    this.nbSupplierVatPerUnit.Nullable = false;
		    this.nbSupplierVatPerUnit.Positive = true;
		    this.nbSupplierVatPerUnit.ReadOnly = true;
		    this.nbSupplierVatPerUnit.Size = new System.Drawing.Size(91, 20);
		    this.nbSupplierVatPerUnit.TabIndex = 29;
		    this.nbSupplierVatPerUnit.TabStop = false;
		    this.nbSupplierVatPerUnit.Text = "0.00";
		    this.nbSupplierVatPerUnit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		    this.nbSupplierVatPerUnit.ThousandSeparator = ' ';
		    this.nbSupplierVatPerUnit.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimal;
		    this.nbSupplierVatPerUnit.Value = new decimal(new int[] {
		            0,
		            0,
		            0,
		            131072});
		    // 
		    // nbSupplierPriceVat
		    // 
		    this.nbSupplierPriceVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.nbSupplierPriceVat.DecimalPlaces = 2;
		    this.nbSupplierPriceVat.DecimalSeparator = '.';
		    this.nbSupplierPriceVat.Location = new System.Drawing.Point(210, 207);
		    this.nbSupplierPriceVat.MaxLength = 18;
		    this.nbSupplierPriceVat.Name = "nbSupplierPriceVat";
		    this.nbSupplierPriceVat.Nullable = false;
		    this.nbSupplierPriceVat.Positive = true;
		    this.nbSupplierPriceVat.ReadOnly = true;
		    this.nbSupplierPriceVat.Size = new System.Drawing.Size(103, 20);
		    this.nbSupplierPriceVat.TabIndex = 31;
		    this.nbSupplierPriceVat.TabStop = false;
		    this.nbSupplierPriceVat.Text = "0.00";
		    this.nbSupplierPriceVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		    this.nbSupplierPriceVat.ThousandSeparator = ' ';
		    this.nbSupplierPriceVat.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimal;
		    this.nbSupplierPriceVat.Value = new decimal(new int[] {
		            0,
		            0,
		            0,
		            131072});
		    // 
		    // nbRealRetailAdprice
		    // 
		    this.nbRealRetailAdprice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.nbRealRetailAdprice.DecimalPlaces = 2;
		    this.nbRealRetailAdprice.DecimalSeparator = '.';
		    this.nbRealRetailAdprice.Location = new System.Drawing.Point(445, 246);
		    this.nbRealRetailAdprice.MaxLength = 18;
		    this.nbRealRetailAdprice.Name = "nbRealRetailAdprice";
		    this.nbRealRetailAdprice.Nullable = false;
		    this.nbRealRetailAdprice.Positive = true;
		    this.nbRealRetailAdprice.ReadOnly = true;
		    this.nbRealRetailAdprice.Size = new System.Drawing.Size(95, 20);
		    this.nbRealRetailAdprice.TabIndex = 34;
		    this.nbRealRetailAdprice.TabStop = false;
		    this.nbRealRetailAdprice.Text = "0.00";
		    this.nbRealRetailAdprice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		    this.nbRealRetailAdprice.ThousandSeparator = ' ';
		    this.nbRealRetailAdprice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimal;
		    this.nbRealRetailAdprice.Value = new decimal(new int[] {
		            0,
		            0,
		            0,
		            131072});
		    // 
		    // nbRetailAdprice
		    // 
		    this.nbRetailAdprice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.nbRetailAdprice.DecimalPlaces = 2;
		    this.nbRetailAdprice.DecimalSeparator = '.';
		    this.nbRetailAdprice.Location = new System.Drawing.Point(445, 207);
		    this.nbRetailAdprice.MaxLength = 18;
		    this.nbRetailAdprice.Name = "nbRetailAdprice";
		    this.nbRetailAdprice.Nullable = false;
		    this.nbRetailAdprice.Positive = false;
		    this.nbRetailAdprice.Size = new System.Drawing.Size(95, 20);
		    this.nbRetailAdprice.TabIndex = 2;
		    this.nbRetailAdprice.Text = "0.00";
		    this.nbRetailAdprice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		    this.nbRetailAdprice.ThousandSeparator = ' ';
		    this.nbRetailAdprice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimal;
		    this.nbRetailAdprice.Value = new decimal(new int[] {
		            0,
		            0,
		            0,
		            131072});
		    this.nbRetailAdprice.Enter += new System.EventHandler(this.numericBoxEnter);
		    this.nbRetailAdprice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
		    this.nbRetailAdprice.Validated += new System.EventHandler(this.numericBoxValidated);
		    // 
		    // nbSupplierVat
		    // 
		    this.nbSupplierVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.nbSupplierVat.DecimalPlaces = 0;
		    this.nbSupplierVat.DecimalSeparator = '.';
		    this.nbSupplierVat.Location = new System.Drawing.Point(331, 158);
		    this.nbSupplierVat.MaxLength = 18;
		    this.nbSupplierVat.Name = "nbSupplierVat";
		    this.nbSupplierVat.Nullable = false;
		    this.nbSupplierVat.Positive = true;
		    this.nbSupplierVat.ReadOnly = true;
		    this.nbSupplierVat.Size = new System.Drawing.Size(108, 20);
		    this.nbSupplierVat.TabIndex = 21;
		    this.nbSupplierVat.TabStop = false;
		    this.nbSupplierVat.Text = "0";
		    this.nbSupplierVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		    this.nbSupplierVat.ThousandSeparator = ' ';
		    this.nbSupplierVat.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimal;
		    this.nbSupplierVat.Value = new decimal(new int[] {
		            0,
		            0,
		            0,
		            0});
		    // 
		    // nbSupplierPrice
		    // 
		    this.nbSupplierPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.nbSupplierPrice.DecimalPlaces = 2;
		    this.nbSupplierPrice.DecimalSeparator = '.';
		    this.nbSupplierPrice.Location = new System.Drawing.Point(10, 207);
		    this.nbSupplierPrice.MaxLength = 18;
		    this.nbSupplierPrice.Name = "nbSupplierPrice";
		    this.nbSupplierPrice.Nullable = false;
		    this.nbSupplierPrice.Positive = true;
		    this.nbSupplierPrice.ReadOnly = true;
		    this.nbSupplierPrice.Size = new System.Drawing.Size(91, 20);
		    this.nbSupplierPrice.TabIndex = 27;
		    this.nbSupplierPrice.TabStop = false;
		    this.nbSupplierPrice.Text = "0.00";
		    this.nbSupplierPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		    this.nbSupplierPrice.ThousandSeparator = ' ';
		    this.nbSupplierPrice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimal;
		    this.nbSupplierPrice.Value = new decimal(new int[] {
		            0,
		            0,
		            0,
		            131072});
		    // 
		    // nbSupplierAdprice
		    // 
		    this.nbSupplierAdprice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.nbSupplierAdprice.DecimalPlaces = 2;
		    this.nbSupplierAdprice.DecimalSeparator = '.';
		    this.nbSupplierAdprice.Location = new System.Drawing.Point(110, 158);
		    this.nbSupplierAdprice.MaxLength = 18;
		    this.nbSupplierAdprice.Name = "nbSupplierAdprice";
		    this.nbSupplierAdprice.Nullable = false;
		    this.nbSupplierAdprice.Positive = true;
		    this.nbSupplierAdprice.ReadOnly = true;
		    this.nbSupplierAdprice.Size = new System.Drawing.Size(91, 20);
		    this.nbSupplierAdprice.TabIndex = 19;
		    this.nbSupplierAdprice.TabStop = false;
		    this.nbSupplierAdprice.Text = "0.00";
		    this.nbSupplierAdprice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		    this.nbSupplierAdprice.ThousandSeparator = ' ';
		    this.nbSupplierAdprice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimal;
		    this.nbSupplierAdprice.Value = new decimal(new int[] {
		            0,
		            0,
		            0,
		            131072});
		    // 
		    // lGoods
		    // 
		    this.lGoods.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
		    this.lGoods.Location = new System.Drawing.Point(11, 8);
		    this.lGoods.Name = "lGoods";
		    this.lGoods.Size = new System.Drawing.Size(499, 51);
		    this.lGoods.TabIndex = 0;
		    this.lGoods.Text = "Товар\r\n(Производитель)";
		    // 
		    // nbProducerPrice
		    // 
		    this.nbProducerPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.nbProducerPrice.DecimalPlaces = 2;
		    this.nbProducerPrice.DecimalSeparator = '.';
		    this.nbProducerPrice.Location = new System.Drawing.Point(10, 158);
		    this.nbProducerPrice.MaxLength = 18;
		    this.nbProducerPrice.Name = "nbProducerPrice";
		    this.nbProducerPrice.Nullable = false;
		    this.nbProducerPrice.Positive = true;
		    this.nbProducerPrice.ReadOnly = true;
		    this.nbProducerPrice.Size = new System.Drawing.Size(91, 20);
		    this.nbProducerPrice.TabIndex = 17;
		    this.nbProducerPrice.TabStop = false;
		    this.nbProducerPrice.Text = "0.00";
		    this.nbProducerPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		    this.nbProducerPrice.ThousandSeparator = ' ';
		    this.nbProducerPrice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimal;
		    this.nbProducerPrice.Value = new decimal(new int[] {
		            0,
		            0,
		            0,
		            131072});
		    this.nbProducerPrice.Enter += new System.EventHandler(this.numericBoxEnter);
		    this.nbProducerPrice.Validated += new System.EventHandler(this.numericBoxValidated);
		    // 
		    // label7
		    // 
		    this.label7.AutoSize = true;
		    this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
		    this.label7.Location = new System.Drawing.Point(545, 191);
		    this.label7.Name = "label7";
		    this.label7.Size = new System.Drawing.Size(119, 13);
		    this.label7.TabIndex = 35;
		    this.label7.Text = "Цена розн. с НДС:";
		    // 
		    // label9
		    // 
		    this.label9.AutoSize = true;
		    this.label9.Location = new System.Drawing.Point(113, 191);
		    this.label9.Name = "label9";
		    this.label9.Size = new System.Drawing.Size(91, 13);
		    this.label9.TabIndex = 28;
		    this.label9.Text = "в т.ч. НДС пост.:";
		    // 
		    // label8
		    // 
		    this.label8.AutoSize = true;
		    this.label8.Location = new System.Drawing.Point(207, 191);
		    this.label8.Name = "label8";
		    this.label8.Size = new System.Drawing.Size(101, 13);
		    this.label8.TabIndex = 30;
		    this.label8.Text = "Цена пост. с НДС:";
		    // 
		    // label6
		    // 
		    this.label6.AutoSize = true;
		    this.label6.Location = new System.Drawing.Point(442, 191);
		    this.label6.Name = "label6";
		    this.label6.Size = new System.Drawing.Size(68, 13);
		    this.label6.TabIndex = 32;
		    this.label6.Text = "Наценка, %:";
		    // 
		    // label5
		    // 
		    this.label5.AutoSize = true;
		    this.label5.Location = new System.Drawing.Point(328, 141);
		    this.label5.Name = "label5";
		    this.label5.Size = new System.Drawing.Size(119, 13);
		    this.label5.TabIndex = 20;
		    this.label5.Text = "Ставка НДС, пост., %:";
		    // 
		    // label4
		    // 
		    this.label4.AutoSize = true;
		    this.label4.Location = new System.Drawing.Point(7, 191);
		    this.label4.Name = "label4";
		    this.label4.Size = new System.Drawing.Size(101, 13);
		    this.label4.TabIndex = 26;
		    this.label4.Text = "Цена поставщика:";
		    // 
		    // label3
		    // 
		    this.label3.AutoSize = true;
		    this.label3.Location = new System.Drawing.Point(107, 141);
		    this.label3.Name = "label3";
		    this.label3.Size = new System.Drawing.Size(97, 13);
		    this.label3.TabIndex = 18;
		    this.label3.Text = "Опт. надбавка, %:";
		    // 
		    // label2
		    // 
		    this.label2.AutoSize = true;
		    this.label2.Location = new System.Drawing.Point(7, 141);
		    this.label2.Name = "label2";
		    this.label2.Size = new System.Drawing.Size(90, 13);
		    this.label2.TabIndex = 16;
		    this.label2.Text = "Цена произв-ля:";
		    // 
		    // nbSupplierVatSum
		    // 
		    this.nbSupplierVatSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.nbSupplierVatSum.DecimalPlaces = 2;
		    this.nbSupplierVatSum.DecimalSeparator = '.';
		    this.nbSupplierVatSum.Location = new System.Drawing.Point(110, 287);
		    this.nbSupplierVatSum.MaxLength = 18;
		    this.nbSupplierVatSum.Name = "nbSupplierVatSum";
		    this.nbSupplierVatSum.Nullable = false;
		    this.nbSupplierVatSum.Positive = true;
		    this.nbSupplierVatSum.ReadOnly = true;
		    this.nbSupplierVatSum.Size = new System.Drawing.Size(91, 20);
		    this.nbSupplierVatSum.TabIndex = 40;
		    this.nbSupplierVatSum.TabStop = false;
		    this.nbSupplierVatSum.Text = "0.00";
		    this.nbSupplierVatSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		    this.nbSupplierVatSum.ThousandSeparator = ' ';
		    this.nbSupplierVatSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimal;
		    this.nbSupplierVatSum.Value = new decimal(new int[] {
		            0,
		            0,
		            0,
		            131072});
		    // 
		    // nbSupplierSumVat
		    // 
		    this.nbSupplierSumVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.nbSupplierSumVat.DecimalPlaces = 2;
		    this.nbSupplierSumVat.DecimalSeparator = '.';
		    this.nbSupplierSumVat.Location = new System.Drawing.Point(210, 287);
		    this.nbSupplierSumVat.MaxLength = 18;
		    this.nbSupplierSumVat.Name = "nbSupplierSumVat";
		    this.nbSupplierSumVat.Nullable = false;
		    this.nbSupplierSumVat.Positive = true;
		    this.nbSupplierSumVat.ReadOnly = true;
		    this.nbSupplierSumVat.Size = new System.Drawing.Size(103, 20);
		    this.nbSupplierSumVat.TabIndex = 42;
		    this.nbSupplierSumVat.TabStop = false;
		    this.nbSupplierSumVat.Text = "0.00";
		    this.nbSupplierSumVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		    this.nbSupplierSumVat.ThousandSeparator = ' ';
		    this.nbSupplierSumVat.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimal;
		    this.nbSupplierSumVat.Value = new decimal(new int[] {
		            0,
		            0,
		            0,
		            131072});
		    // 
		    // nbRetailSumVat
		    // 
		    this.nbRetailSumVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.nbRetailSumVat.DecimalPlaces = 2;
		    this.nbRetailSumVat.DecimalSeparator = '.';
		    this.nbRetailSumVat.Location = new System.Drawing.Point(548, 287);
		    this.nbRetailSumVat.MaxLength = 18;
		    this.nbRetailSumVat.Name = "nbRetailSumVat";
		    this.nbRetailSumVat.Nullable = false;
		    this.nbRetailSumVat.Positive = true;
		    this.nbRetailSumVat.ReadOnly = true;
		    this.nbRetailSumVat.Size = new System.Drawing.Size(111, 20);
		    this.nbRetailSumVat.TabIndex = 48;
		    this.nbRetailSumVat.TabStop = false;
		    this.nbRetailSumVat.Text = "0.00";
		    this.nbRetailSumVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		    this.nbRetailSumVat.ThousandSeparator = ' ';
		    this.nbRetailSumVat.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimal;
		    this.nbRetailSumVat.Value = new decimal(new int[] {
		            0,
		            0,
		            0,
		            131072});
		    // 
		    // nbSupplierSum
		    // 
		    this.nbSupplierSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.nbSupplierSum.DecimalPlaces = 2;
		    this.nbSupplierSum.DecimalSeparator = '.';
		    this.nbSupplierSum.Location = new System.Drawing.Point(10, 287);
		    this.nbSupplierSum.MaxLength = 18;
		    this.nbSupplierSum.Name = "nbSupplierSum";
		    this.nbSupplierSum.Nullable = false;
		    this.nbSupplierSum.Positive = true;
		    this.nbSupplierSum.ReadOnly = true;
		    this.nbSupplierSum.Size = new System.Drawing.Size(91, 20);
		    this.nbSupplierSum.TabIndex = 38;
		    this.nbSupplierSum.TabStop = false;
		    this.nbSupplierSum.Text = "0.00";
		    this.nbSupplierSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		    this.nbSupplierSum.ThousandSeparator = ' ';
		    this.nbSupplierSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimal;
		    this.nbSupplierSum.Value = new decimal(new int[] {
		            0,
		            0,
		            0,
		            131072});
		    // 
		    // nbRetailVatSum
		    // 
		    this.nbRetailVatSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.nbRetailVatSum.DecimalPlaces = 2;
		    this.nbRetailVatSum.DecimalSeparator = '.';
		    this.nbRetailVatSum.Location = new System.Drawing.Point(445, 287);
		    this.nbRetailVatSum.MaxLength = 18;
		    this.nbRetailVatSum.Name = "nbRetailVatSum";
		    this.nbRetailVatSum.Nullable = false;
		    this.nbRetailVatSum.Positive = true;
		    this.nbRetailVatSum.ReadOnly = true;
		    this.nbRetailVatSum.Size = new System.Drawing.Size(95, 20);
		    this.nbRetailVatSum.TabIndex = 46;
		    this.nbRetailVatSum.TabStop = false;
		    this.nbRetailVatSum.Text = "0.00";
		    this.nbRetailVatSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		    this.nbRetailVatSum.ThousandSeparator = ' ';
		    this.nbRetailVatSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimal;
		    this.nbRetailVatSum.Value = new decimal(new int[] {
		            0,
		            0,
		            0,
		            131072});
		    // 
		    // nbRetailSum
		    // 
		    this.nbRetailSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.nbRetailSum.DecimalPlaces = 2;
		    this.nbRetailSum.DecimalSeparator = '.';
		    this.nbRetailSum.Location = new System.Drawing.Point(331, 287);
		    this.nbRetailSum.MaxLength = 18;
		    this.nbRetailSum.Name = "nbRetailSum";
		    this.nbRetailSum.Nullable = false;
		    this.nbRetailSum.Positive = true;
		    this.nbRetailSum.ReadOnly = true;
		    this.nbRetailSum.Size = new System.Drawing.Size(108, 20);
		    this.nbRetailSum.TabIndex = 44;
		    this.nbRetailSum.TabStop = false;
		    this.nbRetailSum.Text = "0.00";
		    this.nbRetailSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		    this.nbRetailSum.ThousandSeparator = ' ';
		    this.nbRetailSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimal;
		    this.nbRetailSum.Value = new decimal(new int[] {
		            0,
		            0,
		            0,
		            131072});
		    // 
		    // bOK
		    // 
		    this.bOK.Location = new System.Drawing.Point(508, 346);
		    this.bOK.Name = "bOK";
		    this.bOK.Size = new System.Drawing.Size(75, 23);
		    this.bOK.TabIndex = 4;
		    this.bOK.Text = "OK";
		    this.bOK.UseVisualStyleBackColor = true;
		    this.bOK.Click += new System.EventHandler(this.bOK_Click);
		    // 
		    // bCancel
		    // 
		    this.bCancel.Location = new System.Drawing.Point(589, 346);
		    this.bCancel.Name = "bCancel";
		    this.bCancel.Size = new System.Drawing.Size(75, 23);
		    this.bCancel.TabIndex = 5;
		    this.bCancel.Text = "Отмена";
		    this.bCancel.UseVisualStyleBackColor = true;
		    this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
		    // 
		    // label12
		    // 
		    this.label12.AutoSize = true;
		    this.label12.Location = new System.Drawing.Point(7, 269);
		    this.label12.Name = "label12";
		    this.label12.Size = new System.Drawing.Size(73, 13);
		    this.label12.TabIndex = 37;
		    this.label12.Text = "Сумма пост.:";
		    // 
		    // label13
		    // 
		    this.label13.AutoSize = true;
		    this.label13.Location = new System.Drawing.Point(107, 269);
		    this.label13.Name = "label13";
		    this.label13.Size = new System.Drawing.Size(100, 13);
		    this.label13.TabIndex = 39;
		    this.label13.Text = "Сумма НДС пост.:";
		    // 
		    // label14
		    // 
		    this.label14.AutoSize = true;
		    this.label14.Location = new System.Drawing.Point(210, 269);
		    this.label14.Name = "label14";
		    this.label14.Size = new System.Drawing.Size(109, 13);
		    this.label14.TabIndex = 41;
		    this.label14.Text = "Сумма пост. с НДС:";
		    // 
		    // label15
		    // 
		    this.label15.AutoSize = true;
		    this.label15.Location = new System.Drawing.Point(328, 269);
		    this.label15.Name = "label15";
		    this.label15.Size = new System.Drawing.Size(74, 13);
		    this.label15.TabIndex = 43;
		    this.label15.Text = "Сумма розн.:";
		    // 
		    // label16
		    // 
		    this.label16.AutoSize = true;
		    this.label16.Location = new System.Drawing.Point(442, 269);
		    this.label16.Name = "label16";
		    this.label16.Size = new System.Drawing.Size(101, 13);
		    this.label16.TabIndex = 45;
		    this.label16.Text = "Сумма НДС розн.:";
		    // 
		    // label17
		    // 
		    this.label17.AutoSize = true;
		    this.label17.Location = new System.Drawing.Point(543, 269);
		    this.label17.Name = "label17";
		    this.label17.Size = new System.Drawing.Size(110, 13);
		    this.label17.TabIndex = 47;
		    this.label17.Text = "Сумма розн. с НДС:";
		    // 
		    // nbQty
		    // 
		    this.nbQty.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.nbQty.DecimalPlaces = 0;
		    this.nbQty.DecimalSeparator = '.';
		    this.nbQty.Location = new System.Drawing.Point(560, 23);
		    this.nbQty.MaxLength = 18;
		    this.nbQty.Name = "nbQty";
		    this.nbQty.Nullable = false;
		    this.nbQty.Positive = true;
		    this.nbQty.Size = new System.Drawing.Size(109, 20);
		    this.nbQty.TabIndex = 0;
		    this.nbQty.Text = "0";
		    this.nbQty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		    this.nbQty.ThousandSeparator = ' ';
		    this.nbQty.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimal;
		    this.nbQty.Value = new decimal(new int[] {
		            0,
		            0,
		            0,
		            0});
		    this.nbQty.Enter += new System.EventHandler(this.numericBoxEnter);
		    this.nbQty.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
		    this.nbQty.Validated += new System.EventHandler(this.numericBoxValidated);
		    // 
		    // label18
		    // 
		    this.label18.AutoSize = true;
		    this.label18.Location = new System.Drawing.Point(557, 7);
		    this.label18.Name = "label18";
		    this.label18.Size = new System.Drawing.Size(69, 13);
		    this.label18.TabIndex = 8;
		    this.label18.Text = "Количество:";
		    // 
		    // tbScaling
		    // 
		    this.tbScaling.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.tbScaling.Location = new System.Drawing.Point(560, 62);
		    this.tbScaling.Name = "tbScaling";
		    this.tbScaling.ReadOnly = true;
		    this.tbScaling.Size = new System.Drawing.Size(109, 20);
		    this.tbScaling.TabIndex = 11;
		    this.tbScaling.TabStop = false;
		    // 
		    // label20
		    // 
		    this.label20.AutoSize = true;
		    this.label20.Location = new System.Drawing.Point(557, 46);
		    this.label20.Name = "label20";
		    this.label20.Size = new System.Drawing.Size(112, 13);
		    this.label20.TabIndex = 10;
		    this.label20.Text = "Единица измерения:";
		    // 
		    // label19
		    // 
		    this.label19.AutoSize = true;
		    this.label19.Location = new System.Drawing.Point(557, 85);
		    this.label19.Name = "label19";
		    this.label19.Size = new System.Drawing.Size(63, 13);
		    this.label19.TabIndex = 12;
		    this.label19.Text = "На складе:";
		    // 
		    // nbRemain
		    // 
		    this.nbRemain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.nbRemain.DecimalPlaces = 2;
		    this.nbRemain.DecimalSeparator = '.';
		    this.nbRemain.Location = new System.Drawing.Point(560, 101);
		    this.nbRemain.MaxLength = 18;
		    this.nbRemain.Name = "nbRemain";
		    this.nbRemain.Nullable = false;
		    this.nbRemain.Positive = true;
		    this.nbRemain.ReadOnly = true;
		    this.nbRemain.Size = new System.Drawing.Size(109, 20);
		    this.nbRemain.TabIndex = 13;
		    this.nbRemain.TabStop = false;
		    this.nbRemain.Text = "0.00";
		    this.nbRemain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		    this.nbRemain.ThousandSeparator = ' ';
		    this.nbRemain.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimal;
		    this.nbRemain.Value = new decimal(new int[] {
		            0,
		            0,
		            0,
		            131072});
		    // 
		    // groupBox2
		    // 
		    this.groupBox2.Location = new System.Drawing.Point(547, 8);
		    this.groupBox2.Name = "groupBox2";
		    this.groupBox2.Size = new System.Drawing.Size(4, 127);
		    this.groupBox2.TabIndex = 14;
		    this.groupBox2.TabStop = false;
		    // 
		    // nbOldPrice
		    // 
		    this.nbOldPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.nbOldPrice.DecimalPlaces = 2;
		    this.nbOldPrice.DecimalSeparator = '.';
		    this.nbOldPrice.Location = new System.Drawing.Point(546, 158);
		    this.nbOldPrice.MaxLength = 18;
		    this.nbOldPrice.Name = "nbOldPrice";
		    this.nbOldPrice.Nullable = false;
		    this.nbOldPrice.Positive = true;
		    this.nbOldPrice.ReadOnly = true;
		    this.nbOldPrice.Size = new System.Drawing.Size(113, 20);
		    this.nbOldPrice.TabIndex = 25;
		    this.nbOldPrice.TabStop = false;
		    this.nbOldPrice.Text = "0.00";
		    this.nbOldPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		    this.nbOldPrice.ThousandSeparator = ' ';
		    this.nbOldPrice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimal;
		    this.nbOldPrice.Value = new decimal(new int[] {
		            0,
		            0,
		            0,
		            131072});
		    // 
		    // label21
		    // 
		    this.label21.AutoSize = true;
		    this.label21.Location = new System.Drawing.Point(543, 141);
		    this.label21.Name = "label21";
		    this.label21.Size = new System.Drawing.Size(73, 13);
		    this.label21.TabIndex = 24;
		    this.label21.Text = "Старая цена:";
		    // 
		    // nbOldAdprice
		    // 
		    this.nbOldAdprice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.nbOldAdprice.DecimalPlaces = 2;
		    this.nbOldAdprice.DecimalSeparator = '.';
		    this.nbOldAdprice.Location = new System.Drawing.Point(445, 158);
		    this.nbOldAdprice.MaxLength = 18;
		    this.nbOldAdprice.Name = "nbOldAdprice";
		    this.nbOldAdprice.Nullable = false;
		    this.nbOldAdprice.Positive = true;
		    this.nbOldAdprice.ReadOnly = true;
		    this.nbOldAdprice.Size = new System.Drawing.Size(95, 20);
		    this.nbOldAdprice.TabIndex = 23;
		    this.nbOldAdprice.TabStop = false;
		    this.nbOldAdprice.Text = "0.00";
		    this.nbOldAdprice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		    this.nbOldAdprice.ThousandSeparator = ' ';
		    this.nbOldAdprice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimal;
		    this.nbOldAdprice.Value = new decimal(new int[] {
		            0,
		            0,
		            0,
		            131072});
		    // 
		    // label22
		    // 
		    this.label22.AutoSize = true;
		    this.label22.Location = new System.Drawing.Point(442, 141);
		    this.label22.Name = "label22";
		    this.label22.Size = new System.Drawing.Size(91, 13);
		    this.label22.TabIndex = 22;
		    this.label22.Text = "Старая наценка:";
		    // 
		    // label23
		    // 
		    this.label23.AutoSize = true;
		    this.label23.ForeColor = System.Drawing.Color.Red;
		    this.label23.Location = new System.Drawing.Point(10, 351);
		    this.label23.Name = "label23";
		    this.label23.Size = new System.Drawing.Size(41, 13);
		    this.label23.TabIndex = 51;
		    this.label23.Text = "label23";
		    // 
		    // label24
		    // 
		    this.label24.AutoSize = true;
		    this.label24.Location = new System.Drawing.Point(8, 230);
		    this.label24.Name = "label24";
		    this.label24.Size = new System.Drawing.Size(71, 13);
		    this.label24.TabIndex = 52;
		    this.label24.Text = "Резерв ИСГ:";
		    // 
		    // nbISG
		    // 
		    this.nbISG.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.nbISG.DecimalPlaces = 2;
		    this.nbISG.DecimalSeparator = '.';
		    this.nbISG.Location = new System.Drawing.Point(10, 246);
		    this.nbISG.MaxLength = 18;
		    this.nbISG.Name = "nbISG";
		    this.nbISG.Nullable = false;
		    this.nbISG.Positive = false;
		    this.nbISG.ReadOnly = true;
		    this.nbISG.Size = new System.Drawing.Size(91, 20);
		    this.nbISG.TabIndex = 53;
		    this.nbISG.TabStop = false;
		    this.nbISG.Text = "0.00";
		    this.nbISG.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		    this.nbISG.ThousandSeparator = ' ';
		    this.nbISG.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimal;
		    this.nbISG.Value = new decimal(new int[] {
		            0,
		            0,
		            0,
		            131072});
		    // 
		    // edtRetailPriceChangeReason
		    // 
		    this.edtRetailPriceChangeReason.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.edtRetailPriceChangeReason.Location = new System.Drawing.Point(85, 317);
		    this.edtRetailPriceChangeReason.Name = "edtRetailPriceChangeReason";
		    this.edtRetailPriceChangeReason.ReadOnly = true;
		    this.edtRetailPriceChangeReason.Size = new System.Drawing.Size(574, 20);
		    this.edtRetailPriceChangeReason.TabIndex = 55;
		    this.edtRetailPriceChangeReason.TabStop = false;
		    // 
		    // label25
		    // 
		    this.label25.AutoSize = true;
		    this.label25.Location = new System.Drawing.Point(7, 319);
		    this.label25.Name = "label25";
		    this.label25.Size = new System.Drawing.Size(80, 13);
		    this.label25.TabIndex = 54;
		    this.label25.Text = "Комментарий:";
		    // 
		    // label26
		    // 
		    this.label26.AutoSize = true;
		    this.label26.Location = new System.Drawing.Point(442, 230);
		    this.label26.Name = "label26";
		    this.label26.Size = new System.Drawing.Size(97, 13);
		    this.label26.TabIndex = 56;
		    this.label26.Text = "Реал. наценка, %:";
		    // 
		    // cbVatRetail
		    // 
		    this.cbVatRetail.ClearTextOnValidatingIfValueIsEmpty = true;
		    this.cbVatRetail.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.LeftRight;
		    this.cbVatRetail.FocusAfterSelectEntity = true;
		    this.cbVatRetail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
		    this.cbVatRetail.Location = new System.Drawing.Point(331, 207);
		    this.cbVatRetail.Name = "cbVatRetail";
		    this.cbVatRetail.PluginMnemocode = "TAX_TYPE";
		    this.cbVatRetail.SelectNextControlAfterSelectEntity = false;
		    this.cbVatRetail.Size = new System.Drawing.Size(108, 20);
		    this.cbVatRetail.TabIndex = 1;
		    this.cbVatRetail.UseEnterToOpenPlugin = true;
		    this.cbVatRetail.UseSpaceToOpenPlugin = true;
		    this.cbVatRetail.ValueChangedByUser += new System.EventHandler(this.cbVatRetail_ValueChangedByUser);
		    // 
		    // label27
		    // 
		    this.label27.AutoSize = true;
		    this.label27.Location = new System.Drawing.Point(328, 191);
		    this.label27.Name = "label27";
		    this.label27.Size = new System.Drawing.Size(120, 13);
		    this.label27.TabIndex = 58;
		    this.label27.Text = "Ставка НДС, розн., %:";
		    // 
		    // ActRevaluation2ItemForm
		    // 
		    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		    this.ClientSize = new System.Drawing.Size(678, 381);
		    this.Controls.Add(this.cbVatRetail);
		    this.Controls.Add(this.edtRetailPriceChangeReason);
		    this.Controls.Add(this.label25);
		    this.Controls.Add(this.nbISG);
		    this.Controls.Add(this.label24);
		    this.Controls.Add(this.label23);
		    this.Controls.Add(this.label22);
		    this.Controls.Add(this.nbOldAdprice);
		    this.Controls.Add(this.label21);
		    this.Controls.Add(this.nbOldPrice);
		    this.Controls.Add(this.groupBox2);
		    this.Controls.Add(this.nbRemain);
		    this.Controls.Add(this.label19);
		    this.Controls.Add(this.tbScaling);
		    this.Controls.Add(this.label20);
		    this.Controls.Add(this.nbQty);
		    this.Controls.Add(this.label18);
		    this.Controls.Add(this.label17);
		    this.Controls.Add(this.label16);
		    this.Controls.Add(this.label15);
		    this.Controls.Add(this.label14);
		    this.Controls.Add(this.label13);
		    this.Controls.Add(this.label12);
		    this.Controls.Add(this.bCancel);
		    this.Controls.Add(this.bOK);
		    this.Controls.Add(this.nbRetailSum);
		    this.Controls.Add(this.nbRetailVatSum);
		    this.Controls.Add(this.nbSupplierVatSum);
		    this.Controls.Add(this.nbSupplierSumVat);
		    this.Controls.Add(this.nbRetailSumVat);
		    this.Controls.Add(this.nbSupplierSum);
		    this.Controls.Add(this.groupBox1);
		    this.Controls.Add(this.tbSupplier);
		    this.Controls.Add(this.label11);
		    this.Controls.Add(this.tbBestBefore);
		    this.Controls.Add(this.label1);
		    this.Controls.Add(this.chkImportant);
		    this.Controls.Add(this.nbRegisterPrice);
		    this.Controls.Add(this.label10);
		    this.Controls.Add(this.nbRetailPriceVat);
		    this.Controls.Add(this.nbSupplierVatPerUnit);
		    this.Controls.Add(this.nbSupplierPriceVat);
		    this.Controls.Add(this.nbRealRetailAdprice);
		    this.Controls.Add(this.nbRetailAdprice);
		    this.Controls.Add(this.nbSupplierVat);
		    this.Controls.Add(this.nbSupplierPrice);
		    this.Controls.Add(this.nbSupplierAdprice);
		    this.Controls.Add(this.lGoods);
		    this.Controls.Add(this.nbProducerPrice);
		    this.Controls.Add(this.label7);
		    this.Controls.Add(this.label9);
		    this.Controls.Add(this.label8);
		    this.Controls.Add(this.label6);
		    this.Controls.Add(this.label5);
		    this.Controls.Add(this.label4);
		    this.Controls.Add(this.label3);
		    this.Controls.Add(this.label2);
		    this.Controls.Add(this.label27);
		    this.Controls.Add(this.label26);
		    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		    this.KeyPreview = true;
		    this.MaximizeBox = false;
		    this.MinimizeBox = false;
		    this.Name = "ActRevaluation2ItemForm";
		    this.ShowInTaskbar = false;
		    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		    this.Text = "Строка акта переоценки";
		    this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ActRevaluation2ItemForm_KeyDown);
		    this.ResumeLayout(false);
		    this.PerformLayout();

		}

		#endregion

		/// <summary>
		/// InitializeComponent never assigns this, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox tbSupplier;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox tbBestBefore;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox chkImportant;
		private ralraRex.CommonEx.Controls.ralraRexNumericBox nbRegisterPrice;
		private System.Windows.Forms.Label label10;
		private ralraRex.CommonEx.Controls.ralraRexNumericBox nbRetailPriceVat;
		private ralraRex.CommonEx.Controls.ralraRexNumericBox nbSupplierVatPerUnit;
		private ralraRex.CommonEx.Controls.ralraRexNumericBox nbSupplierPriceVat;
		private ralraRex.CommonEx.Controls.ralraRexNumericBox nbRealRetailAdprice;
		private ralraRex.CommonEx.Controls.ralraRexNumericBox nbRetailAdprice;
		private ralraRex.CommonEx.Controls.ralraRexNumericBox nbSupplierVat;
		private ralraRex.CommonEx.Controls.ralraRexNumericBox nbSupplierPrice;
		private ralraRex.CommonEx.Controls.ralraRexNumericBox nbSupplierAdprice;
		private System.Windows.Forms.Label lGoods;
		private ralraRex.CommonEx.Controls.ralraRexNumericBox nbProducerPrice;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private ralraRex.CommonEx.Controls.ralraRexNumericBox nbSupplierVatSum;
		private ralraRex.CommonEx.Controls.ralraRexNumericBox nbSupplierSumVat;
		private ralraRex.CommonEx.Controls.ralraRexNumericBox nbRetailSumVat;
		private ralraRex.CommonEx.Controls.ralraRexNumericBox nbSupplierSum;
		private ralraRex.CommonEx.Controls.ralraRexNumericBox nbRetailVatSum;
		private ralraRex.CommonEx.Controls.ralraRexNumericBox nbRetailSum;
		private System.Windows.Forms.Button bOK;
		private System.Windows.Forms.Button bCancel;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label17;
		private ralraRex.CommonEx.Controls.ralraRexNumericBox nbQty;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.TextBox tbScaling;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label19;
		private ralraRex.CommonEx.Controls.ralraRexNumericBox nbRemain;
		private System.Windows.Forms.GroupBox groupBox2;
		private ralraRex.CommonEx.Controls.ralraRexNumericBox nbOldPrice;
		private System.Windows.Forms.Label label21;
		private ralraRex.CommonEx.Controls.ralraRexNumericBox nbOldAdprice;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label24;
		private ralraRex.CommonEx.Controls.ralraRexNumericBox nbISG;
		private System.Windows.Forms.TextBox edtRetailPriceChangeReason;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.Label label26;
		/// <summary>
		/// Its ValueChangedByUser event is wired to cbVatRetail_ValueChangedByUser, and the
		/// constructor flag decides whether it is enabled.
		/// </summary>
		private ralraRex.Dictionary.Client.DictionaryControl.ucTaxTypeSelect cbVatRetail;
		private System.Windows.Forms.Label label27;

		#endregion
	}
}
