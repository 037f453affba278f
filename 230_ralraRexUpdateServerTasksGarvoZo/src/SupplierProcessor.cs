/*
 * Sets up the shared exchange-file import for suppliers, reading Supplier.txt into #supplier and
 * applying it with ALRAREL_SUPPLIER_UPDATE.
 */
using ralraRex.UpdateServer.Common.Tasks;

namespace ralraRex.UpdateServer.Tasks.GarvoZo
{
    class SupplierProcessor : ExchangeFileProcessor<Supplier>
    {
        protected override string ProcessName
        {
            get { return "Загрузка поставщиков"; }
        }

        protected override string FileName
        {
            get { return "Supplier.txt"; }
        }

        /// <summary>
        /// Supplier rows are returned unchanged; all columns come straight from the file.
        /// </summary>
        protected override Supplier Transform(Supplier t)
        {
            return t;
        }

        protected override string TempTableName
        {
            get { return "#supplier"; }
        }

        protected override string UpdateProc
        {
            get { return "ALRAREL_SUPPLIER_UPDATE"; }
        }


        public SupplierProcessor(string url, string sessionFolder)
            : base(url, sessionFolder)
        {
        }
    }
}
