using System.Data;
using System.Windows.Forms;
using ralraRex.Auction.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Auction.Client
{
	/// <summary>
	/// Содержит методы для работы с действиями с заказами на аукционы
	/// </summary>
	public class AuctionOrderActions
	{
		/// <summary>
		/// Задает статус для заказа
		/// </summary>
		internal class SetAuctionOrderStatus
		{
			#region Methods

			public static void Execute(long auctionOrderId, AUCTION_ORDER.OrderStatus status, string comment)
			{
				AuctionBl.Instance.SetAuctionOrderStatus(auctionOrderId, status, comment);
			}
			#endregion
		}

		/// <summary>
		/// Устанавливает статус для заказа, перешедшего в статус Cancelled
		/// </summary>
		internal class CancelAuctionOrderAction : SetAuctionOrderStatus, IPluginGridAction
		{
			#region IPluginGridAction Members

			public bool IsEnabled(IGridController gridController, DataRow row)
			{
				return gridController.SelectedRows().Count == 1;
			}

			public void Execute(IGridController gridController, DataRow row)
			{
				// The order id is read before the dialog opens; the status is changed only if the
				// user confirms with OK.
				var idOrder = row.Field<long>("ID_AUCTION_ORDER");
				using (var form = new AuctionOrderSetStatusForm())
				{
					if (form.ShowDialog() == DialogResult.OK)
					{
						// The cancel reason text is passed on as the status comment.
						Execute(idOrder, AUCTION_ORDER.OrderStatus.Cancelled, form.editCancelReason.Text);
						// The grid is reloaded so it shows the new status.
						gridController.RefreshData();
					}
				}
			}

			#endregion
		}
	}
}
