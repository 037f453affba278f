using System;

namespace ralraRex.Invoice.Client.Controls
{
	/// <summary>
	/// Назначение цены продажи из последней поставки
	/// </summary>
	public class AssignLastPriceEventArgs : EventArgs
	{
		public AssignLastPriceEventArgs(decimal lastPrice)
		{
			LastPrice = lastPrice;
		}

		/// <summary>
		/// Цена продажи последней поставки
		/// </summary>
		public decimal LastPrice { get; private set; }
	}
}
