using System;
using System.Linq;
using System.Windows.Forms;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client
{
	/// <summary>
	/// Сверка итогов накладной с бумажным документом: пользователь вводит сумму с НДС и сумму НДС
	/// документа поставщика. ОК закрывает форму, только если обе отличаются от сумм строк накладной
	/// не больше допустимого расхождения.
	/// </summary>
	public class FormCheckTotalSum : Form
	{
		private readonly NumericUpDown neDocSum;
		private readonly NumericUpDown neDocVat;
		private INVOICE _invoice;
		private decimal _maxDiff;

		public FormCheckTotalSum()
		{
			Text = "Сверка итогов документа";
			Width = 360;
			Height = 160;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;

			var table = new TableLayoutPanel();
			table.Dock = DockStyle.Fill;
			table.ColumnCount = 2;
			neDocSum = NewAmount();
			neDocVat = NewAmount();
			table.Controls.Add(NewLabel("Сумма документа с НДС"), 0, 0);
			table.Controls.Add(neDocSum, 1, 0);
			table.Controls.Add(NewLabel("в т.ч. НДС"), 0, 1);
			table.Controls.Add(neDocVat, 1, 1);

			var buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.Height = 34;
			var bCancel = new Button();
			bCancel.Text = "Отмена";
			bCancel.DialogResult = DialogResult.Cancel;
			var bOk = new Button();
			bOk.Text = "ОК";
			bOk.Click += bOk_Click;
			buttons.Controls.Add(bCancel);
			buttons.Controls.Add(bOk);
			AcceptButton = bOk;
			CancelButton = bCancel;

			Controls.Add(table);
			Controls.Add(buttons);
		}

		/// <summary>
		/// Сумма документа с НДС, введённая пользователем.
		/// </summary>
		public decimal DocSum
		{
			get { return neDocSum.Value; }
		}

		/// <summary>
		/// Сумма НДС документа, введённая пользователем.
		/// </summary>
		public decimal DocVat
		{
			get { return neDocVat.Value; }
		}

		public DialogResult ShowDialog(INVOICE invoice, decimal maxDiff)
		{
			_invoice = invoice;
			_maxDiff = maxDiff;
			return ShowDialog();
		}

		private void bOk_Click(object sender, EventArgs e)
		{
			decimal sum = _invoice.Items.Sum(i => i.SUPPLIER_SUM_VAT);
			decimal vat = _invoice.Items.Sum(i => i.SUPPLIER_VAT_SUM);
			if (Math.Abs(DocSum - sum) > _maxDiff || Math.Abs(DocVat - vat) > _maxDiff)
			{
				MessageBox.Show(this,
					string.Format("Итоги документа не совпадают с накладной.\r\nНакладная: сумма с НДС {0:N2}, НДС {1:N2}.\r\nДопустимое расхождение: {2:N2}.", sum, vat, _maxDiff),
					Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			DialogResult = DialogResult.OK;
		}

		private static Label NewLabel(string text)
		{
			var label = new Label();
			label.Text = text;
			label.AutoSize = true;
			label.Anchor = AnchorStyles.Left;
			return label;
		}

		private static NumericUpDown NewAmount()
		{
			var amount = new NumericUpDown();
			amount.DecimalPlaces = 2;
			amount.Maximum = 999999999999m;
			amount.Width = 140;
			return amount;
		}
	}
}
