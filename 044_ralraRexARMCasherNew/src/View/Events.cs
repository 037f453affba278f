/*
 * Event argument types for the view. Each wraps the cheque item, stock detail or promotion item an
 * event concerns, plus the flags or values a handler needs.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMBusinessLogic;
using static ralraRex.ARMBusinessLogic.Promotion;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.ARMCasherNew.View
{
	/// <summary>
	/// The item, search text and both flags are fixed at construction and cannot be changed by
	/// handlers.
	/// </summary>
	public class AddChequeItemEventArgs : EventArgs
	{
		public CHEQUE_ITEM ChequeItem { get; private set; }
		public bool AskQuantity { get; private set; }
		public bool AssociatedGoods { get; private set; }
		public string SearchText { get; private set; }

		public AddChequeItemEventArgs(CHEQUE_ITEM chequeItem, string searchText, bool askQuantity, bool associatedGoods)
		{
			ChequeItem = chequeItem;
			AskQuantity = askQuantity;
			AssociatedGoods = associatedGoods;
			SearchText = searchText;
		}

	}

	public class BannerClickedEventArgs : EventArgs
	{
		public STOCK_DETAIL StockDetail { get; set; }

		public BannerClickedEventArgs(STOCK_DETAIL stockDetail)
		{
			 StockDetail = stockDetail;
		}
	}

	public class BannerPromotionClickedEventArgs : EventArgs
	{
		/// <summary>
		/// EType comes from the statically imported Promotion type and is passed alongside the
		/// clicked promotion item.
		/// </summary>
		public EType Type { get; set; }
		public PROMOTION_ITEM PromotionItem { get; set; }
		public BannerPromotionClickedEventArgs(PROMOTION_ITEM promotionItem, EType type)
		{
			Type = type;
			PromotionItem = promotionItem;
		}
	}

	/// <summary>
	/// Only ChequeItem is fixed at construction. Quantity stays null unless set, so a handler can
	/// tell "no quantity given" from zero, and Kiz is likewise optional.
	/// </summary>
	public class ChequeItemEventArgs : EventArgs
	{
		public CHEQUE_ITEM ChequeItem { get; private set; }
		public decimal? Quantity { get; set; }
		
		public KizItem Kiz { get; set; }

		public ChequeItemEventArgs(CHEQUE_ITEM chequeItem)
		{
			ChequeItem = chequeItem;
		}
	}
}
