using System;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Core;

namespace ralraRex.Auction.Controls
{
	/// <summary>
	/// Поле выбора заказа аукциона (плагин AUCTION_ORDER): форма выбора открывается с отбором по
	/// поставщику и действующему веществу, которые пользователь не может сменить.
	/// </summary>
	public class UCAuctionOrderSelect : MetaPluginDictionarySelectControl
	{
		public long SupplierId { get; set; }

		public long SubstanceId { get; set; }

		public override string PluginMnemocode
		{
			get { return "AUCTION_ORDER"; }
		}

		protected override bool OnBeforePluginShow()
		{
			if (!base.OnBeforePluginShow())
				return false;
			foreach (IPluginComponent c in PluginForm.ComponentList)
			{
				AuctionOrderFilterControl filter = c as AuctionOrderFilterControl;
				if (filter == null)
					continue;
				// Как в AuctionOrderSelectWrapper: даты не заданы, поставщик и вещество - от вызывающего.
				filter.Filter = new AuctionOrderFilter(DateTime.MinValue, DateTime.MinValue, SupplierId, SubstanceId);
				filter.LockedFilters = AuctionOrderLockedFilters.Supplier | AuctionOrderLockedFilters.Substance;
				filter.SaveSettingsOnClose = false;
			}
			return true;
		}
	}
}
