using System;
using System.Collections.Generic;
using ralraRex.MetaData.Server;

namespace ralraRex.Hosts
{
	/// <summary>
	/// The price list that the pharmacy uploads to the online store: its date, the change stamp
	/// it was taken at (Ts) and its items.
	/// </summary>
	[Serializable]
	public class TaltaliaStorePriceList
	{
		private readonly List<TaltaliaStorePriceListItem> _items = new List<TaltaliaStorePriceListItem>();

		[DataProperty]
		public DateTime Date { get; set; }

		[DataProperty]
		public long Ts { get; set; }

		public List<TaltaliaStorePriceListItem> Items
		{
			get { return _items; }
		}
	}
}
