using System.Collections.Generic;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Dictionary.Server;
using ralraRex.Invoice.Server;
using System.IO;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport
{
    /// <summary>
    /// Кэш извещений
    /// </summary>
    internal class DigitalInvoiceFileLoaderCache
    {
        /// <summary>
        /// One cache per supplier, loaded from the database on first use and kept for the process
        /// lifetime. cacheList is static and has no locking.
        /// </summary>
        private readonly INVOICE_BL bl = new INVOICE_BL();

        private readonly Dictionary<string, IList<IDigitalInvoice>> invoiceCache =
                        new Dictionary<string,  IList<IDigitalInvoice>>();

        /// <summary>
        /// Кэш для каждого поставщика
        /// </summary>
        private static readonly Dictionary<long, DigitalInvoiceFileLoaderCache> cacheList =
            new Dictionary<long, DigitalInvoiceFileLoaderCache>();

        /// <summary>
        /// Создание кэша для id поставщика
        /// </summary>
        /// <param name="supplierId"></param>
        private DigitalInvoiceFileLoaderCache(long supplierId)
        {
            SupplierId = supplierId;
            bl.LoadInvoiceCache(supplierId, invoiceCache);
        }

        /// <summary>
        /// Id поставщика, для которого подгружен кэш извещений
        /// </summary>
        public long SupplierId
        {
            get;
            private set;
        }

        /// <summary>
        ///  Получить закэшированное извещение для id поставщика
        /// </summary>
        /// <param name="supplierId"> </param>
        /// <param name="fileName"> </param>
        /// <returns></returns>
        public static IList<IDigitalInvoice> GetInvoice(long supplierId, string fileName)
        {
            return GetCache(supplierId).GetInvoice(fileName);
        }

        public static void Delete(long supplierId, string fileName)
        {
            GetCache(supplierId).DeleteInvoice(fileName);
        }

        /// <summary>
        /// Сохранить извещение в кэш для id поставщика
        /// </summary>
        /// <param name="supplierId"> </param>
        /// <param name="fileName"> </param>
        /// <param name="invoiceHeader"></param>
        public static void SaveInvoice(long supplierId, string fileName, IList<IDigitalInvoice> invoiceHeader)
        {
            GetCache(supplierId).SaveInvoice(fileName, invoiceHeader);
        }

        /// <summary>
        /// Создать или получить кэш извещений
        /// </summary>
        /// <param name="supplierId"> </param>
        /// <returns></returns>
        private static DigitalInvoiceFileLoaderCache GetCache(long supplierId)
        {
            if (!cacheList.ContainsKey(supplierId))
            {
                cacheList[supplierId] = new DigitalInvoiceFileLoaderCache(supplierId);
            }

            return cacheList[supplierId];
        }

        /// <summary>
        /// Получить извещение из кэша
        /// </summary>
        /// <param name="fileName"> </param>
        /// <returns></returns>
        public IList<IDigitalInvoice> GetInvoice(string fileName)
        {
            // Keys are bare file names, so files with the same name in different folders share one
            // entry.
            string key = Path.GetFileName(fileName);

            if (!invoiceCache.ContainsKey(key))
            {
                return null;
            }
            return invoiceCache[key];
        }

        public void DeleteInvoice(string fileName)
        {
            string key = Path.GetFileName(fileName);

            // The database row is removed even when the in-memory entry is missing.
            bl.DeleteInvoiceCache(SupplierId, key);

            if (invoiceCache.ContainsKey(key))
            {
                invoiceCache.Remove(key);
            }
        }
        
        /// <summary>
        /// Сохранить извещение в кэш
        /// </summary>
        /// <param name="fileName"> </param>
        /// <param name="invoiceList"></param>
        public void SaveInvoice(string fileName, IList<IDigitalInvoice> invoiceList)
        {
            string key = Path.GetFileName(fileName);

            // Writes to the database first, then to memory; a failed save leaves memory unchanged.
            bl.SaveInvoiceCache(SupplierId, key, invoiceList);


            invoiceCache[key] = invoiceList;
        }
    }
}
