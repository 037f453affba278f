using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ralraRex.Bill;
using ralraRex.InvoiceOut.Bill.New.BusinessObject;
using ralraRex.InvoiceOut.Bill.New.Client;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using Xunit;

namespace ralraRex.InvoiceOut.Tests
{
	/// <summary>
	/// Part 139: unposting an invoice, the bill journal's actions, the bill form and the overdue bills
	/// window.
	/// </summary>
	public class BillAndUnprocTests
	{
		private static DataRow Row(string column, string state, string externalStore = null)
		{
			var table = new DataTable();
			table.Columns.Add(column, typeof(string));
			table.Columns.Add("EXTERNAL_STORE", typeof(string));
			return table.Rows.Add(state, externalStore);
		}

		// An invoice is posted from SAVE and unposted from PROC, either only when no external store
		// holds it, and edited when a row is selected; a bill is posted from SAVE, unposted from PROC,
		// deleted from SAVE and restored from DEL.
		[Fact]
		public void ActionsFollowTheDocumentState()
		{
			IPluginGridAction proc = new InvoiceOutProc();
			Assert.True(proc.IsEnabled(null, Row("STATE", "SAVE")));
			Assert.False(proc.IsEnabled(null, Row("STATE", "SAVE", "ROBOT")));
			Assert.False(new InvoiceOutEdit().IsEnabled(null, null));
			IPluginGridAction unproc = new InvoiceOutUnproc();
			Assert.True(unproc.IsEnabled(null, Row("STATE", "PROC")));
			Assert.False(unproc.IsEnabled(null, Row("STATE", "PROC", "ROBOT")));
			Assert.False(unproc.IsEnabled(null, Row("STATE", "SAVE")));

			Assert.True(new Proc().IsEnabled(null, Row("DOC_STATE", "SAVE")));
			Assert.False(new Proc().IsEnabled(null, Row("DOC_STATE", "PROC")));
			Assert.True(new UnProc().IsEnabled(null, Row("DOC_STATE", "PROC")));
			Assert.True(new Delete().IsEnabled(null, Row("DOC_STATE", "SAVE")));
			Assert.True(new Restore().IsEnabled(null, Row("DOC_STATE", "DEL")));
			Assert.False(new Restore().IsEnabled(null, Row("DOC_STATE", "SAVE")));
		}

		// The bill form lists the lines; a line taken from a lot keeps its price and its sum is the
		// quantity by the price with VAT.
		[Fact]
		public void BillFormShowsLinesAndSumsALotLine()
		{
			var bill = new BILL { DOC_NUM = "С-1", DOC_DATE = new DateTime(2024, 5, 2) };
			var line = new BILL_ITEM { ID_LOT_GLOBAL = Guid.NewGuid(), QUANTITY = 3, PRICE_SAL = 12.5m };
			bill.Items.Add(line);
			using (var form = new BillFormNew())
			{
				form.Show();
				form.Object2Control(bill);
				Assert.Equal(1, form.Controls.OfType<DataGridView>().Single().Rows.Count);
				form.CalculateItem(line, PriceSource.Lot, false, true);
				form.Close();
			}
			Assert.Equal(12.5m, line.PRICE_SAL);
			Assert.Equal(37.5m, line.RETAIL_SUM_VAT);
		}

		// The overdue bills window lists the bills handed in, all checked; unchecked ones keep
		// their reserve.
		[Fact]
		public void OverdueWindowOffersTheGivenBills()
		{
			var first = new DataRowItem(1, Guid.NewGuid(), "1", "Счёт 1");
			var second = new DataRowItem(2, Guid.NewGuid(), "2", "Счёт 2");
			using (var form = new out_date_form())
			{
				form.Init(new[] { first, second });
				Assert.Equal(new[] { first.Guid, second.Guid }, form.CheckedBills());
				form.Controls.OfType<CheckedListBox>().Single().SetItemChecked(0, false);
				Assert.Equal(new[] { second.Guid }, form.CheckedBills());
			}
		}

		// The line editor takes the quantity added to a lot already on the invoice (3 picked, 2 more
		// gives 5) and leaves the invoice's line alone until the form copies it back.
		[Fact]
		public void LineEditorAddsToWhatIsAlreadyPicked()
		{
			var line = new INVOICE_OUT_ITEM { GOODS_NAME = "Анальгин", QUANTITY = 3, PRICE_SAL = 10, LOT_PRICE = 10 };
			using (var form = new InvoiceOutItemFormNew())
			{
				form.InitForm(new INVOICE_OUT(new INVOICE_OUT_ITEM[0]), line, new INVOICE_OUT_ITEM { QUANTITY = 2 }, EEditMode.Edit, true, null, null, null);
				form.Show();
				form.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
				Assert.Equal(DialogResult.OK, form.DialogResult);
				Assert.Equal(5, form.Item.QUANTITY);
			}
			Assert.Equal(3, line.QUANTITY);
		}
	}
}
