/*
 * Sets up the shared exchange-file import for warehouses, reading Store.txt into #store and
 * applying it with ALRAREL_STORE_UPDATE.
 */
using ralraRex.UpdateServer.Common.Tasks;

namespace ralraRex.UpdateServer.Tasks.GarvoZo
{
    internal class StoreProcessor : ExchangeFileProcessor<Store>
    {
        public StoreProcessor(string url, string sessionFolder)
            : base(url, sessionFolder)
        {
        }

        protected override string ProcessName
        {
            get { return "Загрузка складов"; }
        }

        protected override string FileName
        {
            get { return "Store.txt"; }
        }

        /// <summary>
        /// Store rows are passed through untouched; this is the place to adjust a row before it
        /// reaches the temporary table.
        /// </summary>
        protected override Store Transform(Store t)
        {
            return t;
        }

        protected override string TempTableName
        {
            get { return "#store"; }
        }

        protected override string UpdateProc
        {
            get { return "ALRAREL_STORE_UPDATE"; }
        }
    }
}
