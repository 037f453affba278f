/*
 * Holds two row shapes that XmlProperty and DataProperty attributes map to named columns: one
 * pairs a goods id with a quantity, the other carries a single sum.
 */
namespace ralraRex.Production.BusinessObjects
{
    using ralraRex.MetaData.Server;

    public class ProductionItemProcQuantityOfGosContract{
        [XmlProperty("ID_GOODS"), DataProperty("ID_GOODS")]
        public long IdGoods { get; set; }
        [XmlProperty("QTY"), DataProperty("QTY")]
        public decimal Qty { get; set; }

    }

    public class ProductionItemProcSumOfGosContract{
        [DataProperty("SUM_SAL"), XmlProperty("SUM_SAL")]
        public decimal SumSal { get; set; }
    }
}
