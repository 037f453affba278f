/*
 * Declares the reference reads for regions, stores and delivery, each taking a database timestamp
 * and returning a List rather than a lazy sequence.
 */
using System.Collections.Generic;
using ralraRex.EShop.ImportExport.Models.References;

namespace ralraRex.EShop.ImportExport.Interfaces {
    public interface IReferencesDataManager {

        List<RegionReference> GetRegions( long databaseTimestamp );
        List<StoreReference> GetStores( long databaseTimestamp );
        List<DeliveryReference> GetDelivery( long databaseTimestamp );
    }
}
