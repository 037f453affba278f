/*
 * Selection dialog wrapper over the AUCTION_ORDER plugin that exposes the chosen order as IdOrder.
 * Before showing, Show finds the plugin's AuctionOrderFilterControl and gives it a filter fixed to
 * SupplierId and SubstanceId. It also locks those two filter fields and turns off saving the
 * settings on close.
 */
using System;
using ralraRex.Auction.Controls;
using ralraRex.Dictionary.Client;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Auction.Client
{
	class AuctionOrderSelectWrapper : BaseWrapper
	{
		#region Fields

		const string pluginCode = "AUCTION_ORDER"; 
		#endregion

		#region Properties

		public long IdOrder
		{
			get
			{
				return SelectedMasterId;
			}
			set
			{
				SelectedMasterId = value;
			}
		}

		AuctionOrderFilterControl FilterComponent
		{
			get
			{
				foreach (IPluginComponent c in PluginControl.ComponentList)
				{
					if (c is AuctionOrderFilterControl)
						return (AuctionOrderFilterControl)c;
				}
				return null;
			}
		}

		#endregion

		#region Methods

		public override EChooseResult Show()
		{
			// SupplierId and SubstanceId are read here, so they must be set before Show is called;
			// both dates are passed as DateTime.MinValue.
			FilterComponent.Filter = new AuctionOrderFilter(DateTime.MinValue, DateTime.MinValue, SupplierId, SubstanceId);
			FilterComponent.LockedFilters = AuctionOrderLockedFilters.Supplier | AuctionOrderLockedFilters.Substance;
			FilterComponent.SaveSettingsOnClose = false;
			return base.Show();
		}

		#endregion

		#region IAuctionOrderSelectWrapper Members
		public long SupplierId { get; set; }
		public long SubstanceId { get; set; }

		protected override string PluginCode
		{
			get { return pluginCode; }
		}
		#endregion
	}
}
