using System;
using System.Windows.Forms;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.AcceptInvoice
{
	/// <summary>
	/// Претензия по строке приёмки: товар, количество поставщика, вид претензии и количество по
	/// претензии. В режиме просмотра (editable = false) поля только читаются.
	/// </summary>
	public class PretensionForm : Form
	{
		private readonly PRETENSION_INVOICE_ITEM _pretension;
		private readonly TextBox txtType;
		private readonly NumericUpDown neQty;

		public PretensionForm(PRETENSION_INVOICE_ITEM pretension, bool editable)
		{
			_pretension = pretension;
			Text = "Претензия";
			Width = 460;
			Height = 270;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;

			var table = new TableLayoutPanel();
			table.Dock = DockStyle.Fill;
			table.ColumnCount = 2;
			AddRow(table, "Короб", NewReadOnly(pretension.BOX));
			AddRow(table, "Товар", NewReadOnly(pretension.GOODS_NAME));
			AddRow(table, "Производитель", NewReadOnly(pretension.PRODUCER_NAME));
			AddRow(table, "Штрих-код", NewReadOnly(pretension.BAR_CODE));
			AddRow(table, "Кол-во поставщика", NewReadOnly(pretension.QTY_SUPPLIER.ToString("0.###")));

			txtType = new TextBox();
			txtType.Width = 260;
			txtType.Text = pretension.PRETENSION_NAME ?? pretension.PRETENSION_TYPE;
			txtType.ReadOnly = !editable;
			AddRow(table, "Вид претензии", txtType);

			neQty = new NumericUpDown();
			neQty.DecimalPlaces = 3;
			neQty.Maximum = 999999999m;
			neQty.Value = pretension.QTY_PRETENSION;
			neQty.Enabled = editable;
			AddRow(table, "Кол-во по претензии", neQty);

			var buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.Height = 34;
			var bCancel = new Button();
			bCancel.Text = editable ? "Отмена" : "Закрыть";
			bCancel.DialogResult = DialogResult.Cancel;
			buttons.Controls.Add(bCancel);
			CancelButton = bCancel;
			if (editable)
			{
				var bOk = new Button();
				bOk.Text = "ОК";
				bOk.Click += bOk_Click;
				buttons.Controls.Add(bOk);
				AcceptButton = bOk;
			}

			Controls.Add(table);
			Controls.Add(buttons);
		}

		/// <summary>
		/// Претензия с введёнными видом и количеством.
		/// </summary>
		public PRETENSION_INVOICE_ITEM Pretension
		{
			get { return _pretension; }
		}

		private void bOk_Click(object sender, EventArgs e)
		{
			var type = txtType.Text.Trim();
			if (type.Length == 0 || neQty.Value <= 0)
			{
				MessageBox.Show(this, "Укажите вид претензии и количество.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			_pretension.PRETENSION_TYPE = type;
			_pretension.PRETENSION_NAME = type;
			_pretension.QTY_PRETENSION = neQty.Value;
			DialogResult = DialogResult.OK;
		}

		private static void AddRow(TableLayoutPanel table, string caption, Control control)
		{
			var label = new Label();
			label.Text = caption;
			label.AutoSize = true;
			label.Anchor = AnchorStyles.Left;
			int row = table.RowCount++;
			table.Controls.Add(label, 0, row);
			table.Controls.Add(control, 1, row);
		}

		private static TextBox NewReadOnly(string text)
		{
			var box = new TextBox();
			box.ReadOnly = true;
			box.Width = 260;
			box.Text = text;
			return box;
		}
	}
}
