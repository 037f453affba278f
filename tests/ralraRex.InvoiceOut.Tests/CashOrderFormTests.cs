using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ralraRex.Accounting.BusinessObjects;
using ralraRex.Accounting.Client;
using Xunit;

namespace ralraRex.InvoiceOut.Tests
{
	/// <summary>
	/// Part 002: the expense cash order form (FrmExpenseCaseOrder over FrmInvoiceCashOrder) that the
	/// cash order actions open.
	/// </summary>
	public class CashOrderFormTests
	{
		private static IEnumerable<Control> All(Control parent)
		{
			return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
		}

		// A saved order shows its sum, VAT and payee's "по" and can be edited; a posted one is read-only.
		[Fact]
		public void ExpenseOrderShowsTheOrderAndOnlyASavedOneIsEditable()
		{
			var order = new CASH_ORDER { NUMBER = 7, MNEMOCODE = "7", DOC_TYPE = "EXPENSE_CASH_ORDER", DOCUMENT_STATE = "SAVE", SUM = 118, VAT_SUM = 18, PO = "аванс" };
			using (var form = new FrmExpenseCaseOrder())
			{
				form.InitForm(order);
				var numbers = All(form).OfType<NumericUpDown>().Select(n => n.Value).ToList();
				Assert.Contains(118m, numbers);
				Assert.Contains(18m, numbers);
				Assert.True(All(form).OfType<NumericUpDown>().All(n => n.Enabled));
				Assert.Contains(All(form).OfType<TextBox>(), t => t.Text == "аванс");

				order.DOCUMENT_STATE = "PROC";
				form.InitForm(order);
				Assert.True(All(form).OfType<NumericUpDown>().All(n => !n.Enabled));
			}
		}
	}
}
