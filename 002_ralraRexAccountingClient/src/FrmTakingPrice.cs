/*
 * A small dialog in which the user picks, with two radio buttons, whether a buyer's return act is
 * summed at sale prices or at supplier prices. The caller passes the current choice, shows the
 * dialog and reads TakingPrice after OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Accounting.Client
{
	/// <summary>
	/// Выбор цен, по которым берётся сумма акта возврата от покупателя: продажи или поставщика.
	/// </summary>
	public class FrmTakingPrice : Form
	{
		private readonly RadioButton rbSale;
		private readonly RadioButton rbSupplier;

		public FrmTakingPrice(ETakingPrice takingPrice)
		{
			Text = "Сумма по ценам";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(260, 110);
			rbSale = new RadioButton { Text = "Цены продажи", Location = new Point(15, 12), AutoSize = true };
			rbSupplier = new RadioButton { Text = "Цены поставщика", Location = new Point(15, 38), AutoSize = true };
			Button bOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(90, 75), Size = new Size(75, 23) };
			Button bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(171, 75), Size = new Size(75, 23) };
			Controls.AddRange(new Control[] { rbSale, rbSupplier, bOk, bCancel });
			AcceptButton = bOk;
			CancelButton = bCancel;
			// Set after the buttons are added to the form, so that exactly one of them starts
			// checked.
			TakingPrice = takingPrice;
		}

		/// <summary>
		/// Выбранные цены.
		/// </summary>
		public ETakingPrice TakingPrice
		{
			// Any state other than the supplier button being checked reads as Sale.
			get { return rbSupplier.Checked ? ETakingPrice.Supplier : ETakingPrice.Sale; }
			set
			{
				// Both buttons are set explicitly, so exactly one is checked whatever the value.
				rbSupplier.Checked = value == ETakingPrice.Supplier;
				rbSale.Checked = !rbSupplier.Checked;
			}
		}
	}
}
