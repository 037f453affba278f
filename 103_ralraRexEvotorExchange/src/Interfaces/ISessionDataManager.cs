/*
 * Declares storage for cash session records: lookup by Guid or external id, listing, batch
 * add-or-update, and linking to a cash session Guid.
 */
using System;
using System.Collections.Generic;
using ralraRex.Evotor.Exchange.Models;

namespace ralraRex.Evotor.Exchange.Interfaces
{
    public interface ISessionDataManager
    {
        SessionProjection GetById(Guid id);

        SessionProjection GetByExternalId(string externalId);

        List<SessionProjection> GetAll();

        void AddOrUpdate(List<SessionProjection> sessions);

        void UpdateF3TailCashSession(Guid id, Guid f3TailCashSessionId);
    }
}
