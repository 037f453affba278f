/*
 * Fakes IGridController with a RealProxy that answers by member name, then drives
 * MoveGoodsController through the fake. The test checks that Current maps the selected row's
 * columns into a goods object. HasNext and HasPrev must follow the grid's last and first flags,
 * and once the grid reports itself disposed, Current gives null and HasPrev false.
 */
using System;
using System.Data;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using ralraRex.GoodsMovement;
using ralraRex.MetaData.Core;
using Xunit;

namespace ralraRex.PartsF.Tests
{
	public class GoodsMovementTests
	{
		// A goods grid standing on its selected row; disposed answers IsNullOrPluginFormDisposed.
		private class Grid : RealProxy
		{
			private readonly DataRow row;
			private readonly bool last;
			public bool Disposed;

			public Grid(DataRow row, bool last) : base(typeof(IGridController)) { this.row = row; this.last = last; }

			/// <summary>
			/// Each interface call arrives here as a message and is answered by its member name.
			/// Property getters arrive with the get_ prefix. Any other member returns null, and no
			/// out arguments are given.
			/// </summary>
			public override IMessage Invoke(IMessage msg)
			{
				var call = (IMethodCallMessage)msg;
				object result = null;
				// Disposed is read on every call, so flipping it after construction changes later
				// answers.
				if (call.MethodName == "IsNullOrPluginFormDisposed") result = Disposed;
				else if (call.MethodName == "SelectedRow") result = row;
				else if (call.MethodName == "get_IsLastItem") result = last;
				else if (call.MethodName == "get_IsFirstItem") result = false;
				return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
			}
		}

		[Fact]
		public void CurrentTakesTheSelectedGoodsAndStopsOnADisposedGrid()
		{
			var table = new DataTable();
			table.Columns.Add("ID_GOODS", typeof(long));
			table.Columns.Add("GOODS", typeof(string));
			table.Columns.Add("PRODUCER", typeof(string));
			table.Columns.Add("ID_LOT_GLOBAL", typeof(Guid));
			table.Columns.Add("LOT_NAME", typeof(string));
			var lot = Guid.NewGuid();
			var row = table.Rows.Add(42L, "Аспирин", "Байер", lot, "Партия 1");
			// last is true, so HasNext must be false. IsFirstItem always answers false, so HasPrev
			// is true.
			var grid = new Grid(row, true);
			var controller = new MoveGoodsController((IGridController)grid.GetTransparentProxy());

			var goods = controller.Current();
			Assert.Equal(42L, goods.IdGoods);
			Assert.Equal("Аспирин", goods.Name);
			Assert.Equal("Байер", goods.Producer);
			Assert.Equal(lot, goods.IdLotGlobal);
			Assert.Equal("Партия 1", goods.LotName);
			Assert.False(controller.HasNext());
			Assert.True(controller.HasPrev());

			// Once the grid reports itself disposed, the controller must return null and refuse to
			// go back, even though the row is still there.
			grid.Disposed = true;
			Assert.Null(controller.Current());
			Assert.False(controller.HasPrev());
		}
	}
}
