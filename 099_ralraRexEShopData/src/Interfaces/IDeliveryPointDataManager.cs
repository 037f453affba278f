/*
 * Contract for storing e-shop delivery points: load one or all for an e-shop, resolve an id from a
 * region and delivery-point id pair, read working hours, save and delete.
 */
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.EShop.Data.Models;
using System;
using System.Collections.Generic;

namespace ralraRex.EShop.Data.Interfaces
{
    public interface IDeliveryPointDataManager
    {
        DeliveryPointProjection Load(Guid idDeliveryPoint);
        Guid GetId(Guid idEshopRegion, Guid IdEshopDeliveryPoint);
        IList<DeliveryPointProjection> GetList(Guid idEshop);
        IList<WorkingHours> GetSchedule(Guid idDeliveryPoint);
        void Save(DeliveryPointProjection deliveryPoint);
        void Delete(Guid idDeliveryPoint);
    }
}
