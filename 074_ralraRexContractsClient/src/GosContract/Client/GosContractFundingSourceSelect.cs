/*
 * Dictionary selection control whose plugin mnemocode, GOS_CONTRACT_FUNDING_SOURCE, is the same
 * string the controller uses as its lock resource code.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Contracts.Client.GosContract.Client;

namespace ralraRex.Contracts.Client.GosContract.Client
{
	public class GosContractFundingSourceSelect : MetaPluginDictionarySelectControl
	{
		public override string PluginMnemocode
		{
			get { return "GOS_CONTRACT_FUNDING_SOURCE"; }
		}
	}
}
