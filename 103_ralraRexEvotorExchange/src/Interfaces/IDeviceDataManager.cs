/*
 * Declares storage for device records: lookup by Guid or external id, listing, batch
 * add-or-update, deletion by id, and linking a device to a long cash register id.
 */
using System;
using System.Collections.Generic;
using ralraRex.Evotor.Exchange.Models;

namespace ralraRex.Evotor.Exchange.Interfaces
{
    public interface IDeviceDataManager
    {
        DeviceProjection GetById(Guid id);

        DeviceProjection GetByExternalId(string externalId);

        List<DeviceProjection> GetAll();

        void AddOrUpdate(List<DeviceProjection> devices);

        void Delete(Guid id);

        void UpdateF3TailCashRegister(Guid id, long f3TailCashRegisterId);
    }
}
