/*
 * Holds the single goods-list option, under the same XmlProperty key the contract filter uses.
 */
namespace ralraRex.Contracts.Client.GosContract.Client
{
    using ralraRex.MetaData.Server;

    public class GosContractGoodsFilter
    {
        [XmlProperty("SHOW_COLUMNS_OF_INDICATORS")]
        public bool ShowColumnsOfIndicators { get; set; }
    }
}
