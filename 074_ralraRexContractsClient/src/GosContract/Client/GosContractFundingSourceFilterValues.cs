/*
 * Holds the funding-source filter's name text and show-deleted flag, bound to the XML properties
 * NAME and SHOW_DELETED.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Contracts.Client.GosContract.Client
{
	public class GosContractFundingSourceFilterValues
	{
		[XmlProperty("NAME")]
		public string Name { get; set; }

		[XmlProperty("SHOW_DELETED")]
		public bool ShowDeleted { get; set; }
	}
}
