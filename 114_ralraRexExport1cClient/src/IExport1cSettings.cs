/*
 * Holds export option flags and a scale result string, which XmlSettingsUtils.WriteXml reads to
 * write settings XML.
 */
namespace ralraRex.Export1c.Client {
    public interface IExport1cSettings {
        bool CheckcashSessionEndDate { get; set; }
        bool CheckNds { get; set; }
        bool CheckQty { get; set; }
        bool CheckDos { get; set; }
        bool CheckSupplier { get; set; }
        bool CheckGroups { get; set; }
        bool CheckSessionMove { get; set; }
        bool CheckPaymentType { get; set; }
        bool CheckGtd { get; set; }
        bool CheckPaymentTypeGroups { get; set; }
        bool CheckOffBalanceGroups { get; set; }
        bool CheckCodeNameUnitGroups { get; set; }
        /// <summary>
        /// WriteXml always writes this flag and CheckStoreGroup and CheckChequeGroup, as 1 or 0; it
        /// writes the other flags only when true.
        /// </summary>
        bool CheckInvoiceNumberGroups { get; set; }

        /// <summary>
        /// WriteXml writes this only when it is neither null nor empty.
        /// </summary>
        string ScaleResult { get; set; }

        bool CheckStoreGroup { get; set; }
        bool CheckChequeGroup { get; set; }
    }
}
