/*
 * Holds one supplier import setting row, with each property bound to a data column by its
 * DataProperty name.
 */
using ralraRex.MetaData.Server;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport
{
    internal class InvoiceSupplier
    {
        /// <summary>
        /// Identifies which contractor these import settings belong to.
        /// </summary>
        [DataProperty("ID_CONTRACTOR")]
        public long IdContractor { get; set; }

        [DataProperty("IMPORT_PROVIDER")]
        public string ImportProvider { get; set; }

        [DataProperty("SETTINGS_FILE")]
        public string SettingsFilePath { get; set; }

        [DataProperty("FOLDER")]
        public string Folder { get; set; }
    }
}
