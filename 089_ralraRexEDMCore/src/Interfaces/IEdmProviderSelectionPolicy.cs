/*
 * Contract for choosing the EDM provider for a store, optionally using a document date.
 */
using System;
using ralraRex.EDM.Common.Interfaces;
using ralraRex.EDM.Common.Models;

namespace ralraRex.EDM.Core.Interfaces
{
    public interface IEdmProviderSelectionPolicy
    {
        IEdmProvider GetEdmProvider(Guid storeId, DateTime? documentDate);
    }
}
