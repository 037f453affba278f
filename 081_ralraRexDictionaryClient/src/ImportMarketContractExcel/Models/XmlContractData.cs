namespace ralraRex.Dictionary.Client.ImportMarketContractExcel.Models
{
    /// <summary>
    /// Списки договора из БД в XML: аптеки, товары, план продаж, план.
    /// </summary>
    public class XmlContractData
    {
        public string Pharmacy { get; set; }

        public string Goods { get; set; }

        public string PlanSale { get; set; }

        public string Plan { get; set; }
    }
}
