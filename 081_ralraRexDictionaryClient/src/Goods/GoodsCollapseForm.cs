/*
 * Dialog that replaces one goods record with another. The user picks two goods and sees each one's
 * producer, VAT rate and three flags; OK hands both IDs to GOODS_BL2.CollapseGoods. Init, the swap
 * button and both selectors all refresh the form through InitGoodsControls, which reloads both
 * records. Event handlers are detached while controls are filled from data, so filling them does
 * not re-enter the handlers. The flag checkboxes are display-only, because their shared handler
 * reverts every change.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Goods
{
	public partial class GoodsCollapseForm : Form
	{
		GOODS_BL2 bl = new GOODS_BL2();

		public GoodsCollapseForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Needs at least two rows with an ID_GOODS column. Only the first two are used and any
		/// further rows are ignored.
		/// </summary>
		public void Init(List<System.Data.DataRow> goodsDataRows)
		{
			long goods1 = Utils.GetLong(goodsDataRows[0], "ID_GOODS");
			long goods2 = Utils.GetLong(goodsDataRows[1], "ID_GOODS");
			InitGoodsControls(goods1, goods2);
		}

		/// <summary>
		/// Reloads both records on every call, so swapping the arguments swaps the halves of the
		/// form. Detaching ValueChanged around SetId stops the selector handlers from calling back
		/// into this method.
		/// </summary>
		private void InitGoodsControls(long goods1, long goods2)
		{
			GOODS g1 = bl.Load(goods1);
			goodsSelect1.ValueChanged -= goodsSelect1_ValueChanged;
			goodsSelect1.SetId(goods1);
			goodsSelect1.ValueChanged += goodsSelect1_ValueChanged;
			teProducer1.Text = g1.PRODUCER_NAME;
			teVat1.Text = g1.TAX_TYPE_NAME;
			// The shared checkbox handler flips any change back, so it must be off while the flags
			// are set from data. Otherwise each assigned value would be immediately inverted.
			chkOA1.CheckedChanged -= chkOA1_CheckedChanged;
			chkZNVLS1.CheckedChanged -= chkOA1_CheckedChanged;
			chkPKKN1.CheckedChanged -= chkOA1_CheckedChanged;
			chkOA1.Checked = g1.REQUIRIED == 1;
			chkZNVLS1.Checked = g1.IMPORTANT == 1;
			chkPKKN1.Checked = g1.IN_DRUG == 1;
			chkOA1.CheckedChanged += chkOA1_CheckedChanged;
			chkZNVLS1.CheckedChanged += chkOA1_CheckedChanged;
			chkPKKN1.CheckedChanged += chkOA1_CheckedChanged;
			
			GOODS g2 = bl.Load(goods2);
			
			goodsSelect2.ValueChanged -= goodsSelect2_ValueChanged;
			goodsSelect2.SetId(goods2);
			goodsSelect2.ValueChanged += goodsSelect2_ValueChanged;
			teProducer2.Text = g2.PRODUCER_NAME;
			teVat2.Text = g2.TAX_TYPE_NAME;
			chkOA2.CheckedChanged -= chkOA1_CheckedChanged;
			chkZNVLS2.CheckedChanged -= chkOA1_CheckedChanged;
			chkPKKN2.CheckedChanged -= chkOA1_CheckedChanged;
			chkOA2.Checked = g2.REQUIRIED == 1;
			chkZNVLS2.Checked = g2.IMPORTANT == 1;
			chkPKKN2.Checked = g2.IN_DRUG == 1;
			chkOA2.CheckedChanged += chkOA1_CheckedChanged;
			chkZNVLS2.CheckedChanged += chkOA1_CheckedChanged;
			chkPKKN2.CheckedChanged += chkOA1_CheckedChanged;
		}

		private void bClose_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void GoodsCollapseForm_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Escape)
			{
				e.Handled = true;
				this.DialogResult = DialogResult.Cancel;
			}
		}

		private void bOK_Click(object sender, EventArgs e)
		{
			// Checks run in this order: database role, then two distinct non-zero selections, then
			// an ES link on the first goods, then confirmation. The confirmation defaults to No.
			if (!bl.IsMeCenter8HasEsLink())
			{
				MessageBox.Show("Выполнить свертку товаров можо только на бд ЦО", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			if (goodsSelect1.Id == 0 || goodsSelect2.Id == 0 || goodsSelect1.Id == goodsSelect2.Id)
			{
				MessageBox.Show("Необходимо выбрать два разных товара", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			if (bl.IsGoodsLinkedToEs(goodsSelect1.Id))
			{
				MessageBox.Show(string.Format(
					"Заменить товар\r\n[{0}]\r\nна товар\r\n[{1}]\r\n\r\nНЕЛЬЗЯ, Товар [{0}] связан с товаром ЕС",
						goodsSelect1.Text,
						goodsSelect2.Text), "Предпреждение", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			DialogResult dr = MessageBox.Show(string.Format(
				"Вы действительно хотите заменить товар\r\n[{0}]\r\nна товар\r\n[{1}]\r\nВНИМАНИЕ: Товар [{0}] будет полностью удален из системы\r\nВосстановить его будет НЕЛЬЗЯ!",
					goodsSelect1.Text,
					goodsSelect2.Text), "Предпреждение", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
			if (dr == DialogResult.Yes)
			{
				// The first selector's goods is the one replaced by the second. The dialog closes
				// only on this path.
				bl.CollapseGoods(goodsSelect1.Id, goodsSelect2.Id);				
				this.DialogResult = DialogResult.OK;
			}
		}

		private void bChange_Click(object sender, EventArgs e)
		{
			// Example: with goods 10 on top and 20 below, a click shows 20 on top and 10 below,
			// with both records reloaded.
			InitGoodsControls(goodsSelect2.Id, goodsSelect1.Id);
		}

		private void goodsSelect1_ValueChanged()
		{
			goodsSelect1.ValueChanged -= goodsSelect1_ValueChanged;
			// Clearing the selector (Id 0) skips the reload, so the producer, VAT and flag fields
			// keep showing the previous goods.
			if (goodsSelect1.Id != 0)
			{
				InitGoodsControls(goodsSelect1.Id, goodsSelect2.Id);				
			}
			goodsSelect1.ValueChanged += goodsSelect1_ValueChanged;
		}

		private void goodsSelect2_ValueChanged()
		{
			goodsSelect2.ValueChanged -= goodsSelect2_ValueChanged;
			if (goodsSelect2.Id != 0)
			{
				InitGoodsControls(goodsSelect1.Id, goodsSelect2.Id);				
			}
			goodsSelect2.ValueChanged += goodsSelect2_ValueChanged;
		}

		/// <summary>
		/// Restores the previous state with the handler detached, so the restore does not trigger
		/// another flip.
		/// </summary>
		private void chkOA1_CheckedChanged(object sender, EventArgs e)
		{
			(sender as CheckBox).CheckedChanged -= chkOA1_CheckedChanged;
			(sender as CheckBox).Checked = !(sender as CheckBox).Checked;
			(sender as CheckBox).CheckedChanged += chkOA1_CheckedChanged;
		}
	}
}
