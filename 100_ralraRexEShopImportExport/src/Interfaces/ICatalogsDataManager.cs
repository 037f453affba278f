/*
 * Declares the database reads behind the catalog exports, most of them filtered by a database
 * timestamp; goods-to-group and goods-to-barcode links come back as dictionaries keyed by the
 * good's Guid.
 */
using System;
using System.Collections.Generic;
using ralraRex.EShop.ImportExport.Models.Contractors;
using ralraRex.EShop.ImportExport.Models.Dictionaries.Catalog;
using ralraRex.EShop.ImportExport.Models.Dictionaries.Сlassifier;
using ralraRex.EShop.ImportExport.Models.PList;

namespace ralraRex.EShop.ImportExport.Interfaces {
    public interface ICatalogsDataManager {

        List<GoodsGroup> GetGoodsGroups( long databaseTimestamp );
        List<StorageCondition> GetStorageConditions();
        List<Models.Unit> GetUnits( long databaseTimestamp );
        IEnumerable<Good> GetGoods( long databaseTimestamp );
        /// <summary>
        /// Group ids are long, matching GoodsGroup.Id, so each Guid key lists numeric group ids.
        /// </summary>
        Dictionary<Guid, List<Int64>> GetGoodsToGroups( long databaseTimestamp );
        Dictionary<Guid, List<String>> GetGoodsToBarcodes();
        IEnumerable<Contractor> GetContractors( long databaseTimestamp );
        IEnumerable<OfferToPrices> GetOffersToPrices( long databaseTimestamp );
        IEnumerable<OfferToOffersPackage> GetOffersToOffersPackage( long databaseTimestamp );
        IEnumerable<OfferToRemains> GetOffersToRemains( long databaseTimestamp );

        /// <summary>
        /// The only write operation here; it takes no timestamp.
        /// </summary>
        void DeleteSendedEshopGoods();
    }
}
