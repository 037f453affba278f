/*
 * Builds the bid journal's grid actions the way the client does, from an assembly name and a type
 * name through MetaNetType.CreateInstance, and checks when each action is enabled. It then drives
 * the bid edit form's Apply and the static CheckBid. Apply writes to the bid only when the input
 * is valid, returning the error text otherwise and null on success.
 */
using System;
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.WholesaleBid.Actions;
using ralraRex.WholesaleBid.Data.Models;
using Xunit;

namespace ralraRex.BidsBonuses.Tests
{
	/// <summary>
	/// Part 240: the bid journal's actions, created as the client's grid creates them (by assembly
	/// and type name), and the bid form.
	/// </summary>
	public class WholesaleBidActionsTests
	{
		private static IPluginGridAction Create(string className)
		{
			// The assembly and the namespace share one name, so only the class name varies.
			return (IPluginGridAction)MetaNetType.CreateInstance(new MetaNetType
			{
				AssemblyName = "ralraRex.WholesaleBid.Actions",
				TypeName = "ralraRex.WholesaleBid.Actions." + className
			});
		}

		[Fact]
		public void GridCreatesBidActionsByNameAndTheyFollowTheRowAndSelection()
		{
			// A one-column table whose single row stands for the selected bid.
			var table = new DataTable();
			table.Columns.Add("ID_WHOLESALE_BID", typeof(Guid));
			DataRow row = table.Rows.Add(Guid.NewGuid());

			// Adding needs neither a grid nor a row.
			Assert.True(Create("BidAddAction").IsEnabled(null, null));
			foreach (string name in new[] { "BidEditAction", "BidDelAction" })
			{
				// Editing and deleting need a current row. A fresh instance is made for each call,
				// so no state carries over between checks.
				Assert.False(Create(name).IsEnabled(null, null));
				Assert.True(Create(name).IsEnabled(null, row));
			}

			// Invoices are made from the grid's selection, never from an empty grid.
			IPluginGridAction createInvoices = Create("BidCreateInvoicesAction");
			var grid = new GridController();
			// A grid with no data source disables invoice creation. Once it is given the one-row
			// table, the action is enabled even with no current row.
			Assert.False(createInvoices.IsEnabled(grid, null));
			grid.DataSource = table;
			Assert.True(createInvoices.IsEnabled(grid, null));
		}

		[Fact]
		public void BidFormKeepsTheBidUntilItIsValidThenLinksItsLines()
		{
			// The bid has no recipient yet, so the first Apply has something to refuse.
			var bid = new WHOLESALE_BID { ID_WHOLESALE_BID = Guid.NewGuid(), BID_NUMBER = "", Status = BidStatus.Created };
			Guid goods = Guid.NewGuid();
			using (var form = new BidEditForm(bid))
			{
				form.AddGoods(goods, "Аспирин");
				// The same goods added twice merge into one line of quantity 2, as checked below.
				form.AddGoods(goods, "Аспирин");

				// Guid.Empty counts as no recipient. The failed Apply leaves Items and COMMENT
				// untouched, so nothing from the form reaches the bid on failure.
				Assert.Equal("Не указан получатель", form.Apply("7", DateTime.Today, Guid.Empty, null, "x"));
				Assert.Empty(bid.Items);
				Assert.Null(bid.COMMENT);

				Guid recipient = Guid.NewGuid();
				// With a recipient, the same call succeeds and copies the lines into the bid, each
				// pointing at the bid's id.
				Assert.Null(form.Apply("7", DateTime.Today, recipient, null, "x"));
				Assert.Equal(recipient, bid.ID_RECIPIENT);
				WHOLESALE_BID_ITEM item = Assert.Single(bid.Items);
				Assert.Equal(2, item.QUANTITY);
				Assert.Equal(bid.ID_WHOLESALE_BID, item.ID_WHOLESALE_BID);
			}

			// Outside the form, CheckBid rejects a line whose quantity is zero.
			bid.Items[0].QUANTITY = 0;
			Assert.NotNull(BidEditForm.CheckBid(bid));
		}
	}
}
