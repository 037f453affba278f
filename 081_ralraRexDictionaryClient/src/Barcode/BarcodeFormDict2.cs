/*
 * Dialog for adding or changing one barcode of a goods item. The caller sets IdGoods, GoodsName,
 * IdBarCode (0 for a new barcode) and optionally BarCodeValue before showing it. OK trims the code
 * and rejects an empty value. It then validates the code as EAN-13 with EANBarcodeCRCChecker and
 * saves a BAR_CODE through BAR_CODE2_BL. The dialog closes with OK only if both steps succeed;
 * otherwise the error is shown and focus returns to the barcode box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;

namespace ralraRex.Dictionary.Client.Barcode
{
	/// <summary>
	/// Штрихкод товара: добавление (IdBarCode = 0) или изменение штрихкода товара IdGoods.
	/// OK проверяет код как EAN-13 и сохраняет его через BAR_CODE2_BL.
	/// </summary>
	public class BarcodeFormDict2 : Form
	{
		private readonly TextBox tbGoods = new TextBox();
		private readonly TextBox tbBarcode = new TextBox();

		public BarcodeFormDict2()
		{
			Text = "Штрихкод товара";
			ClientSize = new Size(440, 100);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = false;

			// The goods name is shown only; TabStop false makes Tab skip it.
			tbGoods.ReadOnly = true;
			tbGoods.TabStop = false;
			tbGoods.Location = new Point(90, 12);
			tbGoods.Size = new Size(338, 20);
			tbBarcode.Location = new Point(90, 39);
			tbBarcode.Size = new Size(338, 20);
			// OK has no DialogResult of its own, so the form closes only when bOk_Click sets one
			// after a successful save.
			var bOk = new Button { Text = "OK", Location = new Point(272, 68) };
			var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(353, 68) };
			bOk.Click += bOk_Click;
			Controls.Add(new Label { Text = "Товар:", AutoSize = true, Location = new Point(12, 15) });
			Controls.Add(new Label { Text = "Штрихкод:", AutoSize = true, Location = new Point(12, 42) });
			Controls.Add(tbGoods);
			Controls.Add(tbBarcode);
			Controls.Add(bOk);
			Controls.Add(bCancel);
			AcceptButton = bOk;
			CancelButton = bCancel;
			// Focus starts in the barcode box, ready for typing or a scanner.
			ActiveControl = tbBarcode;
		}

		/// <summary>Наименование товара (только показ)</summary>
		public string GoodsName
		{
			get { return tbGoods.Text; }
			set { tbGoods.Text = value; }
		}

		/// <summary>Код товара, к которому относится штрихкод</summary>
		public long IdGoods { get; set; }

		/// <summary>Код изменяемого штрихкода; 0 - новый штрихкод</summary>
		public long IdBarCode { get; set; }

		/// <summary>Значение штрихкода</summary>
		public string BarCodeValue
		{
			get { return tbBarcode.Text; }
			// Returns the raw box text. The saved CODE is the trimmed form of it.
			set { tbBarcode.Text = value; }
		}

		private void bOk_Click(object sender, EventArgs e)
		{
			// An input of "  " trims to empty and is refused before any validation or save.
			string code = (tbBarcode.Text ?? string.Empty).Trim();
			if (code.Length == 0)
			{
				MessageBox.Show(this, "Не заполнен штрих-код.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				tbBarcode.Focus();
				return;
			}
			try
			{
				BarcodeBelongType barcodeBelongType;
				// Any exception thrown by the check stops the save and lands in the catch below.
				new EANBarcodeCRCChecker(BarcodeType.EAN13).ValidateBarcode(code, out barcodeBelongType);
				// A new BAR_CODE2_BL is made on each click. The saved object carries IdBarCode, so
				// 0 goes to Save as the new-barcode case.
				new BAR_CODE2_BL().Save(new BAR_CODE { ID_BAR_CODE = IdBarCode, ID_GOODS = IdGoods, CODE = code, GOODS_NAME = GoodsName });
			}
			catch (Exception exc)
			{
				MessageBox.Show(this, exc.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				tbBarcode.Focus();
				return;
			}
			// Reached only when validation and Save both completed, which closes the modal dialog
			// with OK.
			DialogResult = DialogResult.OK;
		}
	}
}
