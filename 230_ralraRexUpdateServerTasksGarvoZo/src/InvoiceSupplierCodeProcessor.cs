/*
 * Sets up the shared exchange-file import for supplier codes. It names the source file, the
 * temporary table and the update procedure the base processor works with, and leaves every row
 * unchanged.
 */
using System.Linq;
using ralraRex.UpdateServer.Common.Tasks;

namespace ralraRex.UpdateServer.Tasks.GarvoZo
{
    class InvoiceSupplierCodeProcessor : ExchangeFileProcessor<InvoiceSupplierCode>
    {
        protected override string FileName
        {
            get { return "from.txt"; }
        }

        /// <summary>
        /// Rows need no reshaping, so each parsed record is returned as is, with no copy.
        /// </summary>
        protected override InvoiceSupplierCode Transform(InvoiceSupplierCode t)
        {
            return t;
        }

        protected override string TempTableName
        {
            get { return "#inv_sup_code"; }
        }

        protected override string UpdateProc
        {
            get { return "ALRAREL_INV_SUP_CODE_UPDATE"; }
        }

        protected override string ProcessName
        {
            get { return "Загрузка кодов поставщиков для импорта накладных"; }
        }


        public InvoiceSupplierCodeProcessor(string url, string sessionFolder)
            : base(url, sessionFolder)
        {
        }
    }
}
