/*
 * Declares product reads by lot Guid, products of a store changed since a timestamp, and per-lot
 * quantities changed since a timestamp.
 */
using System;
using System.Collections.Generic;
using ralraRex.Evotor.Exchange.Models;

namespace ralraRex.Evotor.Exchange.Interfaces
{
    public interface IProductDataManager
    {
        Product GetById(Guid id);

        List<Product> GetAll(long storeId, long timestamp, bool isOnlyNotZero);

        List<KeyValuePair<Guid, decimal>> GetAllQuantities(long storeId, long timestamp);
    }
}
