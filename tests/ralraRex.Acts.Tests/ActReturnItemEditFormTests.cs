using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.ActReturn.Client;
using ralraRex.MetaData.Core;
using Xunit;

namespace ralraRex.Acts.Tests
{
	/// <summary>
	/// Part 009: the line dialog of the act of return to supplier (ActReturnEdit.EditSomeItem).
	/// </summary>
	public class ActReturnItemEditFormTests
	{
		// A lot already in the act (3 picked) takes the entered 2 on top; the price with VAT follows
		// the supplier's rate, and the act's line is left untouched until the form copies back.
		[Fact]
		public void AddedQuantityGoesOnTopAndPriceWithVatFollowsTheRate()
		{
			var line = new ActReturnToContractorItem { GOODS_NAME = "Анальгин", QUANTITY = 3, PRICE = 100, VAT_SUP = 10, QUANTITY_REM = 10 };
			using (var form = new ActRetrunToContractorItemEditForm())
			{
				form.InitForm(line, new ActReturnToContractorItem { QUANTITY = 2 }, EEditMode.Edit, true, null);
				form.Show();
				form.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();

				Assert.Equal(DialogResult.OK, form.DialogResult);
				Assert.Equal(5, form.Item.QUANTITY);
				Assert.Equal(110, form.Item.PRICE_VAT);
				Assert.Equal(500, form.Item.SUMMA);
				Assert.Equal(3, line.QUANTITY);
			}
		}
	}
}
