/*
 * Shows an option editor as a grid of 28 checkboxes, each standing for one
 * EBalanceOffBalanceDocument flag, and stores the option as a single integer bit mask.
 * Object2Control reads the SYS_OPTION VALUE text as an int and hands it to the Mask setter, which
 * ticks each box whose flag is set. Control2Object goes the other way: the Mask getter ORs the
 * flags of the ticked boxes, DisplayValue joins their captions, and both are written back before a
 * validation cache is cleared. The checkboxes are the only state; the mask and the caption text
 * are rebuilt from them on every read.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using ralraRex.CommonEx;
using ralraRex.CommonEx.Validation;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Core;

namespace ralraRex.Client.Core.OptionsEx
{
    /// <summary>
    /// A user control that the host works with through ISysOptionEditor; it keeps no copy of the
    /// option, only the checkbox states.
    /// </summary>
    public class UCSysOptionBalanceOffBalance : UserControl, ISysOptionEditor
    {
        /// <summary>
        /// The designer code never sets Checked, so every box starts unchecked until Object2Control
        /// or the Mask setter fills them in.
        /// </summary>
        public UCSysOptionBalanceOffBalance()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the control itself, so the host can place this same instance in its own layout.
        /// </summary>
        public UserControl Control
        {
            get { return this; }
        }

        /// <summary>
        /// Returns null for any combination of ticked boxes, including none, so every mask this
        /// editor can produce is accepted.
        /// </summary>
        public Exception ValidateValues()
        {
            return null;
        }


        /// <summary>
        /// The option value as an integer: bit flags of EBalanceOffBalanceDocument, one per
        /// checkbox, read from and written to the boxes directly.
        /// </summary>
        public int Mask
        {
            get
            {
                // Starting from zero means that with no box ticked the getter returns 0.
                EBalanceOffBalanceDocument value = 0;
                // Each box contributes only its own flag, and OR does not depend on order, so the
                // sequence of these lines does not change the result; a new box needs a line here,
                // in the setter and in DisplayValue.
                if (checkInvoice.Checked) value |= EBalanceOffBalanceDocument.Invoice;
                if (checkActReturnToContractor.Checked) value |= EBalanceOffBalanceDocument.ActReturnToContractor;
                if (checkActDisassembling.Checked) value |= EBalanceOffBalanceDocument.ActDisassembling;
                if (checkCheque.Checked) value |= EBalanceOffBalanceDocument.Cheque;
                if (checkMovement.Checked) value |= EBalanceOffBalanceDocument.Movement;
                if (checkActReturnToBuyer.Checked) value |= EBalanceOffBalanceDocument.ActReturnToBuyer;
                if (checkActRevaluation.Checked) value |= EBalanceOffBalanceDocument.ActRevaluation;
                if (checkCashSession.Checked) value |= EBalanceOffBalanceDocument.CashSession;
                if (checkActDeduction.Checked) value |= EBalanceOffBalanceDocument.ActDeduction;
                if (checkInvoiceOut.Checked) value |= EBalanceOffBalanceDocument.InvoiceOut;
                if (checkBill.Checked) value |= EBalanceOffBalanceDocument.Bill;
                if (checkInventoryVed.Checked) value |= EBalanceOffBalanceDocument.InventoryVed;
                if (checkInventorySved.Checked) value |= EBalanceOffBalanceDocument.InventorySved;
                if (checkRequest.Checked) value |= EBalanceOffBalanceDocument.Request;
                if (checkVatCorrect.Checked) value |= EBalanceOffBalanceDocument.VatCorrect;
                if (checkProduction.Checked) value |= EBalanceOffBalanceDocument.Production;
                if (checkImportRemains.Checked) value |= EBalanceOffBalanceDocument.ImportRemains;
                if (checkCalrorexRecipe.Checked) value |= EBalanceOffBalanceDocument.CalrorexRecipe;
                if (checkApPromoTime.Checked) value |= EBalanceOffBalanceDocument.ApPromoTime;
                if (checkInterfirmMoving.Checked) value |= EBalanceOffBalanceDocument.InterfirmMoving;
                if (checkInterfirmMovingAcceptanceAct.Checked) value |= EBalanceOffBalanceDocument.InterfirmMovingAcceptanceAct;
                if (checkInterfirmMovingRefusalAct.Checked) value |= EBalanceOffBalanceDocument.InterfirmMovingRefusalAct;
                if (checkPurchaseContractRebind.Checked) value |= EBalanceOffBalanceDocument.PurchaseContractRebind;
                if (checkTrustLetter.Checked) value |= EBalanceOffBalanceDocument.TrustLetter;
                if (checkInternetOrder.Checked) value |= EBalanceOffBalanceDocument.InternetOrder;
                if (checkGcInvoice.Checked) value |= EBalanceOffBalanceDocument.GcInvoice;
                if (checkMovementRequest.Checked) value |= EBalanceOffBalanceDocument.MovementRequest;
                if (checkCashOrder.Checked) value |= EBalanceOffBalanceDocument.CashOrder;
                // Only flags of ticked boxes appear, so bits that were in the stored value but
                // belong to no checkbox are gone after a read.
                return (int)value;
            }
            set
            {
                // Any int is accepted and cast without a range check; unknown bits simply match no
                // checkbox.
                EBalanceOffBalanceDocument document = (EBalanceOffBalanceDocument)value;
                // A box is ticked only when every bit of its flag is present in the value:
                // (document & flag) == flag. Example: for a value holding Invoice and Cheque, this
                // line and the Cheque line give true and the other 26 give false, so the getter
                // then returns the same two flags.
                checkInvoice.Checked = ((int)document & (int)EBalanceOffBalanceDocument.Invoice) == (int)EBalanceOffBalanceDocument.Invoice;
                checkActReturnToContractor.Checked = ((int)document & (int)EBalanceOffBalanceDocument.ActReturnToContractor) == (int)EBalanceOffBalanceDocument.ActReturnToContractor;
                checkActDisassembling.Checked = ((int)document & (int)EBalanceOffBalanceDocument.ActDisassembling) == (int)EBalanceOffBalanceDocument.ActDisassembling;
                checkCheque.Checked = ((int)document & (int)EBalanceOffBalanceDocument.Cheque) == (int)EBalanceOffBalanceDocument.Cheque;
                checkMovement.Checked = ((int)document & (int)EBalanceOffBalanceDocument.Movement) == (int)EBalanceOffBalanceDocument.Movement;
                checkActReturnToBuyer.Checked = ((int)document & (int)EBalanceOffBalanceDocument.ActReturnToBuyer) == (int)EBalanceOffBalanceDocument.ActReturnToBuyer;
                checkActRevaluation.Checked = ((int)document & (int)EBalanceOffBalanceDocument.ActRevaluation) == (int)EBalanceOffBalanceDocument.ActRevaluation;
                checkCashSession.Checked = ((int)document & (int)EBalanceOffBalanceDocument.CashSession) == (int)EBalanceOffBalanceDocument.CashSession;
                checkActDeduction.Checked = ((int)document & (int)EBalanceOffBalanceDocument.ActDeduction) == (int)EBalanceOffBalanceDocument.ActDeduction;
                checkInvoiceOut.Checked = ((int)document & (int)EBalanceOffBalanceDocument.InvoiceOut) == (int)EBalanceOffBalanceDocument.InvoiceOut;
                checkBill.Checked = ((int)document & (int)EBalanceOffBalanceDocument.Bill) == (int)EBalanceOffBalanceDocument.Bill;
                checkInventoryVed.Checked = ((int)document & (int)EBalanceOffBalanceDocument.InventoryVed) == (int)EBalanceOffBalanceDocument.InventoryVed;
                checkInventorySved.Checked = ((int)document & (int)EBalanceOffBalanceDocument.InventorySved) == (int)EBalanceOffBalanceDocument.InventorySved;
                checkRequest.Checked = ((int)document & (int)EBalanceOffBalanceDocument.Request) == (int)EBalanceOffBalanceDocument.Request;
                checkVatCorrect.Checked = ((int)document & (int)EBalanceOffBalanceDocument.VatCorrect) == (int)EBalanceOffBalanceDocument.VatCorrect;
                checkProduction.Checked = ((int)document & (int)EBalanceOffBalanceDocument.Production) == (int)EBalanceOffBalanceDocument.Production;
                checkImportRemains.Checked = ((int)document & (int)EBalanceOffBalanceDocument.ImportRemains) == (int)EBalanceOffBalanceDocument.ImportRemains;
                checkCalrorexRecipe.Checked = ((int)document & (int)EBalanceOffBalanceDocument.CalrorexRecipe) == (int)EBalanceOffBalanceDocument.CalrorexRecipe;
                checkApPromoTime.Checked = ((int)document & (int)EBalanceOffBalanceDocument.ApPromoTime) == (int)EBalanceOffBalanceDocument.ApPromoTime;
                checkInterfirmMoving.Checked = ((int)document & (int)EBalanceOffBalanceDocument.InterfirmMoving) == (int)EBalanceOffBalanceDocument.InterfirmMoving;
                checkInterfirmMovingAcceptanceAct.Checked = ((int)document & (int)EBalanceOffBalanceDocument.InterfirmMovingAcceptanceAct) == (int)EBalanceOffBalanceDocument.InterfirmMovingAcceptanceAct;
                checkInterfirmMovingRefusalAct.Checked = ((int)document & (int)EBalanceOffBalanceDocument.InterfirmMovingRefusalAct) == (int)EBalanceOffBalanceDocument.InterfirmMovingRefusalAct;
                checkPurchaseContractRebind.Checked = ((int)document & (int)EBalanceOffBalanceDocument.PurchaseContractRebind) == (int)EBalanceOffBalanceDocument.PurchaseContractRebind;
                checkTrustLetter.Checked = ((int)document & (int)EBalanceOffBalanceDocument.TrustLetter) == (int)EBalanceOffBalanceDocument.TrustLetter;
                checkInternetOrder.Checked = ((int)document & (int)EBalanceOffBalanceDocument.InternetOrder) == (int)EBalanceOffBalanceDocument.InternetOrder;
                checkGcInvoice.Checked = ((int)document & (int)EBalanceOffBalanceDocument.GcInvoice) == (int)EBalanceOffBalanceDocument.GcInvoice;
                checkMovementRequest.Checked = ((int)document & (int)EBalanceOffBalanceDocument.MovementRequest) == (int)EBalanceOffBalanceDocument.MovementRequest;
                checkCashOrder.Checked = ((int)document & (int)EBalanceOffBalanceDocument.CashOrder) == (int)EBalanceOffBalanceDocument.CashOrder;
            }
        }

		/// <summary>
		/// Read-only caption for the current selection: the names of the ticked documents,
		/// comma-separated, listed in this code order rather than grid order.
		/// </summary>
		public string DisplayValue
		{
			get
			{
				// Built fresh from the checkboxes on each read, so it always matches Mask at that
				// moment.
				StringBuilder displayValue = new StringBuilder();
                // A comma is added only once the builder already holds text, so there is no
                // leading comma. Example: with Invoice and Cheque ticked the result is "Приходная
                // накладная,Кассовый чек" with no space after the comma. These strings repeat the
                // label texts set in InitializeComponent and need to be kept in step with them.
                if (checkInvoice.Checked) displayValue.AppendFormat("{0}{1}", displayValue.Length > 0 ? "," : "", "Приходная накладная");
                if (checkActReturnToContractor.Checked) displayValue.AppendFormat("{0}{1}", displayValue.Length > 0 ? "," : "", "Акт возврата поставщику");
                if (checkActDisassembling.Checked) displayValue.AppendFormat("{0}{1}", displayValue.Length > 0 ? "," : "", "Акт разукомплектации");
                if (checkCheque.Checked) displayValue.AppendFormat("{0}{1}", displayValue.Length > 0 ? "," : "", "Кассовый чек");
                if (checkMovement.Checked) displayValue.AppendFormat("{0}{1}", displayValue.Length > 0 ? "," : "", "Перемещение товара");
                if (checkActReturnToBuyer.Checked) displayValue.AppendFormat("{0}{1}", displayValue.Length > 0 ? "," : "", "Акт возврата от покупателя");
                if (checkActRevaluation.Checked) displayValue.AppendFormat("{0}{1}", displayValue.Length > 0 ? "," : "", "Акт переоценки");
                if (checkCashSession.Checked) displayValue.AppendFormat("{0}{1}", displayValue.Length > 0 ? "," : "", "Кассовая смена");
                if (checkActDeduction.Checked) displayValue.AppendFormat("{0}{1}", displayValue.Length > 0 ? "," : "", "Акты списания");
                if (checkInvoiceOut.Checked) displayValue.AppendFormat("{0}{1}", displayValue.Length > 0 ? "," : "", "Расходная накладная");
                if (checkBill.Checked) displayValue.AppendFormat("{0}{1}", displayValue.Length > 0 ? "," : "", "Счет");
                if (checkInventoryVed.Checked) displayValue.AppendFormat("{0}{1}", displayValue.Length > 0 ? "," : "", "Инвентаризация");
                if (checkInventorySved.Checked) displayValue.AppendFormat("{0}{1}", displayValue.Length > 0 ? "," : "", "Инвентаризация сводная");
                if (checkRequest.Checked) displayValue.AppendFormat("{0}{1}", displayValue.Length > 0 ? "," : "", "Заявка");
                if (checkVatCorrect.Checked) displayValue.AppendFormat("{0}{1}", displayValue.Length > 0 ? "," : "", "Корректировка товарного отчета");
                if (checkProduction.Checked) displayValue.AppendFormat("{0}{1}", displayValue.Length > 0 ? "," : "", "Документ 'Производство'");
                if (checkImportRemains.Checked) displayValue.AppendFormat("{0}{1}", displayValue.Length > 0 ? "," : "", "Ввод остатков");
                if (checkCalrorexRecipe.Checked) displayValue.AppendFormat("{0}{1}", displayValue.Length > 0 ? "," : "", "ДЛС: Рецепты");
                if (checkApPromoTime.Checked) displayValue.AppendFormat("{0}{1}", displayValue.Length > 0 ? "," : "", "АП: Показатели обслуживания");
                if (checkInterfirmMoving.Checked) displayValue.AppendFormat("{0}{1}", displayValue.Length > 0 ? "," : "", "Перемещение между подразделениями");
                if (checkInterfirmMovingAcceptanceAct.Checked) displayValue.AppendFormat("{0}{1}", displayValue.Length > 0 ? "," : "", "Акт приёмки по перемещению");
                if (checkInterfirmMovingRefusalAct.Checked) displayValue.AppendFormat("{0}{1}", displayValue.Length > 0 ? "," : "", "Акт отказа по перемещению");
                if (checkPurchaseContractRebind.Checked) displayValue.AppendFormat("{0}{1}", displayValue.Length > 0 ? "," : "", "Распределение остатков по договорам покупки");
                if (checkTrustLetter.Checked) displayValue.AppendFormat("{0}{1}", displayValue.Length > 0 ? "," : "", "Доверительные письма");
                if (checkInternetOrder.Checked) displayValue.AppendFormat("{0}{1}", displayValue.Length > 0 ? "," : "", "Интернет заказ");
                if (checkGcInvoice.Checked) displayValue.AppendFormat("{0}{1}", displayValue.Length > 0 ? "," : "", "Приходование подарочных сертификатов");
                if (checkMovementRequest.Checked) displayValue.AppendFormat("{0}{1}", displayValue.Length > 0 ? "," : "", "Заявка на перемещение");
                if (checkCashOrder.Checked) displayValue.AppendFormat("{0}{1}", displayValue.Length > 0 ? "," : "", "Кассовый ордер");
                // With no box ticked the result is an empty string.
                return displayValue.ToString();
			}
		}

        /// <summary>
        /// Loads the stored VALUE into the boxes; the text is converted to int by Utils.GetInt and
        /// every one of the 28 boxes is then set, either ticked or cleared.
        /// </summary>
        public void Object2Control(SYS_OPTION editObject)
        {
            Mask = Utils.GetInt(editObject.VALUE);
        }
        /// <summary>
        /// Saves the boxes to the option; must follow user editing, since it reads only the current
        /// checkbox states.
        /// </summary>
        public void Control2Object(SYS_OPTION editObject)
        {
            // Stored as the decimal text of the mask, which is the form Object2Control reads back.
            editObject.VALUE = Mask.ToString();
            // DISPLAY_VALUE is written together with VALUE, so the caption and the mask come from
            // the same checkbox state.
            editObject.DISPLAY_VALUE = DisplayValue;
			// Runs after both fields are written, so the cache held by
			// BalanceOffBalanceValidationError is cleared only once the option holds the new
			// value.
			BalanceOffBalanceValidationError.ClearCache();
        }

        /// <summary>
        /// Disposes the designer component container if one was created, then lets the base class
        /// dispose the child controls.
        /// </summary>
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
        /// Lays out an 8×12 TableLayoutPanel filling the control: 10-pixel margin columns and rows
        /// around the edges, and three column pairs made of a 20-pixel checkbox column and a
        /// one-third-width label column, over ten 20-pixel rows. Columns 1–2 hold ten documents,
        /// columns 3–4 ten, and columns 5–6 eight, for 28 in all. The checkboxes carry no text;
        /// each caption is a separate Label in the cell to the right. Checkbox tab indexes run 0–27
        /// down each column in turn, and labels take 28–55. Layout is suspended while controls are
        /// added and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.table = new TableLayoutPanel();
            this.labelCashOrder = new Label();
            this.labelMovementRequest = new Label();
            this.labelGcInvoice = new Label();
            this.labelInternetOrder = new Label();
            this.labelTrustLetter = new Label();
            this.labelPurchaseContractRebind = new Label();
            this.labelInterfirmMovingRefusalAct = new Label();
            this.labelInterfirmMovingAcceptanceAct = new Label();
            this.labelInterfirmMoving = new Label();
            this.labelApPromoTime = new Label();
            this.labelCalrorexRecipe = new Label();
            this.labelImportRemains = new Label();
            this.labelProduction = new Label();
            this.labelVatCorrect = new Label();
            this.labelRequest = new Label();
            this.labelInventorySved = new Label();
            this.labelInventoryVed = new Label();
            this.labelBill = new Label();
            this.labelInvoiceOut = new Label();
            this.labelActDeduction = new Label();
            this.labelCashSession = new Label();
            this.labelActRevaluation = new Label();
            this.labelActReturnToBuyer = new Label();
            this.labelMovement = new Label();
            this.labelCheque = new Label();
            this.labelActDisassembling = new Label();
            this.labelActReturnToContractor = new Label();
            this.checkCashOrder = new CheckBox();
            this.checkMovementRequest = new CheckBox();
            this.checkGcInvoice = new CheckBox();
            this.checkInternetOrder = new CheckBox();
            this.checkTrustLetter = new CheckBox();
            this.checkPurchaseContractRebind = new CheckBox();
            this.checkInterfirmMovingRefusalAct = new CheckBox();
            this.checkInterfirmMovingAcceptanceAct = new CheckBox();
            this.checkInterfirmMoving = new CheckBox();
            this.checkApPromoTime = new CheckBox();
            this.checkCalrorexRecipe = new CheckBox();
            this.checkImportRemains = new CheckBox();
            this.checkProduction = new CheckBox();
            this.checkVatCorrect = new CheckBox();
            this.checkRequest = new CheckBox();
            this.checkInventorySved = new CheckBox();
            this.checkInventoryVed = new CheckBox();
            this.checkBill = new CheckBox();
            this.checkInvoiceOut = new CheckBox();
            this.checkActDeduction = new CheckBox();
            this.checkCashSession = new CheckBox();
            this.checkActRevaluation = new CheckBox();
            this.checkActReturnToBuyer = new CheckBox();
            this.checkMovement = new CheckBox();
            this.checkCheque = new CheckBox();
            this.checkActDisassembling = new CheckBox();
            this.checkActReturnToContractor = new CheckBox();
            this.checkInvoice = new CheckBox();
            this.labelInvoice = new Label();
            this.table.SuspendLayout();
            this.SuspendLayout();
            // 
            // table
            // 
            this.table.ColumnCount = 8;
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            this.table.Controls.Add(this.labelCashOrder, 6, 8);
            this.table.Controls.Add(this.labelMovementRequest, 6, 7);
            this.table.Controls.Add(this.labelGcInvoice, 6, 6);
            this.table.Controls.Add(this.labelInternetOrder, 6, 5);
            this.table.Controls.Add(this.labelTrustLetter, 6, 4);
            this.table.Controls.Add(this.labelPurchaseContractRebind, 6, 3);
            this.table.Controls.Add(this.labelInterfirmMovingRefusalAct, 6, 2);
            this.table.Controls.Add(this.labelInterfirmMovingAcceptanceAct, 6, 1);
            this.table.Controls.Add(this.labelInterfirmMoving, 4, 10);
            this.table.Controls.Add(this.labelApPromoTime, 4, 9);
            this.table.Controls.Add(this.labelCalrorexRecipe, 4, 8);
            this.table.Controls.Add(this.labelImportRemains, 4, 7);
            this.table.Controls.Add(this.labelProduction, 4, 6);
            this.table.Controls.Add(this.labelVatCorrect, 4, 5);
            this.table.Controls.Add(this.labelRequest, 4, 4);
            this.table.Controls.Add(this.labelInventorySved, 4, 3);
            this.table.Controls.Add(this.labelInventoryVed, 4, 2);
            this.table.Controls.Add(this.labelBill, 4, 1);
            this.table.Controls.Add(this.labelInvoiceOut, 2, 10);
            this.table.Controls.Add(this.labelActDeduction, 2, 9);
            this.table.Controls.Add(this.labelCashSession, 2, 8);
            this.table.Controls.Add(this.labelActRevaluation, 2, 7);
            this.table.Controls.Add(this.labelActReturnToBuyer, 2, 6);
            this.table.Controls.Add(this.labelMovement, 2, 5);
            this.table.Controls.Add(this.labelCheque, 2, 4);
            this.table.Controls.Add(this.labelActDisassembling, 2, 3);
            this.table.Controls.Add(this.labelActReturnToContractor, 2, 2);
            this.table.Controls.Add(this.checkCashOrder, 5, 8);
            this.table.Controls.Add(this.checkMovementRequest, 5, 7);
            this.table.Controls.Add(this.checkGcInvoice, 5, 6);
            this.table.Controls.Add(this.checkInternetOrder, 5, 5);
            this.table.Controls.Add(this.checkTrustLetter, 5, 4);
            this.table.Controls.Add(this.checkPurchaseContractRebind, 5, 3);
            this.table.Controls.Add(this.checkInterfirmMovingRefusalAct, 5, 2);
            this.table.Controls.Add(this.checkInterfirmMovingAcceptanceAct, 5, 1);
            this.table.Controls.Add(this.checkInterfirmMoving, 3, 10);
            this.table.Controls.Add(this.checkApPromoTime, 3, 9);
            this.table.Controls.Add(this.checkCalrorexRecipe, 3, 8);
            this.table.Controls.Add(this.checkImportRemains, 3, 7);
            this.table.Controls.Add(this.checkProduction, 3, 6);
            this.table.Controls.Add(this.checkVatCorrect, 3, 5);
            this.table.Controls.Add(this.checkRequest, 3, 4);
            this.table.Controls.Add(this.checkInventorySved, 3, 3);
            this.table.Controls.Add(this.checkInventoryVed, 3, 2);
            this.table.Controls.Add(this.checkBill, 3, 1);
            this.table.Controls.Add(this.checkInvoiceOut, 1, 10);
            this.table.Controls.Add(this.checkActDeduction, 1, 9);
            this.table.Controls.Add(this.checkCashSession, 1, 8);
            this.table.Controls.Add(this.checkActRevaluation, 1, 7);
            this.table.Controls.Add(this.checkActReturnToBuyer, 1, 6);
            this.table.Controls.Add(this.checkMovement, 1, 5);
            this.table.Controls.Add(this.checkCheque, 1, 4);
            this.table.Controls.Add(this.checkActDisassembling, 1, 3);
            this.table.Controls.Add(this.checkActReturnToContractor, 1, 2);
            this.table.Controls.Add(this.checkInvoice, 1, 1);
            this.table.Controls.Add(this.labelInvoice, 2, 1);
            this.table.Dock = DockStyle.Fill;
            this.table.Location = new Point(0, 0);
            this.table.Name = "table";
            this.table.RowCount = 12;
            this.table.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.table.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.table.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.table.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.table.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.table.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.table.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.table.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.table.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.table.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.table.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.table.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.table.Size = new Size(730, 220);
            this.table.TabIndex = 0;
            // 
            // labelCashOrder
            // 
            this.labelCashOrder.Dock = DockStyle.Fill;
            this.labelCashOrder.Location = new Point(505, 153);
            this.labelCashOrder.Margin = new Padding(3, 3, 2, 2);
            this.labelCashOrder.Name = "labelCashOrder";
            this.labelCashOrder.Size = new Size(211, 15);
            this.labelCashOrder.TabIndex = 55;
            this.labelCashOrder.Text = "Кассовый ордер";
            this.labelCashOrder.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelMovementRequest
            // 
            this.labelMovementRequest.Dock = DockStyle.Fill;
            this.labelMovementRequest.Location = new Point(505, 133);
            this.labelMovementRequest.Margin = new Padding(3, 3, 2, 2);
            this.labelMovementRequest.Name = "labelMovementRequest";
            this.labelMovementRequest.Size = new Size(211, 15);
            this.labelMovementRequest.TabIndex = 54;
            this.labelMovementRequest.Text = "Заявка на перемещение";
            this.labelMovementRequest.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelGcInvoice
            // 
            this.labelGcInvoice.Dock = DockStyle.Fill;
            this.labelGcInvoice.Location = new Point(505, 113);
            this.labelGcInvoice.Margin = new Padding(3, 3, 2, 2);
            this.labelGcInvoice.Name = "labelGcInvoice";
            this.labelGcInvoice.Size = new Size(211, 15);
            this.labelGcInvoice.TabIndex = 53;
            this.labelGcInvoice.Text = "Приходование подарочных сертификатов";
            this.labelGcInvoice.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelInternetOrder
            // 
            this.labelInternetOrder.Dock = DockStyle.Fill;
            this.labelInternetOrder.Location = new Point(505, 93);
            this.labelInternetOrder.Margin = new Padding(3, 3, 2, 2);
            this.labelInternetOrder.Name = "labelInternetOrder";
            this.labelInternetOrder.Size = new Size(211, 15);
            this.labelInternetOrder.TabIndex = 52;
            this.labelInternetOrder.Text = "Интернет заказ";
            this.labelInternetOrder.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelTrustLetter
            // 
            this.labelTrustLetter.Dock = DockStyle.Fill;
            this.labelTrustLetter.Location = new Point(505, 73);
            this.labelTrustLetter.Margin = new Padding(3, 3, 2, 2);
            this.labelTrustLetter.Name = "labelTrustLetter";
            this.labelTrustLetter.Size = new Size(211, 15);
            this.labelTrustLetter.TabIndex = 51;
            this.labelTrustLetter.Text = "Доверительные письма";
            this.labelTrustLetter.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelPurchaseContractRebind
            // 
            this.labelPurchaseContractRebind.Dock = DockStyle.Fill;
            this.labelPurchaseContractRebind.Location = new Point(505, 53);
            this.labelPurchaseContractRebind.Margin = new Padding(3, 3, 2, 2);
            this.labelPurchaseContractRebind.Name = "labelPurchaseContractRebind";
            this.labelPurchaseContractRebind.Size = new Size(211, 15);
            this.labelPurchaseContractRebind.TabIndex = 50;
            this.labelPurchaseContractRebind.Text = "Распределение остатков по договорам покупки";
            this.labelPurchaseContractRebind.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelInterfirmMovingRefusalAct
            // 
            this.labelInterfirmMovingRefusalAct.Dock = DockStyle.Fill;
            this.labelInterfirmMovingRefusalAct.Location = new Point(505, 33);
            this.labelInterfirmMovingRefusalAct.Margin = new Padding(3, 3, 2, 2);
            this.labelInterfirmMovingRefusalAct.Name = "labelInterfirmMovingRefusalAct";
            this.labelInterfirmMovingRefusalAct.Size = new Size(211, 15);
            this.labelInterfirmMovingRefusalAct.TabIndex = 49;
            this.labelInterfirmMovingRefusalAct.Text = "Акт отказа по перемещению";
            this.labelInterfirmMovingRefusalAct.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelInterfirmMovingAcceptanceAct
            // 
            this.labelInterfirmMovingAcceptanceAct.Dock = DockStyle.Fill;
            this.labelInterfirmMovingAcceptanceAct.Location = new Point(505, 13);
            this.labelInterfirmMovingAcceptanceAct.Margin = new Padding(3, 3, 2, 2);
            this.labelInterfirmMovingAcceptanceAct.Name = "labelInterfirmMovingAcceptanceAct";
            this.labelInterfirmMovingAcceptanceAct.Size = new Size(211, 15);
            this.labelInterfirmMovingAcceptanceAct.TabIndex = 48;
            this.labelInterfirmMovingAcceptanceAct.Text = "Акт приёмки по перемещению";
            this.labelInterfirmMovingAcceptanceAct.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelInterfirmMoving
            // 
            this.labelInterfirmMoving.Dock = DockStyle.Fill;
            this.labelInterfirmMoving.Location = new Point(269, 193);
            this.labelInterfirmMoving.Margin = new Padding(3, 3, 2, 2);
            this.labelInterfirmMoving.Name = "labelInterfirmMoving";
            this.labelInterfirmMoving.Size = new Size(211, 15);
            this.labelInterfirmMoving.TabIndex = 47;
            this.labelInterfirmMoving.Text = "Перемещение между подразделениями";
            this.labelInterfirmMoving.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelApPromoTime
            // 
            this.labelApPromoTime.Dock = DockStyle.Fill;
            this.labelApPromoTime.Location = new Point(269, 173);
            this.labelApPromoTime.Margin = new Padding(3, 3, 2, 2);
            this.labelApPromoTime.Name = "labelApPromoTime";
            this.labelApPromoTime.Size = new Size(211, 15);
            this.labelApPromoTime.TabIndex = 46;
            this.labelApPromoTime.Text = "АП: Показатели обслуживания";
            this.labelApPromoTime.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelCalrorexRecipe
            // 
            this.labelCalrorexRecipe.Dock = DockStyle.Fill;
            this.labelCalrorexRecipe.Location = new Point(269, 153);
            this.labelCalrorexRecipe.Margin = new Padding(3, 3, 2, 2);
            this.labelCalrorexRecipe.Name = "labelCalrorexRecipe";
            this.labelCalrorexRecipe.Size = new Size(211, 15);
            this.labelCalrorexRecipe.TabIndex = 45;
            this.labelCalrorexRecipe.Text = "ДЛС: Рецепты";
            this.labelCalrorexRecipe.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelImportRemains
            // 
            this.labelImportRemains.Dock = DockStyle.Fill;
            this.labelImportRemains.Location = new Point(269, 133);
            this.labelImportRemains.Margin = new Padding(3, 3, 2, 2);
            this.labelImportRemains.Name = "labelImportRemains";
            this.labelImportRemains.Size = new Size(211, 15);
            this.labelImportRemains.TabIndex = 44;
            this.labelImportRemains.Text = "Ввод остатков";
            this.labelImportRemains.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelProduction
            // 
            this.labelProduction.Dock = DockStyle.Fill;
            this.labelProduction.Location = new Point(269, 113);
            this.labelProduction.Margin = new Padding(3, 3, 2, 2);
            this.labelProduction.Name = "labelProduction";
            this.labelProduction.Size = new Size(211, 15);
            this.labelProduction.TabIndex = 43;
            this.labelProduction.Text = "Документ 'Производство'";
            this.labelProduction.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelVatCorrect
            // 
            this.labelVatCorrect.Dock = DockStyle.Fill;
            this.labelVatCorrect.Location = new Point(269, 93);
            this.labelVatCorrect.Margin = new Padding(3, 3, 2, 2);
            this.labelVatCorrect.Name = "labelVatCorrect";
            this.labelVatCorrect.Size = new Size(211, 15);
            this.labelVatCorrect.TabIndex = 42;
            this.labelVatCorrect.Text = "Корректировка товарного отчета";
            this.labelVatCorrect.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelRequest
            // 
            this.labelRequest.Dock = DockStyle.Fill;
            this.labelRequest.Location = new Point(269, 73);
            this.labelRequest.Margin = new Padding(3, 3, 2, 2);
            this.labelRequest.Name = "labelRequest";
            this.labelRequest.Size = new Size(211, 15);
            this.labelRequest.TabIndex = 41;
            this.labelRequest.Text = "Заявка";
            this.labelRequest.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelInventorySved
            // 
            this.labelInventorySved.Dock = DockStyle.Fill;
            this.labelInventorySved.Location = new Point(269, 53);
            this.labelInventorySved.Margin = new Padding(3, 3, 2, 2);
            this.labelInventorySved.Name = "labelInventorySved";
            this.labelInventorySved.Size = new Size(211, 15);
            this.labelInventorySved.TabIndex = 40;
            this.labelInventorySved.Text = "Инвентаризация сводная";
            this.labelInventorySved.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelInventoryVed
            // 
            this.labelInventoryVed.Dock = DockStyle.Fill;
            this.labelInventoryVed.Location = new Point(269, 33);
            this.labelInventoryVed.Margin = new Padding(3, 3, 2, 2);
            this.labelInventoryVed.Name = "labelInventoryVed";
            this.labelInventoryVed.Size = new Size(211, 15);
            this.labelInventoryVed.TabIndex = 39;
            this.labelInventoryVed.Text = "Инвентаризация";
            this.labelInventoryVed.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelBill
            // 
            this.labelBill.Dock = DockStyle.Fill;
            this.labelBill.Location = new Point(269, 13);
            this.labelBill.Margin = new Padding(3, 3, 2, 2);
            this.labelBill.Name = "labelBill";
            this.labelBill.Size = new Size(211, 15);
            this.labelBill.TabIndex = 38;
            this.labelBill.Text = "Счет";
            this.labelBill.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelInvoiceOut
            // 
            this.labelInvoiceOut.Dock = DockStyle.Fill;
            this.labelInvoiceOut.Location = new Point(33, 193);
            this.labelInvoiceOut.Margin = new Padding(3, 3, 2, 2);
            this.labelInvoiceOut.Name = "labelInvoiceOut";
            this.labelInvoiceOut.Size = new Size(211, 15);
            this.labelInvoiceOut.TabIndex = 37;
            this.labelInvoiceOut.Text = "Расходная накладная";
            this.labelInvoiceOut.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelActDeduction
            // 
            this.labelActDeduction.Dock = DockStyle.Fill;
            this.labelActDeduction.Location = new Point(33, 173);
            this.labelActDeduction.Margin = new Padding(3, 3, 2, 2);
            this.labelActDeduction.Name = "labelActDeduction";
            this.labelActDeduction.Size = new Size(211, 15);
            this.labelActDeduction.TabIndex = 36;
            this.labelActDeduction.Text = "Акты списания";
            this.labelActDeduction.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelCashSession
            // 
            this.labelCashSession.Dock = DockStyle.Fill;
            this.labelCashSession.Location = new Point(33, 153);
            this.labelCashSession.Margin = new Padding(3, 3, 2, 2);
            this.labelCashSession.Name = "labelCashSession";
            this.labelCashSession.Size = new Size(211, 15);
            this.labelCashSession.TabIndex = 35;
            this.labelCashSession.Text = "Кассовая смена";
            this.labelCashSession.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelActRevaluation
            // 
            this.labelActRevaluation.Dock = DockStyle.Fill;
            this.labelActRevaluation.Location = new Point(33, 133);
            this.labelActRevaluation.Margin = new Padding(3, 3, 2, 2);
            this.labelActRevaluation.Name = "labelActRevaluation";
            this.labelActRevaluation.Size = new Size(211, 15);
            this.labelActRevaluation.TabIndex = 34;
            this.labelActRevaluation.Text = "Акт переоценки";
            this.labelActRevaluation.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelActReturnToBuyer
            // 
            this.labelActReturnToBuyer.Dock = DockStyle.Fill;
            this.labelActReturnToBuyer.Location = new Point(33, 113);
            this.labelActReturnToBuyer.Margin = new Padding(3, 3, 2, 2);
            this.labelActReturnToBuyer.Name = "labelActReturnToBuyer";
            this.labelActReturnToBuyer.Size = new Size(211, 15);
            this.labelActReturnToBuyer.TabIndex = 33;
            this.labelActReturnToBuyer.Text = "Акт возврата от покупателя";
            this.labelActReturnToBuyer.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelMovement
            // 
            this.labelMovement.Dock = DockStyle.Fill;
            this.labelMovement.Location = new Point(33, 93);
            this.labelMovement.Margin = new Padding(3, 3, 2, 2);
            this.labelMovement.Name = "labelMovement";
            this.labelMovement.Size = new Size(211, 15);
            this.labelMovement.TabIndex = 32;
            this.labelMovement.Text = "Перемещение товара";
            this.labelMovement.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelCheque
            // 
            this.labelCheque.Dock = DockStyle.Fill;
            this.labelCheque.Location = new Point(33, 73);
            this.labelCheque.Margin = new Padding(3, 3, 2, 2);
            this.labelCheque.Name = "labelCheque";
            this.labelCheque.Size = new Size(211, 15);
            this.labelCheque.TabIndex = 31;
            this.labelCheque.Text = "Кассовый чек";
            this.labelCheque.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelActDisassembling
            // 
            this.labelActDisassembling.Dock = DockStyle.Fill;
            this.labelActDisassembling.Location = new Point(33, 53);
            this.labelActDisassembling.Margin = new Padding(3, 3, 2, 2);
            this.labelActDisassembling.Name = "labelActDisassembling";
            this.labelActDisassembling.Size = new Size(211, 15);
            this.labelActDisassembling.TabIndex = 30;
            this.labelActDisassembling.Text = "Акт разукомплектации";
            this.labelActDisassembling.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelActReturnToContractor
            // 
            this.labelActReturnToContractor.Dock = DockStyle.Fill;
            this.labelActReturnToContractor.Location = new Point(33, 33);
            this.labelActReturnToContractor.Margin = new Padding(3, 3, 2, 2);
            this.labelActReturnToContractor.Name = "labelActReturnToContractor";
            this.labelActReturnToContractor.Size = new Size(211, 15);
            this.labelActReturnToContractor.TabIndex = 29;
            this.labelActReturnToContractor.Text = "Акт возврата поставщику";
            this.labelActReturnToContractor.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // checkCashOrder
            // 
            this.checkCashOrder.Dock = DockStyle.Fill;
            this.checkCashOrder.Location = new Point(486, 153);
            this.checkCashOrder.Margin = new Padding(4, 3, 0, 0);
            this.checkCashOrder.Name = "checkCashOrder";
            this.checkCashOrder.Size = new Size(16, 17);
            this.checkCashOrder.TabIndex = 27;
            this.checkCashOrder.UseVisualStyleBackColor = true;
            // 
            // checkMovementRequest
            // 
            this.checkMovementRequest.Dock = DockStyle.Fill;
            this.checkMovementRequest.Location = new Point(486, 133);
            this.checkMovementRequest.Margin = new Padding(4, 3, 0, 0);
            this.checkMovementRequest.Name = "checkMovementRequest";
            this.checkMovementRequest.Size = new Size(16, 17);
            this.checkMovementRequest.TabIndex = 26;
            this.checkMovementRequest.UseVisualStyleBackColor = true;
            // 
            // checkGcInvoice
            // 
            this.checkGcInvoice.Dock = DockStyle.Fill;
            this.checkGcInvoice.Location = new Point(486, 113);
            this.checkGcInvoice.Margin = new Padding(4, 3, 0, 0);
            this.checkGcInvoice.Name = "checkGcInvoice";
            this.checkGcInvoice.Size = new Size(16, 17);
            this.checkGcInvoice.TabIndex = 25;
            this.checkGcInvoice.UseVisualStyleBackColor = true;
            // 
            // checkInternetOrder
            // 
            this.checkInternetOrder.Dock = DockStyle.Fill;
            this.checkInternetOrder.Location = new Point(486, 93);
            this.checkInternetOrder.Margin = new Padding(4, 3, 0, 0);
            this.checkInternetOrder.Name = "checkInternetOrder";
            this.checkInternetOrder.Size = new Size(16, 17);
            this.checkInternetOrder.TabIndex = 24;
            this.checkInternetOrder.UseVisualStyleBackColor = true;
            // 
            // checkTrustLetter
            // 
            this.checkTrustLetter.Dock = DockStyle.Fill;
            this.checkTrustLetter.Location = new Point(486, 73);
            this.checkTrustLetter.Margin = new Padding(4, 3, 0, 0);
            this.checkTrustLetter.Name = "checkTrustLetter";
            this.checkTrustLetter.Size = new Size(16, 17);
            this.checkTrustLetter.TabIndex = 23;
            this.checkTrustLetter.UseVisualStyleBackColor = true;
            // 
            // checkPurchaseContractRebind
            // 
            this.checkPurchaseContractRebind.Dock = DockStyle.Fill;
            this.checkPurchaseContractRebind.Location = new Point(486, 53);
            this.checkPurchaseContractRebind.Margin = new Padding(4, 3, 0, 0);
            this.checkPurchaseContractRebind.Name = "checkPurchaseContractRebind";
            this.checkPurchaseContractRebind.Size = new Size(16, 17);
            this.checkPurchaseContractRebind.TabIndex = 22;
            this.checkPurchaseContractRebind.UseVisualStyleBackColor = true;
            // 
            // checkInterfirmMovingRefusalAct
            // 
            this.checkInterfirmMovingRefusalAct.Dock = DockStyle.Fill;
            this.checkInterfirmMovingRefusalAct.Location = new Point(486, 33);
            this.checkInterfirmMovingRefusalAct.Margin = new Padding(4, 3, 0, 0);
            this.checkInterfirmMovingRefusalAct.Name = "checkInterfirmMovingRefusalAct";
            this.checkInterfirmMovingRefusalAct.Size = new Size(16, 17);
            this.checkInterfirmMovingRefusalAct.TabIndex = 21;
            this.checkInterfirmMovingRefusalAct.UseVisualStyleBackColor = true;
            // 
            // checkInterfirmMovingAcceptanceAct
            // 
            this.checkInterfirmMovingAcceptanceAct.Dock = DockStyle.Fill;
            this.checkInterfirmMovingAcceptanceAct.Location = new Point(486, 13);
            this.checkInterfirmMovingAcceptanceAct.Margin = new Padding(4, 3, 0, 0);
            this.checkInterfirmMovingAcceptanceAct.Name = "checkInterfirmMovingAcceptanceAct";
            this.checkInterfirmMovingAcceptanceAct.Size = new Size(16, 17);
            this.checkInterfirmMovingAcceptanceAct.TabIndex = 20;
            this.checkInterfirmMovingAcceptanceAct.UseVisualStyleBackColor = true;
            // 
            // checkInterfirmMoving
            // 
            this.checkInterfirmMoving.Dock = DockStyle.Fill;
            this.checkInterfirmMoving.Location = new Point(250, 193);
            this.checkInterfirmMoving.Margin = new Padding(4, 3, 0, 0);
            this.checkInterfirmMoving.Name = "checkInterfirmMoving";
            this.checkInterfirmMoving.Size = new Size(16, 17);
            this.checkInterfirmMoving.TabIndex = 19;
            this.checkInterfirmMoving.UseVisualStyleBackColor = true;
            // 
            // checkApPromoTime
            // 
            this.checkApPromoTime.Dock = DockStyle.Fill;
            this.checkApPromoTime.Location = new Point(250, 173);
            this.checkApPromoTime.Margin = new Padding(4, 3, 0, 0);
            this.checkApPromoTime.Name = "checkApPromoTime";
            this.checkApPromoTime.Size = new Size(16, 17);
            this.checkApPromoTime.TabIndex = 18;
            this.checkApPromoTime.UseVisualStyleBackColor = true;
            // 
            // checkCalrorexRecipe
            // 
            this.checkCalrorexRecipe.Dock = DockStyle.Fill;
            this.checkCalrorexRecipe.Location = new Point(250, 153);
            this.checkCalrorexRecipe.Margin = new Padding(4, 3, 0, 0);
            this.checkCalrorexRecipe.Name = "checkCalrorexRecipe";
            this.checkCalrorexRecipe.Size = new Size(16, 17);
            this.checkCalrorexRecipe.TabIndex = 17;
            this.checkCalrorexRecipe.UseVisualStyleBackColor = true;
            // 
            // checkImportRemains
            // 
            this.checkImportRemains.Dock = DockStyle.Fill;
            this.checkImportRemains.Location = new Point(250, 133);
            this.checkImportRemains.Margin = new Padding(4, 3, 0, 0);
            this.checkImportRemains.Name = "checkImportRemains";
            this.checkImportRemains.Size = new Size(16, 17);
            this.checkImportRemains.TabIndex = 16;
            this.checkImportRemains.UseVisualStyleBackColor = true;
            // 
            // checkProduction
            // 
            this.checkProduction.Dock = DockStyle.Fill;
            this.checkProduction.Location = new Point(250, 113);
            this.checkProduction.Margin = new Padding(4, 3, 0, 0);
            this.checkProduction.Name = "checkProduction";
            this.checkProduction.Size = new Size(16, 17);
            this.checkProduction.TabIndex = 15;
            this.checkProduction.UseVisualStyleBackColor = true;
            // 
            // checkVatCorrect
            // 
            this.checkVatCorrect.Dock = DockStyle.Fill;
            this.checkVatCorrect.Location = new Point(250, 93);
            this.checkVatCorrect.Margin = new Padding(4, 3, 0, 0);
            this.checkVatCorrect.Name = "checkVatCorrect";
            this.checkVatCorrect.Size = new Size(16, 17);
            this.checkVatCorrect.TabIndex = 14;
            this.checkVatCorrect.UseVisualStyleBackColor = true;
            // 
            // checkRequest
            // 
            this.checkRequest.Dock = DockStyle.Fill;
            this.checkRequest.Location = new Point(250, 73);
            this.checkRequest.Margin = new Padding(4, 3, 0, 0);
            this.checkRequest.Name = "checkRequest";
            this.checkRequest.Size = new Size(16, 17);
            this.checkRequest.TabIndex = 13;
            this.checkRequest.UseVisualStyleBackColor = true;
            // 
            // checkInventorySved
            // 
            this.checkInventorySved.Dock = DockStyle.Fill;
            this.checkInventorySved.Location = new Point(250, 53);
            this.checkInventorySved.Margin = new Padding(4, 3, 0, 0);
            this.checkInventorySved.Name = "checkInventorySved";
            this.checkInventorySved.Size = new Size(16, 17);
            this.checkInventorySved.TabIndex = 12;
            this.checkInventorySved.UseVisualStyleBackColor = true;
            // 
            // checkInventoryVed
            // 
            this.checkInventoryVed.Dock = DockStyle.Fill;
            this.checkInventoryVed.Location = new Point(250, 33);
            this.checkInventoryVed.Margin = new Padding(4, 3, 0, 0);
            this.checkInventoryVed.Name = "checkInventoryVed";
            this.checkInventoryVed.Size = new Size(16, 17);
            this.checkInventoryVed.TabIndex = 11;
            this.checkInventoryVed.UseVisualStyleBackColor = true;
            // 
            // checkBill
            // 
            this.checkBill.Dock = DockStyle.Fill;
            this.checkBill.Location = new Point(250, 13);
            this.checkBill.Margin = new Padding(4, 3, 0, 0);
            this.checkBill.Name = "checkBill";
            this.checkBill.Size = new Size(16, 17);
            this.checkBill.TabIndex = 10;
            this.checkBill.UseVisualStyleBackColor = true;
            // 
            // checkInvoiceOut
            // 
            this.checkInvoiceOut.Dock = DockStyle.Fill;
            this.checkInvoiceOut.Location = new Point(14, 193);
            this.checkInvoiceOut.Margin = new Padding(4, 3, 0, 0);
            this.checkInvoiceOut.Name = "checkInvoiceOut";
            this.checkInvoiceOut.Size = new Size(16, 17);
            this.checkInvoiceOut.TabIndex = 9;
            this.checkInvoiceOut.UseVisualStyleBackColor = true;
            // 
            // checkActDeduction
            // 
            this.checkActDeduction.Dock = DockStyle.Fill;
            this.checkActDeduction.Location = new Point(14, 173);
            this.checkActDeduction.Margin = new Padding(4, 3, 0, 0);
            this.checkActDeduction.Name = "checkActDeduction";
            this.checkActDeduction.Size = new Size(16, 17);
            this.checkActDeduction.TabIndex = 8;
            this.checkActDeduction.UseVisualStyleBackColor = true;
            // 
            // checkCashSession
            // 
            this.checkCashSession.Dock = DockStyle.Fill;
            this.checkCashSession.Location = new Point(14, 153);
            this.checkCashSession.Margin = new Padding(4, 3, 0, 0);
            this.checkCashSession.Name = "checkCashSession";
            this.checkCashSession.Size = new Size(16, 17);
            this.checkCashSession.TabIndex = 7;
            this.checkCashSession.UseVisualStyleBackColor = true;
            // 
            // checkActRevaluation
            // 
            this.checkActRevaluation.Dock = DockStyle.Fill;
            this.checkActRevaluation.Location = new Point(14, 133);
            this.checkActRevaluation.Margin = new Padding(4, 3, 0, 0);
            this.checkActRevaluation.Name = "checkActRevaluation";
            this.checkActRevaluation.Size = new Size(16, 17);
            this.checkActRevaluation.TabIndex = 6;
            this.checkActRevaluation.UseVisualStyleBackColor = true;
            // 
            // checkActReturnToBuyer
            // 
            this.checkActReturnToBuyer.Dock = DockStyle.Fill;
            this.checkActReturnToBuyer.Location = new Point(14, 113);
            this.checkActReturnToBuyer.Margin = new Padding(4, 3, 0, 0);
            this.checkActReturnToBuyer.Name = "checkActReturnToBuyer";
            this.checkActReturnToBuyer.Size = new Size(16, 17);
            this.checkActReturnToBuyer.TabIndex = 5;
            this.checkActReturnToBuyer.UseVisualStyleBackColor = true;
            // 
            // checkMovement
            // 
            this.checkMovement.Dock = DockStyle.Fill;
            this.checkMovement.Location = new Point(14, 93);
            this.checkMovement.Margin = new Padding(4, 3, 0, 0);
            this.checkMovement.Name = "checkMovement";
            this.checkMovement.Size = new Size(16, 17);
            this.checkMovement.TabIndex = 4;
            this.checkMovement.UseVisualStyleBackColor = true;
            // 
            // checkCheque
            // 
            this.checkCheque.Dock = DockStyle.Fill;
            this.checkCheque.Location = new Point(14, 73);
            this.checkCheque.Margin = new Padding(4, 3, 0, 0);
            this.checkCheque.Name = "checkCheque";
            this.checkCheque.Size = new Size(16, 17);
            this.checkCheque.TabIndex = 3;
            this.checkCheque.UseVisualStyleBackColor = true;
            // 
            // checkActDisassembling
            // 
            this.checkActDisassembling.Dock = DockStyle.Fill;
            this.checkActDisassembling.Location = new Point(14, 53);
            this.checkActDisassembling.Margin = new Padding(4, 3, 0, 0);
            this.checkActDisassembling.Name = "checkActDisassembling";
            this.checkActDisassembling.Size = new Size(16, 17);
            this.checkActDisassembling.TabIndex = 2;
            this.checkActDisassembling.UseVisualStyleBackColor = true;
            // 
            // checkActReturnToContractor
            // 
            this.checkActReturnToContractor.Dock = DockStyle.Fill;
            this.checkActReturnToContractor.Location = new Point(14, 33);
            this.checkActReturnToContractor.Margin = new Padding(4, 3, 0, 0);
            this.checkActReturnToContractor.Name = "checkActReturnToContractor";
            this.checkActReturnToContractor.Size = new Size(16, 17);
            this.checkActReturnToContractor.TabIndex = 1;
            this.checkActReturnToContractor.UseVisualStyleBackColor = true;
            // 
            // checkInvoice
            // 
            this.checkInvoice.Dock = DockStyle.Fill;
            this.checkInvoice.Location = new Point(14, 13);
            this.checkInvoice.Margin = new Padding(4, 3, 0, 0);
            this.checkInvoice.Name = "checkInvoice";
            this.checkInvoice.Size = new Size(16, 17);
            this.checkInvoice.TabIndex = 0;
            this.checkInvoice.UseVisualStyleBackColor = true;
            // 
            // labelInvoice
            // 
            this.labelInvoice.Dock = DockStyle.Fill;
            this.labelInvoice.Location = new Point(33, 13);
            this.labelInvoice.Margin = new Padding(3, 3, 2, 2);
            this.labelInvoice.Name = "labelInvoice";
            this.labelInvoice.Size = new Size(211, 15);
            this.labelInvoice.TabIndex = 28;
            this.labelInvoice.Text = "Приходная накладная";
            this.labelInvoice.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // UCSysOptionBalanceOffBalance
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.table);
            this.Name = "UCSysOptionBalanceOffBalance";
            this.Size = new Size(730, 220);
            this.table.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Stays null unless components are added to it; Dispose checks for null before using it.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// The grid that holds all checkboxes and labels and is docked to fill the control.
        /// </summary>
        private TableLayoutPanel table;
        /// <summary>
        /// One checkbox per document flag; Mask and DisplayValue read these, so each field here
        /// must have matching lines in the Mask getter, the Mask setter and DisplayValue.
        /// </summary>
        private CheckBox checkInvoice;
        private CheckBox checkCashOrder;
        private CheckBox checkMovementRequest;
        private CheckBox checkGcInvoice;
        private CheckBox checkInternetOrder;
        private CheckBox checkTrustLetter;
        private CheckBox checkPurchaseContractRebind;
        private CheckBox checkInterfirmMovingRefusalAct;
        private CheckBox checkInterfirmMovingAcceptanceAct;
        private CheckBox checkInterfirmMoving;
        private CheckBox checkApPromoTime;
        private CheckBox checkCalrorexRecipe;
        private CheckBox checkImportRemains;
        private CheckBox checkProduction;
        private CheckBox checkVatCorrect;
        private CheckBox checkRequest;
        private CheckBox checkInventorySved;
        private CheckBox checkInventoryVed;
        private CheckBox checkBill;
        private CheckBox checkInvoiceOut;
        private CheckBox checkActDeduction;
        private CheckBox checkCashSession;
        private CheckBox checkActRevaluation;
        private CheckBox checkActReturnToBuyer;
        private CheckBox checkMovement;
        private CheckBox checkCheque;
        private CheckBox checkActDisassembling;
        private CheckBox checkActReturnToContractor;
        /// <summary>
        /// Caption labels beside the checkboxes; they hold the display text only and are not read
        /// by Mask or DisplayValue.
        /// </summary>
        private Label labelInvoice;
        private Label labelCashOrder;
        private Label labelMovementRequest;
        private Label labelGcInvoice;
        private Label labelInternetOrder;
        private Label labelTrustLetter;
        private Label labelPurchaseContractRebind;
        private Label labelInterfirmMovingRefusalAct;
        private Label labelInterfirmMovingAcceptanceAct;
        private Label labelInterfirmMoving;
        private Label labelApPromoTime;
        private Label labelCalrorexRecipe;
        private Label labelImportRemains;
        private Label labelProduction;
        private Label labelVatCorrect;
        private Label labelRequest;
        private Label labelInventorySved;
        private Label labelInventoryVed;
        private Label labelBill;
        private Label labelInvoiceOut;
        private Label labelActDeduction;
        private Label labelCashSession;
        private Label labelActRevaluation;
        private Label labelActReturnToBuyer;
        private Label labelMovement;
        private Label labelCheque;
        private Label labelActDisassembling;
        private Label labelActReturnToContractor;
    }
}
