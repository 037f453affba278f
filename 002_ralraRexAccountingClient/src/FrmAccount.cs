/*
 * Builds the reserve-invoice dialog: a general tab with the header fields, recipient, payer, VAT
 * fields and an item grid, plus an empty comment tab and three buttons. The grid's Load is the
 * only wired event, and its handler is empty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Accounting.Client
{
	/// <summary>
	/// Форма "Счет на резерв товаров"
	/// </summary>
	public class FrmAccount : Form
	{
		private IContainer components;
		private TabControl tabControl1;
		private TabPage tabPage1;
		private Label lblSumm;
		private Label label7;
		private Button btnSelectTaxType;
		private NumericUpDown numSum;
		private TextBox txtTaxValue;
		private TextBox txtTaxType;
		private Label label6;
		private Label label1;
		private DateTimePicker dtpAccountrDate;
		private NumericUpDown numAccountrNumber;
		private Label lblPaymentOrder;
		private TabPage tabPage2;
		private GroupBox gpbRecipient;
		private TextBox txtRecipient;
		private Button btnSelectRecipient;
		private GroupBox gpbPaymenter;
		private Button btnSelectPayer;
		private TextBox txtPayer;
		private ComboBox cmbPaymentType;
		private Label label2;
		private TextBox txtBase;
		private Label label3;
		private Button btnCancel;
		private Button btnSave;
		private Button btnOk;
		private TableEditorControl grdItems;
		private BindingSource bsItems;

        /// <summary>
        /// Конструктор
        /// </summary>
        public FrmAccount()
        {
            // Every control field stays null until this call creates it.
            InitializeComponent();
        }

        private void grdItems_Load(object sender, EventArgs e)
        {
           
        }

		protected override void Dispose(bool disposing)
		{
			// Disposing the container also releases bsItems, which was created with it.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// BeginInit defers the numeric boxes' range checks until EndInit, so the order of the
		/// Minimum and Value settings doesn't matter.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.tabControl1 = new TabControl();
			this.tabPage1 = new TabPage();
			this.grdItems = new TableEditorControl();
			this.gpbRecipient = new GroupBox();
			this.txtRecipient = new TextBox();
			this.btnSelectRecipient = new Button();
			this.gpbPaymenter = new GroupBox();
			this.txtBase = new TextBox();
			this.cmbPaymentType = new ComboBox();
			this.btnSelectPayer = new Button();
			this.txtPayer = new TextBox();
			this.label3 = new Label();
			this.label2 = new Label();
			this.lblSumm = new Label();
			this.label7 = new Label();
			this.btnSelectTaxType = new Button();
			this.numSum = new NumericUpDown();
			this.txtTaxValue = new TextBox();
			this.txtTaxType = new TextBox();
			this.label6 = new Label();
			this.label1 = new Label();
			this.dtpAccountrDate = new DateTimePicker();
			this.numAccountrNumber = new NumericUpDown();
			this.lblPaymentOrder = new Label();
			this.tabPage2 = new TabPage();
			this.btnCancel = new Button();
			this.btnSave = new Button();
			this.btnOk = new Button();
			this.bsItems = new BindingSource(this.components);
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.gpbRecipient.SuspendLayout();
			this.gpbPaymenter.SuspendLayout();
			((ISupportInitialize)(this.numSum)).BeginInit();
			((ISupportInitialize)(this.numAccountrNumber)).BeginInit();
			((ISupportInitialize)(this.bsItems)).BeginInit();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Location = new Point(3, 6);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new Size(571, 479);
			this.tabControl1.TabIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.grdItems);
			this.tabPage1.Controls.Add(this.gpbRecipient);
			this.tabPage1.Controls.Add(this.gpbPaymenter);
			this.tabPage1.Controls.Add(this.lblSumm);
			this.tabPage1.Controls.Add(this.label7);
			this.tabPage1.Controls.Add(this.btnSelectTaxType);
			this.tabPage1.Controls.Add(this.numSum);
			this.tabPage1.Controls.Add(this.txtTaxValue);
			this.tabPage1.Controls.Add(this.txtTaxType);
			this.tabPage1.Controls.Add(this.label6);
			this.tabPage1.Controls.Add(this.label1);
			this.tabPage1.Controls.Add(this.dtpAccountrDate);
			this.tabPage1.Controls.Add(this.numAccountrNumber);
			this.tabPage1.Controls.Add(this.lblPaymentOrder);
			this.tabPage1.Location = new Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new Padding(3);
			this.tabPage1.Size = new Size(563, 453);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Общие";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// grdItems
			// 
			this.grdItems.ColumnHeaderCharacterCasing = CharacterCasing.Normal;
			this.grdItems.DataSource = null;
			this.grdItems.Location = new Point(6, 182);
			this.grdItems.Mnemocode = null;
			this.grdItems.Name = "grdItems";
			this.grdItems.ObjectList = null;
			this.grdItems.SearchingEnabled = true;
			this.grdItems.Size = new Size(551, 265);
			this.grdItems.TabIndex = 50;
			this.grdItems.Load += new EventHandler(this.grdItems_Load);
			// 
			// gpbRecipient
			// 
			this.gpbRecipient.Controls.Add(this.txtRecipient);
			this.gpbRecipient.Controls.Add(this.btnSelectRecipient);
			this.gpbRecipient.Location = new Point(5, 31);
			this.gpbRecipient.Name = "gpbRecipient";
			this.gpbRecipient.Size = new Size(317, 49);
			this.gpbRecipient.TabIndex = 49;
			this.gpbRecipient.TabStop = false;
			this.gpbRecipient.Text = "Получатель";
			// 
			// txtRecipient
			// 
			this.txtRecipient.Location = new Point(7, 19);
			this.txtRecipient.Name = "txtRecipient";
			this.txtRecipient.ReadOnly = true;
			this.txtRecipient.Size = new Size(272, 20);
			this.txtRecipient.TabIndex = 4;
			this.txtRecipient.TabStop = false;
			// 
			// btnSelectRecipient
			// 
			this.btnSelectRecipient.Location = new Point(285, 19);
			this.btnSelectRecipient.Name = "btnSelectRecipient";
			this.btnSelectRecipient.Size = new Size(25, 20);
			this.btnSelectRecipient.TabIndex = 3;
			this.btnSelectRecipient.Text = "...";
			this.btnSelectRecipient.UseVisualStyleBackColor = true;
			// 
			// gpbPaymenter
			// 
			this.gpbPaymenter.Controls.Add(this.txtBase);
			this.gpbPaymenter.Controls.Add(this.cmbPaymentType);
			this.gpbPaymenter.Controls.Add(this.btnSelectPayer);
			this.gpbPaymenter.Controls.Add(this.txtPayer);
			this.gpbPaymenter.Controls.Add(this.label3);
			this.gpbPaymenter.Controls.Add(this.label2);
			this.gpbPaymenter.Location = new Point(5, 86);
			this.gpbPaymenter.Name = "gpbPaymenter";
			this.gpbPaymenter.Size = new Size(342, 90);
			this.gpbPaymenter.TabIndex = 48;
			this.gpbPaymenter.TabStop = false;
			this.gpbPaymenter.Text = "Фирма плательщик";
			// 
			// txtBase
			// 
			this.txtBase.Location = new Point(112, 59);
			this.txtBase.Name = "txtBase";
			this.txtBase.Size = new Size(224, 20);
			this.txtBase.TabIndex = 45;
			// 
			// cmbPaymentType
			// 
			this.cmbPaymentType.FormattingEnabled = true;
			this.cmbPaymentType.Location = new Point(6, 59);
			this.cmbPaymentType.Name = "cmbPaymentType";
			this.cmbPaymentType.Size = new Size(100, 21);
			this.cmbPaymentType.TabIndex = 3;
			// 
			// btnSelectPayer
			// 
			this.btnSelectPayer.Location = new Point(311, 20);
			this.btnSelectPayer.Name = "btnSelectPayer";
			this.btnSelectPayer.Size = new Size(25, 20);
			this.btnSelectPayer.TabIndex = 2;
			this.btnSelectPayer.Text = "...";
			this.btnSelectPayer.UseVisualStyleBackColor = true;
			// 
			// txtPayer
			// 
			this.txtPayer.Location = new Point(7, 20);
			this.txtPayer.Name = "txtPayer";
			this.txtPayer.ReadOnly = true;
			this.txtPayer.Size = new Size(303, 20);
			this.txtPayer.TabIndex = 2;
			this.txtPayer.TabStop = false;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new Point(110, 43);
			this.label3.Name = "label3";
			this.label3.Size = new Size(66, 13);
			this.label3.TabIndex = 44;
			this.label3.Text = "Основание:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(6, 43);
			this.label2.Name = "label2";
			this.label2.Size = new Size(47, 13);
			this.label2.TabIndex = 44;
			this.label2.Text = "Оплата:";
			// 
			// lblSumm
			// 
			this.lblSumm.AutoSize = true;
			this.lblSumm.Location = new Point(353, 106);
			this.lblSumm.Name = "lblSumm";
			this.lblSumm.Size = new Size(90, 13);
			this.lblSumm.TabIndex = 47;
			this.lblSumm.Text = "Сумма платежа:";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new Point(370, 133);
			this.label7.Name = "label7";
			this.label7.Size = new Size(73, 13);
			this.label7.TabIndex = 45;
			this.label7.Text = "Ставка НДС:";
			// 
			// btnSelectTaxType
			// 
			this.btnSelectTaxType.Location = new Point(527, 130);
			this.btnSelectTaxType.Name = "btnSelectTaxType";
			this.btnSelectTaxType.Size = new Size(25, 20);
			this.btnSelectTaxType.TabIndex = 42;
			this.btnSelectTaxType.Text = "...";
			this.btnSelectTaxType.UseVisualStyleBackColor = true;
			// 
			// numSum
			// 
			this.numSum.DecimalPlaces = 2;
			this.numSum.Location = new Point(449, 104);
			this.numSum.Maximum = new decimal(new int[] { -1530494977, 232830, 0, 0 });
			this.numSum.Name = "numSum";
			this.numSum.Size = new Size(103, 20);
			this.numSum.TabIndex = 41;
			this.numSum.TextAlign = HorizontalAlignment.Right;
			// 
			// txtTaxValue
			// 
			this.txtTaxValue.Location = new Point(449, 156);
			this.txtTaxValue.Name = "txtTaxValue";
			this.txtTaxValue.ReadOnly = true;
			this.txtTaxValue.Size = new Size(103, 20);
			this.txtTaxValue.TabIndex = 46;
			this.txtTaxValue.TabStop = false;
			this.txtTaxValue.Text = "0,00";
			this.txtTaxValue.TextAlign = HorizontalAlignment.Right;
			// 
			// txtTaxType
			// 
			this.txtTaxType.Location = new Point(449, 130);
			this.txtTaxType.Name = "txtTaxType";
			this.txtTaxType.ReadOnly = true;
			this.txtTaxType.Size = new Size(78, 20);
			this.txtTaxType.TabIndex = 43;
			this.txtTaxType.TabStop = false;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new Point(372, 159);
			this.label6.Name = "label6";
			this.label6.Size = new Size(71, 13);
			this.label6.TabIndex = 44;
			this.label6.Text = "Сумма НДС:";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(232, 7);
			this.label1.Name = "label1";
			this.label1.Size = new Size(18, 13);
			this.label1.TabIndex = 40;
			this.label1.Text = "от";
			// 
			// dtpAccountrDate
			// 
			this.dtpAccountrDate.Location = new Point(256, 5);
			this.dtpAccountrDate.Name = "dtpAccountrDate";
			this.dtpAccountrDate.Size = new Size(127, 20);
			this.dtpAccountrDate.TabIndex = 38;
			// 
			// numAccountrNumber
			// 
			this.numAccountrNumber.Location = new Point(149, 5);
			this.numAccountrNumber.Maximum = new decimal(new int[] { -1530494977, 232830, 0, 0 });
			this.numAccountrNumber.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numAccountrNumber.Name = "numAccountrNumber";
			this.numAccountrNumber.Size = new Size(80, 20);
			this.numAccountrNumber.TabIndex = 37;
			this.numAccountrNumber.TextAlign = HorizontalAlignment.Right;
			this.numAccountrNumber.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// lblPaymentOrder
			// 
			this.lblPaymentOrder.AutoSize = true;
			this.lblPaymentOrder.Location = new Point(3, 7);
			this.lblPaymentOrder.Name = "lblPaymentOrder";
			this.lblPaymentOrder.Size = new Size(142, 13);
			this.lblPaymentOrder.TabIndex = 39;
			this.lblPaymentOrder.Text = "Счет на резерв товаров №";
			// 
			// tabPage2
			// 
			this.tabPage2.Location = new Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new Padding(3);
			this.tabPage2.Size = new Size(563, 453);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Комментарий";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.Location = new Point(490, 493);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 16;
			this.btnCancel.Text = "Отмена";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnSave
			// 
			this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnSave.Location = new Point(328, 493);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new Size(75, 23);
			this.btnSave.TabIndex = 14;
			this.btnSave.Text = "Сохранить";
			this.btnSave.UseVisualStyleBackColor = true;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOk.Location = new Point(409, 493);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(75, 23);
			this.btnOk.TabIndex = 15;
			this.btnOk.Text = "ОК";
			this.btnOk.UseVisualStyleBackColor = true;
			// 
			// FrmAccount
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(577, 528);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.tabControl1);
			this.Name = "FrmAccount";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Счет на резерв товаров";
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.gpbRecipient.ResumeLayout(false);
			this.gpbRecipient.PerformLayout();
			this.gpbPaymenter.ResumeLayout(false);
			this.gpbPaymenter.PerformLayout();
			((ISupportInitialize)(this.numSum)).EndInit();
			((ISupportInitialize)(this.numAccountrNumber)).EndInit();
			((ISupportInitialize)(this.bsItems)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
