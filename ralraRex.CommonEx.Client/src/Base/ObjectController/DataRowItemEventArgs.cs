using System;
using ralraRex.MetaData.Client;

namespace ralraRex.CommonEx.Base.ObjectController
{
	/// <summary>
	/// A row a controller changed, for those who show the list.
	/// </summary>
	public class DataRowItemEventArgs : EventArgs
	{
		private readonly DataRowItem _item;

		public DataRowItemEventArgs(DataRowItem item)
		{
			_item = item;
		}

		public DataRowItem Item
		{
			get { return _item; }
		}
	}
}
