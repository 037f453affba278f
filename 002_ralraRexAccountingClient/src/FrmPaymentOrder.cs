/*
 * Edits a payment order: number, date, payer, recipient, sum, VAT, payment priority, purpose,
 * comment and a read-only list of the paid documents. InitForm fills in defaults for a new order,
 * Object2Control shows it, and Save or OK copies the controls back with Control2Object and stores
 * the order through PAYMENT_ORDER_BL.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Accounting.BusinessObjects;
using ralraRex.Accounting.Server;
using ralraRex.Dictionary.Client.DictionaryControl;
using ralraRex.MetaData.Core;

namespace ralraRex.Accounting.Client
{
	/// <summary>
	/// Форма "Платежное поручение": реквизиты, плательщик и получатель, оплачиваемые документы.
	/// </summary>
	public class FrmPaymentOrder : Form
	{
		private PAYMENT_ORDER _paymentOrder;
		private readonly PAYMENT_ORDER_BL _bl = new PAYMENT_ORDER_BL();

		private Label lblNumber;
		private NumericUpDown numNumber;
		private Label lblDate;
		private DateTimePicker dtpDate;
		private GroupBox gpbPayer;
		private ucContractorSelect ucPayer;
		private GroupBox gpbRecipient;
		private ucContractorSelect ucRecipient;
		private Label lblSum;
		private NumericUpDown numSum;
		private Label lblVat;
		private NumericUpDown numVat;
		private Label lblQueue;
		private NumericUpDown numQueue;
		private Label lblAssignment;
		private TextBox txtAssignment;
		private Label lblComment;
		private TextBox txtComment;
		private DataGridView grdItems;
		private Button btnSave;
		private Button btnOk;
		private Button btnCancel;

		public FrmPaymentOrder()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Показывает документ; у нового документа (без номера) номер - следующий по порядку.
		/// </summary>
		public void InitForm(PAYMENT_ORDER paymentOrder)
		{
			// The order must not be null; it is dereferenced at once. The id, number and date are
			// filled only while they are unset.
			_paymentOrder = paymentOrder;
			if (_paymentOrder.ID_PAYMENT_ORDER_GLOBAL == Guid.Empty)
				_paymentOrder.ID_PAYMENT_ORDER_GLOBAL = Guid.NewGuid();
			if (_paymentOrder.NUMBER == 0)
				_paymentOrder.NUMBER = _bl.GetMaxNumber();
			if (_paymentOrder.DATE == DateTime.MinValue)
				_paymentOrder.DATE = DateTime.Now;
			Object2Control();
		}

		private void Object2Control()
		{
			numNumber.Value = _paymentOrder.NUMBER;
			dtpDate.Value = _paymentOrder.DATE;
			ucPayer.IdContractor = _paymentOrder.ID_PAYER;
			ucRecipient.IdContractor = _paymentOrder.ID_RECIPIENT;
			numSum.Value = _paymentOrder.SUM_VAT;
			numVat.Value = _paymentOrder.PVAT_SUM;
			numQueue.Value = _paymentOrder.PAYMENT_QUEUE;
			txtAssignment.Text = _paymentOrder.PAYMENT_ASSINGMENT;
			txtComment.Text = _paymentOrder.COMMENT;
			// Clearing DataSource first makes the grid rebind even when the same Items list is
			// assigned again.
			grdItems.DataSource = null;
			grdItems.DataSource = _paymentOrder.Items;
		}

		private void Control2Object()
		{
			// MNEMOCODE is always derived from the number, so 57 gives "57". The grid's items are
			// not read back, because the grid is read-only.
			_paymentOrder.NUMBER = (long)numNumber.Value;
			_paymentOrder.MNEMOCODE = _paymentOrder.NUMBER.ToString();
			_paymentOrder.DATE = dtpDate.Value;
			_paymentOrder.ID_PAYER = ucPayer.IdContractor;
			_paymentOrder.ID_RECIPIENT = ucRecipient.IdContractor;
			_paymentOrder.SUM_VAT = numSum.Value;
			_paymentOrder.PVAT_SUM = numVat.Value;
			_paymentOrder.PAYMENT_QUEUE = (int)numQueue.Value;
			_paymentOrder.PAYMENT_ASSINGMENT = txtAssignment.Text;
			_paymentOrder.COMMENT = txtComment.Text;
		}

		/// <summary>
		/// Saves without checking any field; a server error is shown and returns false, which keeps
		/// the form open on OK.
		/// </summary>
		private bool SaveDocument()
		{
			Control2Object();
			try
			{
				_bl.Save(_paymentOrder);
				return true;
			}
			catch (Exception ex)
			{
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
			if (SaveDocument())
				Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Thousands grouping is turned on only for fields with decimals, that is the money fields.
		/// </summary>
		private static NumericUpDown Number(int decimals, decimal maximum)
		{
			NumericUpDown number = new NumericUpDown();
			number.DecimalPlaces = decimals;
			number.Maximum = maximum;
			number.ThousandsSeparator = decimals > 0;
			return number;
		}

		private static Label Caption(string text, int x, int y)
		{
			Label label = new Label();
			label.AutoSize = true;
			label.Location = new Point(x, y);
			label.Text = text;
			return label;
		}

		/// <summary>
		/// Number, sum and VAT have their upper limits set here, the number at 999999999 and the
		/// priority at 99.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblNumber = Caption("Номер:", 9, 15);
			this.numNumber = Number(0, 999999999);
			this.lblDate = Caption("от", 190, 15);
			this.dtpDate = new DateTimePicker();
			this.gpbPayer = new GroupBox();
			this.ucPayer = new ucContractorSelect();
			this.gpbRecipient = new GroupBox();
			this.ucRecipient = new ucContractorSelect();
			this.lblSum = Caption("Сумма:", 9, 155);
			this.numSum = Number(2, 999999999999m);
			this.lblVat = Caption("НДС:", 250, 155);
			this.numVat = Number(2, 999999999999m);
			this.lblQueue = Caption("Очередность:", 440, 155);
			this.numQueue = Number(0, 99);
			this.lblAssignment = Caption("Назначение платежа:", 9, 185);
			this.txtAssignment = new TextBox();
			this.lblComment = Caption("Комментарий:", 9, 215);
			this.txtComment = new TextBox();
			this.grdItems = new DataGridView();
			this.btnSave = new Button();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			((System.ComponentModel.ISupportInitialize)(this.grdItems)).BeginInit();
			this.SuspendLayout();
			this.numNumber.Location = new Point(70, 12);
			this.numNumber.Size = new Size(110, 20);
			this.dtpDate.Location = new Point(215, 12);
			this.dtpDate.Size = new Size(130, 20);
			// 
			// gpbPayer, gpbRecipient
			// 
			this.gpbPayer.Text = "Плательщик";
			this.gpbPayer.Location = new Point(6, 40);
			this.gpbPayer.Size = new Size(590, 50);
			this.ucPayer.Location = new Point(8, 19);
			this.ucPayer.Size = new Size(572, 21);
			this.gpbPayer.Controls.Add(this.ucPayer);
			this.gpbRecipient.Text = "Получатель";
			this.gpbRecipient.Location = new Point(6, 95);
			this.gpbRecipient.Size = new Size(590, 50);
			this.ucRecipient.Location = new Point(8, 19);
			this.ucRecipient.Size = new Size(572, 21);
			this.gpbRecipient.Controls.Add(this.ucRecipient);
			this.numSum.Location = new Point(70, 152);
			this.numSum.Size = new Size(150, 20);
			this.numVat.Location = new Point(285, 152);
			this.numVat.Size = new Size(130, 20);
			this.numQueue.Location = new Point(530, 152);
			this.numQueue.Size = new Size(60, 20);
			this.txtAssignment.Location = new Point(140, 182);
			this.txtAssignment.Size = new Size(456, 20);
			this.txtComment.Location = new Point(140, 212);
			this.txtComment.Size = new Size(456, 20);
			// 
			// grdItems
			// 
			this.grdItems.AllowUserToAddRows = false;
			this.grdItems.AllowUserToDeleteRows = false;
			this.grdItems.ReadOnly = true;
			this.grdItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.grdItems.Location = new Point(6, 242);
			this.grdItems.Size = new Size(590, 180);
			this.grdItems.Name = "grdItems";
			// 
			// buttons
			// 
			this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnSave.Location = new Point(359, 430);
			this.btnSave.Size = new Size(75, 23);
			this.btnSave.Text = "Сохранить";
			this.btnSave.Click += new EventHandler(this.btnSave_Click);
			this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOk.Location = new Point(440, 430);
			this.btnOk.Size = new Size(75, 23);
			this.btnOk.Text = "OK";
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.Location = new Point(521, 430);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Отмена";
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			// 
			// FrmPaymentOrder
			// 
			this.ClientSize = new Size(604, 461);
			this.Controls.AddRange(new Control[] {
				this.lblNumber, this.numNumber, this.lblDate, this.dtpDate, this.gpbPayer, this.gpbRecipient,
				this.lblSum, this.numSum, this.lblVat, this.numVat, this.lblQueue, this.numQueue,
				this.lblAssignment, this.txtAssignment, this.lblComment, this.txtComment, this.grdItems,
				this.btnSave, this.btnOk, this.btnCancel });
			this.Name = "FrmPaymentOrder";
			this.Text = "Платежное поручение";
			((System.ComponentModel.ISupportInitialize)(this.grdItems)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
