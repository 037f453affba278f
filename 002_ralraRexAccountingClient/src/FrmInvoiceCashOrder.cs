/*
 * Shows one cash order in a form, lets the user edit it and saves it through CASH_ORDER_BL.
 * InitForm puts a number on a new order and builds the order if none is given. Object2Control then
 * fills the controls, and Control2Object copies them back just before saving. The sum, the "в
 * т.ч." flag and the tax type drive RecalcVat, which fills the VAT control. That control and the
 * contract selector also write straight into _cashOrder as they change. SetControlState disables
 * editing once the order leaves the SAVE state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ralraRex.Accounting.BusinessObjects;
using ralraRex.Accounting.Server;
using ralraRex.CommonEx.Controls;
using ralraRex.Contracts.Client;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client;
using ralraRex.Dictionary.Client.DictionaryControl;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Accounting.Client
{
	/// <summary>
	/// Приходный кассовый ордер: номер, дата, от кого, документ-основание, основание, приложение,
	/// сумма со ставкой и суммой НДС, договор. Сохраняется через CASH_ORDER_BL; изменять можно только
	/// ордер в состоянии SAVE. Расходный ордер (FrmExpenseCaseOrder) - наследник этой формы.
	/// </summary>
	public class FrmInvoiceCashOrder : Form
	{
		/// <summary>
		/// Business logic for the new-number queries and for Save.
		/// </summary>
		private readonly CASH_ORDER_BL _bl = new CASH_ORDER_BL();
		/// <summary>
		/// The edited order, shared with derived forms; after InitForm it is never null.
		/// </summary>
		protected CASH_ORDER _cashOrder;
		protected GridController _controller;
		/// <summary>
		/// Percent rate of the chosen tax type, set only by SetTaxType and read by RecalcVat; it is
		/// 0 when no tax type is chosen or it failed to load.
		/// </summary>
		private decimal _taxRate;

		protected TabControl tabControl1;
		protected TabPage tpInvoiceOrder;
		protected Label lNumber;
		protected TextBox txtNumber;
		protected Label lDate;
		protected DateTimePicker dtpDate;
		protected Label lClient;
		protected ucContractorSelect txtClientNew;
		protected Label lBaseDocument;
		protected TextBox txtBaseDocument;
		protected Button btnSetDocBase;
		protected Button btnClearDocBase;
		protected Label label3;
		protected TextBox txtBase;
		protected Label label4;
		protected TextBox txtSupplement;
		protected GroupBox groupBox1;
		protected Label lblSumm;
		protected NumericUpDown numSum;
		protected Label label7;
		protected TextBox txtTaxType;
		protected Button btnSelectTaxType;
		protected CheckBox bBack;
		protected Label label5;
		protected NumericUpDown txtTaxValue;
		protected GroupBox groupBox2;
		protected ucContract contractsSelect;
		protected ActionsButton bPrint;
		protected Button btnSave;
		protected Button btnOk;
		protected Button btnCancel;

		/// <summary>
		/// Sets the client caption and the print button's action and document codes after the
		/// controls are built.
		/// </summary>
		public FrmInvoiceCashOrder()
		{
			InitializeComponent();
			lClient.Text = "От кого:";
			bPrint.ActionsMnemocode = "PRINT";
			bPrint.Mnemocode = "INVOICE_CASH_ORDER";
		}

		/// <summary>
		/// Договор ордера; null, если он не выбран.
		/// </summary>
		protected Guid? Contracts_GUID
		{
			// An unset selector reports Guid.Empty, which becomes null here.
			get { return contractsSelect.Guid == Guid.Empty ? (Guid?)null : contractsSelect.Guid; }
		}

		/// <summary>
		/// Ордер можно менять только в состоянии SAVE.
		/// </summary>
		protected bool CanModify
		{
			// A missing DOCUMENT_STATE counts as SAVE, so an order that has never been stored can
			// be edited.
			get { return _cashOrder != null && (_cashOrder.DOCUMENT_STATE ?? "SAVE") == "SAVE"; }
		}

		/// <summary>
		/// Ордер журнала controller: у ордера без номера номер - следующий по порядку для его вида
		/// (DOC_TYPE: расходные и приходные нумеруются отдельно).
		/// </summary>
		public virtual void InitForm(GridController controller, CASH_ORDER cashOrder)
		{
			_controller = controller;
			if (cashOrder == null || cashOrder.NUMBER == 0)
			{
				// A null order gets invoice numbering, because the new order built later is an
				// invoice order.
				long number = cashOrder != null && cashOrder.DOC_TYPE == "EXPENSE_CASH_ORDER"
					? _bl.GetMaxExpenseCashOrderNumber()
					: _bl.GetMaxInvoiceCashOrderNumber();
				// The number goes into txtNumber before InitForm(cashOrder) runs, because a new
				// order built there takes its MNEMOCODE from this text.
				txtNumber.Text = number.ToString(CultureInfo.InvariantCulture);
				if (cashOrder != null)
				{
					cashOrder.NUMBER = number;
					cashOrder.MNEMOCODE = txtNumber.Text;
				}
			}
			InitForm(cashOrder);
		}

		/// <summary>
		/// Без ордера создаётся новый приходный ордер в папке 1 с новым глобальным id и номером формы.
		/// </summary>
		public virtual void InitForm(CASH_ORDER cashOrder)
		{
			// With no order given, txtNumber already holds the number only if the controller
			// overload ran first; otherwise MNEMOCODE takes whatever text the box has.
			_cashOrder = cashOrder;
			if (_cashOrder == null)
			{
				_cashOrder = new CASH_ORDER();
				_cashOrder.ID_CASH_ORDER_GLOBAL = Guid.NewGuid();
				_cashOrder.ID_FOLDER = 1;
				_cashOrder.DOC_TYPE = "INVOICE_CASH_ORDER";
				_cashOrder.DOCUMENT_STATE = "SAVE";
				_cashOrder.MNEMOCODE = txtNumber.Text;
			}
			// The controls must be filled before SetControlState, which reads the order's state.
			Object2Control();
			SetControlState();
		}

		protected virtual void Object2Control()
		{
			if (_cashOrder.ID_CASH_ORDER_GLOBAL == Guid.Empty)
				_cashOrder.ID_CASH_ORDER_GLOBAL = Guid.NewGuid();
			// MNEMOCODE wins over NUMBER; the number is shown only when the mnemocode is empty.
			txtNumber.Text = string.IsNullOrEmpty(_cashOrder.MNEMOCODE) ? _cashOrder.NUMBER.ToString(CultureInfo.InvariantCulture) : _cashOrder.MNEMOCODE;
			// A date below the picker's MinDate (for example DateTime.MinValue on a new order)
			// would be rejected by the picker, so the current time is shown instead.
			dtpDate.Value = _cashOrder.DATE < dtpDate.MinDate ? DateTime.Now : _cashOrder.DATE;
			// The contractor is assigned only when it differs from what the selector already
			// holds.
			if (txtClientNew.IdContractor != _cashOrder.ID_CONTRACTOR)
				txtClientNew.IdContractor = _cashOrder.ID_CONTRACTOR;
			// The linked document's id rides in Tag; the visible text repeats BASE only when a
			// document is linked.
			txtBaseDocument.Tag = _cashOrder.ID_DOCUMENT;
			txtBaseDocument.Text = _cashOrder.ID_DOCUMENT == Guid.Empty ? string.Empty : _cashOrder.BASE;
			txtBase.Text = _cashOrder.BASE;
			txtSupplement.Text = _cashOrder.SUPPLEMENT;
			// The tax type is set before the amounts, so that _taxRate and Tag are current when
			// the handlers are attached again.
			SetTaxType(_cashOrder.ID_TAX_TYPE);
			// The handlers are detached while the stored values are loaded; otherwise setting SUM
			// would run RecalcVat and replace the saved VAT_SUM with a computed one.
			bBack.CheckedChanged -= bBack_CheckedChanged;
			bBack.Checked = _cashOrder.INCLUDE_VAT;
			bBack.CheckedChanged += bBack_CheckedChanged;
			numSum.ValueChanged -= numSum_ValueChanged;
			numSum.Value = _cashOrder.SUM;
			numSum.ValueChanged += numSum_ValueChanged;
			txtTaxValue.ValueChanged -= txtTaxValue_ValueChanged;
			txtTaxValue.Value = _cashOrder.VAT_SUM;
			txtTaxValue.ValueChanged += txtTaxValue_ValueChanged;
			contractsSelect.ValueChanged -= contractsSelect_ValueChanged;
			contractsSelect.Guid = _cashOrder.ID_CONTRACTS_GLOBAL;
			contractsSelect.ValueChanged += contractsSelect_ValueChanged;
		}

		protected virtual void Control2Object()
		{
			long number;
			// A non-numeric mnemocode is kept as typed and leaves NUMBER unchanged; "15" sets
			// NUMBER to 15.
			_cashOrder.MNEMOCODE = txtNumber.Text.Trim();
			if (long.TryParse(_cashOrder.MNEMOCODE, out number))
				_cashOrder.NUMBER = number;
			_cashOrder.DATE = dtpDate.Value;
			_cashOrder.ID_CONTRACTOR = txtClientNew.IdContractor;
			// Tag holds a Guid from the selected row, Guid.Empty after clearing, or something else
			// that is stored as Guid.Empty.
			_cashOrder.ID_DOCUMENT = txtBaseDocument.Tag is Guid ? (Guid)txtBaseDocument.Tag : Guid.Empty;
			_cashOrder.BASE = txtBase.Text;
			_cashOrder.SUPPLEMENT = txtSupplement.Text;
			// Tag holds a boxed long while a tax type is set and null otherwise, which gives 0.
			_cashOrder.ID_TAX_TYPE = txtTaxType.Tag is long ? (long)txtTaxType.Tag : 0;
			_cashOrder.INCLUDE_VAT = bBack.Checked;
			_cashOrder.SUM = numSum.Value;
			_cashOrder.VAT_SUM = txtTaxValue.Value;
			_cashOrder.ID_CONTRACTS_GLOBAL = contractsSelect.Guid;
		}

		/// <summary>
		/// Every editing control and the save button follow CanModify; print, OK and Cancel stay
		/// enabled.
		/// </summary>
		protected virtual void SetControlState()
		{
			bool canModify = CanModify;
			foreach (Control control in new Control[] { txtNumber, dtpDate, txtClientNew, btnSetDocBase, btnClearDocBase, txtBase,
				txtSupplement, numSum, btnSelectTaxType, bBack, txtTaxValue, contractsSelect, btnSave })
				control.Enabled = canModify;
		}

		/// <summary>
		/// Документ-основание приходного ордера: расходная накладная, счёт или кассовая смена в
		/// состоянии PROC (у смены состояния нет). От кого, основание и суммы берутся из документа.
		/// </summary>
		protected virtual void SetDocumentBase()
		{
			using (BaseDocumentTypeSelectForm form = new BaseDocumentTypeSelectForm())
			{
				form.Init(BaseDocumentType.InvoiceOut | BaseDocumentType.Bill | BaseDocumentType.CashSession);
				if (form.ShowDialog(this) != DialogResult.OK)
					return;
				BaseDocumentTypeDescription description = new BaseDocumentTypeDescription(form.DocumentType);
				if (description.Equals(BaseDocumentTypeDescription.Empty))
					return;
				// The payer field is preferred over the supplier field; the same field filters the
				// list and later supplies the contractor.
				string fieldClient = description.FieldPayer ?? description.FieldSupplier;
				using (PluginFormView view = AppManager.GetPluginView(description.PluginCode))
				{
					List<string> filter = new List<string>();
					// The filter parts are joined with AND. With both parts and contractor 42 the
					// result is "<state field> = 'PROC' AND <client field>=42"; with neither part
					// the filter is an empty string.
					if (!string.IsNullOrEmpty(description.FieldDocState))
						filter.Add(description.FieldDocState + " = 'PROC'");
					if (description.Type != BaseDocumentType.CashSession && txtClientNew.IdContractor != 0)
						filter.Add(string.Format("{0}={1}", fieldClient, txtClientNew.IdContractor));
					view.Grid().SetParameterValue(description.NameAdvFilter, string.Join(" AND ", filter.ToArray()));
					view.Show(ESelectMode.Single);
					if (!view.SelectResult)
						return;
					DataRow row = view.Grid().SelectedRow();
					if (row == null)
						return;
					// The contractor is taken from the document only when none was chosen; if one
					// was chosen, the list was already filtered to it.
					if (description.Type != BaseDocumentType.CashSession && txtClientNew.IdContractor == 0)
						txtClientNew.IdContractor = Utils.GetLong(row, fieldClient);
					txtBaseDocument.Text = GetDocText(description, row);
					txtBaseDocument.Tag = view.Grid().RowGuid(row);
					txtBase.Text = txtBaseDocument.Text;
					List<DataRow> rows = new List<DataRow> { row };
					// Setting the sum runs RecalcVat while its handler is attached, but the
					// document's own VAT sum then replaces the computed value.
					numSum.Value = GetSum(description.FieldSumSal, rows);
					// The VAT handler is detached here, so the order's VAT_SUM is not written now;
					// Control2Object copies it from the control at save time.
					txtTaxValue.ValueChanged -= txtTaxValue_ValueChanged;
					txtTaxValue.Value = GetSum(description.FieldSvatSal, rows);
					txtTaxValue.ValueChanged += txtTaxValue_ValueChanged;
				}
			}
		}

		/// <summary>
		/// Текст документа-основания: "Приходная накладная № 15 от 01.02.2024".
		/// </summary>
		protected string GetDocText(BaseDocumentTypeDescription description, DataRow row)
		{
			string text = string.Format("{0} № {1}", description.Name, Utils.GetString(row, description.FieldDocNumber));
			// The date is appended only when the field is named, the column exists and the cell
			// holds a DateTime, so DBNull and missing columns add nothing.
			if (!string.IsNullOrEmpty(description.FieldDocDate) && row.Table.Columns.Contains(description.FieldDocDate)
				&& row[description.FieldDocDate] is DateTime)
				text += string.Format(" от {0:dd.MM.yyyy}", (DateTime)row[description.FieldDocDate]);
			return text;
		}

		/// <summary>
		/// Сумма поля field по строкам; без поля - 0.
		/// </summary>
		protected decimal GetSum(string field, List<DataRow> rows)
		{
			// Returns 0 for an empty row list as well as for an empty field name.
			decimal sum = 0;
			if (string.IsNullOrEmpty(field))
				return sum;
			foreach (DataRow row in rows)
				sum += Utils.GetDecimal(row, field);
			return sum;
		}

		private void SetTaxType(long idTaxType)
		{
			// Tag is null for id 0 and for nothing else, which is what RecalcVat checks. An id
			// that fails to load keeps its Tag but leaves the rate at 0 and the name blank.
			txtTaxType.Tag = idTaxType == 0 ? (object)null : idTaxType;
			_taxRate = 0;
			txtTaxType.Text = string.Empty;
			if (idTaxType == 0)
				return;
			TAX_TYPE taxType = new TAX_TYPE_BL2().Load(idTaxType);
			if (taxType == null)
				return;
			txtTaxType.Text = taxType.NAME;
			_taxRate = taxType.TAX_RATE;
		}

		/// <summary>
		/// НДС по ставке: из суммы, в которую он входит ("в т.ч."), - 118 при 18% даёт 18; иначе
		/// начисляется сверху - 100 при 18% даёт 18.
		/// </summary>
		private void RecalcVat()
		{
			// Without a tax type the VAT value is not touched, so a hand-entered amount stays.
			if (txtTaxType.Tag == null)
				return;
			// Worked example at a 20% rate with a sum of 1000: with VAT included, 1000*20/120 =
			// 166.67; without it, 1000*20/100 = 200.
			decimal vat = bBack.Checked
				? numSum.Value * _taxRate / (100 + _taxRate)
				: numSum.Value * _taxRate / 100;
			// The result is rounded to 2 places and capped at the control's Maximum, because
			// NumericUpDown rejects a Value above its Maximum.
			txtTaxValue.Value = Math.Min(txtTaxValue.Maximum, Math.Round(vat, 2));
		}

		private void numSum_ValueChanged(object sender, EventArgs e)
		{
			RecalcVat();
		}

		private void bBack_CheckedChanged(object sender, EventArgs e)
		{
			RecalcVat();
		}

		protected void txtTaxValue_ValueChanged(object sender, EventArgs e)
		{
			// Keeps VAT_SUM in step with every change made while the handler is attached,
			// including the values RecalcVat writes.
			if (_cashOrder != null)
				_cashOrder.VAT_SUM = txtTaxValue.Value;
		}

		protected void contractsSelect_ValueChanging(object sender, ValueChangingCancelEventArgs e)
		{
			// Refuses any contract change on an order whose state is not SAVE.
			e.Cancel = !CanModify;
		}

		protected void contractsSelect_ValueChanged(object sender, EventArgs e)
		{
			if (_cashOrder != null)
				_cashOrder.ID_CONTRACTS_GLOBAL = contractsSelect.Guid;
		}

		private void btnSetDocBase_Click(object sender, EventArgs e)
		{
			SetDocumentBase();
		}

		private void btnClearDocBase_Click(object sender, EventArgs e)
		{
			// Only the link is cleared; the base text in txtBase and the amounts stay as they
			// were.
			txtBaseDocument.Text = string.Empty;
			txtBaseDocument.Tag = Guid.Empty;
		}

		private void btnSelectTaxType_Click(object sender, EventArgs e)
		{
			using (TaxTypeSelectWrapper wrapper = new TaxTypeSelectWrapper())
			{
				// Any result other than OK keeps the current tax type.
				if (wrapper.Show() != EChooseResult.OK)
					return;
				SetTaxType(wrapper.IdTaxType);
				// Recalculates right away, because choosing a tax type does not change the sum or
				// the checkbox.
				RecalcVat();
			}
		}

		/// <summary>
		/// Сохраняет ордер: нужны контрагент и ненулевая сумма.
		/// </summary>
		protected bool SaveDocument()
		{
			Control2Object();
			// Rejects a missing contractor and a sum of zero or less before any server call; the
			// controls were already copied into the order.
			if (_cashOrder.ID_CONTRACTOR == 0 || _cashOrder.SUM <= 0)
			{
				MessageBox.Show(this, "Укажите контрагента и сумму ордера.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			try
			{
				_bl.Save(_cashOrder);
				return true;
			}
			catch (Exception ex)
			{
				// A failed save is shown to the user and returns false, so OK keeps the form open.
				Logger.ShowError(ex);
				return false;
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			SaveDocument();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// A read-only order just closes; an editable one closes only after a successful save.
			if (!CanModify || SaveDocument())
				Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private static Label Caption(string text, int x, int y)
		{
			return new Label { AutoSize = true, Location = new Point(x, y), Text = text };
		}

		private static NumericUpDown Money(int x, int y)
		{
			// Money fields have 2 decimal places, a maximum of 999999999999 and grouped thousands.
			return new NumericUpDown { Location = new Point(x, y), Size = new Size(85, 20), DecimalPlaces = 2, Maximum = 999999999999m, ThousandsSeparator = true };
		}

		/// <summary>
		/// Builds and places the controls, then attaches the handlers. Object2Control and
		/// SetDocumentBase detach and reattach these same handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl1 = new TabControl();
			this.tpInvoiceOrder = new TabPage();
			this.lNumber = Caption("Номер:", 7, 12);
			this.txtNumber = new TextBox { Location = new Point(87, 9), Size = new Size(100, 20) };
			this.lDate = Caption("от", 195, 12);
			this.dtpDate = new DateTimePicker { Location = new Point(215, 9), Size = new Size(130, 20) };
			this.lClient = Caption("От кого:", 7, 39);
			this.txtClientNew = new ucContractorSelect { Location = new Point(87, 36), Size = new Size(580, 21) };
			this.lBaseDocument = Caption("Документ:", 7, 66);
			this.txtBaseDocument = new TextBox { Location = new Point(87, 63), Size = new Size(480, 20), ReadOnly = true };
			this.btnSetDocBase = new Button { Location = new Point(572, 62), Size = new Size(45, 22), Text = "..." };
			this.btnClearDocBase = new Button { Location = new Point(622, 62), Size = new Size(45, 22), Text = "X" };
			this.label3 = Caption("Основание:", 7, 93);
			this.txtBase = new TextBox { Location = new Point(87, 90), Size = new Size(580, 20) };
			this.label4 = Caption("Приложение:", 7, 119);
			this.txtSupplement = new TextBox { Location = new Point(87, 116), Size = new Size(580, 20) };
			this.groupBox1 = new GroupBox { Text = "Сумма", Location = new Point(3, 165), Size = new Size(391, 60) };
			this.lblSumm = Caption("Сумма:", 0, 16);
			this.numSum = Money(3, 32);
			this.label7 = Caption("Ставка НДС:", 92, 16);
			this.txtTaxType = new TextBox { Location = new Point(95, 32), Size = new Size(70, 20), ReadOnly = true };
			this.btnSelectTaxType = new Button { Location = new Point(166, 31), Size = new Size(24, 22), Text = "..." };
			this.bBack = new CheckBox { Location = new Point(195, 33), AutoSize = true, Text = "в т.ч. НДС" };
			this.label5 = Caption("НДС:", 317, 18);
			this.txtTaxValue = Money(300, 33);
			this.groupBox2 = new GroupBox { Text = "Договор", Location = new Point(395, 163), Size = new Size(281, 62) };
			this.contractsSelect = new ucContract { Location = new Point(6, 17), Size = new Size(268, 21) };
			this.bPrint = new ActionsButton { Location = new Point(359, 263), Size = new Size(75, 23), Text = "Печать", Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			this.btnSave = new Button { Location = new Point(440, 263), Size = new Size(75, 23), Text = "Сохранить", Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			this.btnOk = new Button { Location = new Point(521, 263), Size = new Size(75, 23), Text = "OK", Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			this.btnCancel = new Button { Location = new Point(602, 263), Size = new Size(75, 23), Text = "Отмена", Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			this.tabControl1.SuspendLayout();
			this.tpInvoiceOrder.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();

			this.groupBox1.Controls.AddRange(new Control[] { this.lblSumm, this.numSum, this.label7, this.txtTaxType, this.btnSelectTaxType, this.bBack, this.label5, this.txtTaxValue });
			this.groupBox2.Controls.Add(this.contractsSelect);
			this.tpInvoiceOrder.Text = "Приходный кассовый ордер";
			this.tpInvoiceOrder.Size = new Size(679, 229);
			this.tpInvoiceOrder.Controls.AddRange(new Control[] { this.lNumber, this.txtNumber, this.lDate, this.dtpDate, this.lClient,
				this.txtClientNew, this.lBaseDocument, this.txtBaseDocument, this.btnSetDocBase, this.btnClearDocBase, this.label3,
				this.txtBase, this.label4, this.txtSupplement, this.groupBox1, this.groupBox2 });
			this.tabControl1.Controls.Add(this.tpInvoiceOrder);
			this.tabControl1.Location = new Point(1, 1);
			this.tabControl1.Size = new Size(687, 255);
			this.tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			this.numSum.ValueChanged += new EventHandler(this.numSum_ValueChanged);
			this.bBack.CheckedChanged += new EventHandler(this.bBack_CheckedChanged);
			this.txtTaxValue.ValueChanged += new EventHandler(this.txtTaxValue_ValueChanged);
			this.contractsSelect.ValueChanged += new EventHandler(this.contractsSelect_ValueChanged);
			this.contractsSelect.ValueChanging += new ValueChangingEventHandler(this.contractsSelect_ValueChanging);
			this.btnSetDocBase.Click += new EventHandler(this.btnSetDocBase_Click);
			this.btnClearDocBase.Click += new EventHandler(this.btnClearDocBase_Click);
			this.btnSelectTaxType.Click += new EventHandler(this.btnSelectTaxType_Click);
			this.btnSave.Click += new EventHandler(this.btnSave_Click);
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);

			this.ClientSize = new Size(689, 298);
			this.Controls.AddRange(new Control[] { this.tabControl1, this.bPrint, this.btnSave, this.btnOk, this.btnCancel });
			this.Name = "FrmInvoiceCashOrder";
			this.Text = "Приходный кассовый ордер";
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tpInvoiceOrder.ResumeLayout(false);
			this.tpInvoiceOrder.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
