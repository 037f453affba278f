/*
 * Declares the export calls: the five catalog-side exports take a catalogs timestamp and yield a
 * sequence of strings, while orders and references each return one string.
 */
using System.Collections.Generic;

namespace ralraRex.EShop.ImportExport.Interfaces {
    public interface IBitrixExporter {
        IEnumerable<string> ExportDictionaries( long catalogsTimestamp );
        IEnumerable<string> ExportContractors( long catalogsTimestamp );
        IEnumerable<string> ExportOffersPackage( long catalogsTimestamp );
        IEnumerable<string> ExportPrices( long catalogsTimestamp );
        IEnumerable<string> ExportRemains( long catalogsTimestamp );
        string ExportOrders( long ordersTimestamp );
        string ExportReferences( long referencesTimestamp );

        /// <summary>
        /// Takes no timestamp and returns nothing.
        /// </summary>
        void UpdateEshopGoods();
    }
}
