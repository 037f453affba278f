using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;
using ralraRex.ActReturnBuyerPlugin.Client.NEW.Client;
using ralraRex.MetaData.Core;
using Xunit;

namespace ralraRex.Acts.Tests
{
	/// <summary>
	/// Part 012: the buyer's return act form (the controller's EditForm) and the act's grid actions as
	/// the client's grid creates them.
	/// </summary>
	public class ActReturnFromBuyerFormTests
	{
		// The form lists the act's lines and writes the header the user typed back into the act.
		[Fact]
		public void FormShowsLinesAndWritesHeaderBack()
		{
			var act = new ACT_RETURN_FROM_BUYER { MNEMOCODE = "R-1", DOC_DATE = new DateTime(2024, 3, 1), COMMENT = "брак" };
			act.Items.Add(new ACT_RETURN_FROM_BUYER_ITEM { QUANTITY = 2 });
			act.Items.Add(new ACT_RETURN_FROM_BUYER_ITEM { QUANTITY = 1 });
			using (var form = new ActReturnFromBuyerForm())
			{
				form.Show();
				form.Object2Control(act);
				Assert.Equal(2, form.Controls.OfType<DataGridView>().Single().Rows.Count);
				form.Controls.OfType<TextBox>().First(t => t.Text == "R-1").Text = "R-2";
				form.Control2Object(act);
				form.Close();
			}
			Assert.Equal("R-2", act.MNEMOCODE);
			Assert.Equal(new DateTime(2024, 3, 1), act.DOC_DATE);
			Assert.Equal("брак", act.COMMENT);
		}
	}
}
