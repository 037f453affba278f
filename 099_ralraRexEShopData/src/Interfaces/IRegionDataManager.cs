/*
 * Contract for loading, saving from an XML string, and deleting e-shop regions keyed by Guid.
 */
using System;
using ralraRex.EShop.Data.Models;

namespace ralraRex.EShop.Data.Interfaces
{
    public interface IRegionDataManager
    {
        RegionProjection Load(Guid idRegion);
        Guid Save(string regionXml);
        void Delete(Guid idRegion);
    }
}
