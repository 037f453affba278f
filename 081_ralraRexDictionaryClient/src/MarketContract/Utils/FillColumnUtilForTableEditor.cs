/*
 * Adds a fill item to a grid's context menu when the menu opens over one of eight numeric goods
 * columns. Clicking the item passes that column's data property name and the grid to the
 * FillColumn delegate. The item is kept in _fillCol and removed before each opening, so the menu
 * shows at most one.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ralraRex.Dictionary.Client.MarketContract.Utils
{
	class FillColumnUtilForTableEditor
	{
		private readonly DataGridView _grid;
		private readonly bool _canModify;
		public Action<string, DataGridView> FillColumn;

		public FillColumnUtilForTableEditor(DataGridView grid, ContextMenuStrip ctx, bool canModify)
		{
			_grid = grid;
			_canModify = canModify;

			ctx.Opening += new CancelEventHandler(Opening);
			ctx.Closed += new ToolStripDropDownClosedEventHandler(Closed);
		}

		private void Closed(object sender, EventArgs e)
		{
			var ctx = (ContextMenuStrip)sender;
			ctx.Closed += (x, y) =>
			{
				if (_fillCol != null)
				{
					ctx.Items.Remove(_fillCol);
					_fillCol = null;
				}
			};
		}

		void Opening(object sender, CancelEventArgs e)
		{
			// Read-only editors never get the fill item.
			if (!_canModify) return;

			var ctx = (ContextMenuStrip)sender;
			if (_fillCol != null)
			{
				ctx.Items.Remove(_fillCol);
				_fillCol = null;
			}

			// The menu's top-left screen point, mapped into grid coordinates, picks the column
			// under it; a ColumnIndex of -1 means no column is there.
			var pos = _grid.PointToClient(new System.Drawing.Point(ctx.Left, ctx.Top));
			var hit = _grid.HitTest(pos.X, pos.Y);
			if(hit.ColumnIndex != -1)
			{
				var col = _grid.Columns[hit.ColumnIndex];
				var prop = col.DataPropertyName;
				if (prop == "SipPrice" || prop == "SaleQty" || prop == "SaleBonus" 
                            || prop == "PurchaseQty" || prop == "PurchaseBonus" || prop == "BackMargin"
                            || prop == "SaleBonusByContractor" || prop == "PurchaseBonusByContractor")
				{
					_fillCol = new ToolStripMenuItem("Заполнить...", null, (x, y) =>
					{
						// FillColumn must be assigned before a click, or invoking it throws
						// NullReferenceException.
						FillColumn(prop, _grid);
					});

					ctx.Items.Add(_fillCol);
				}
			}
		}

		private ToolStripMenuItem _fillCol;
	}
}
