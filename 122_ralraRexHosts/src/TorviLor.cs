using System;
using System.Collections.Generic;
using ralraRex.MetaData.Server;

namespace ralraRex.Hosts
{
	/// <summary>
	/// An order of the online store (TorviLor) as the store service exchanges it: the customer,
	/// the lines, the state the store reports (incoming) and the state the pharmacy answers with
	/// (outgoing).
	/// </summary>
	[Serializable]
	public class TorviLor
	{
		private readonly List<TorviLorItem> _items = new List<TorviLorItem>();

		[DataProperty]
		public long Id { get; set; }

		[DataProperty]
		public DateTime Date { get; set; }

		[DataProperty]
		public string Comment { get; set; }

		[DataProperty]
		public string UserName { get; set; }

		[DataProperty]
		public string Phone { get; set; }

		[DataProperty]
		public string Email { get; set; }

		[DataProperty]
		public string Address { get; set; }

		[DataProperty]
		public TorviLorIncomingStatus IncomingStatus { get; set; }

		[DataProperty]
		public TorviLorOutgoingStatus OutgoingStatus { get; set; }

		[DataProperty]
		public DateTime Modified { get; set; }

		public List<TorviLorItem> Items
		{
			get { return _items; }
		}
	}
}
