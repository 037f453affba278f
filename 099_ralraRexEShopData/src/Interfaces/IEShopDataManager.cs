/*
 * Contract for loading the shop settings, saving them from an XML string that yields a Guid, and
 * listing nodes.
 */
using System;
using System.Collections.Generic;
using ralraRex.EShop.Data.Models;

namespace ralraRex.EShop.Data.Interfaces
{
    public interface IEShopDataManager
    {
        string Source { get; }
        IEnumerable<string> GetAllNodes();

        ShopProjection Load();
        Guid Save(Guid idEshop, string eshopDataXml);
    }
}
