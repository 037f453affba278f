using System.Collections.Generic;
using ralraRex.MetaData.Server;

namespace ralraRex.CommonEx.Core
{
	/// <summary>
	/// A revaluation made automatically for an incoming invoice: the store and pricing model it is
	/// for and the priced rows (written out by ObjectXmlSerializer for the procedure that creates
	/// the revaluation document).
	/// </summary>
	public class InvoiceAutoRevaluation
	{
		private readonly List<object> _items = new List<object>();

		[XmlProperty("ID_STORE")]
		public long IdStore { get; set; }

		[XmlProperty("ID_PRICING_MODEL")]
		public long IdPricingModel { get; set; }

		[XmlProperty("ITEM")]
		public List<object> Items
		{
			get { return _items; }
		}
	}
}
