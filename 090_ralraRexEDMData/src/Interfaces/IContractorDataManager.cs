/*
 * Reads contractors by id, gives the own contractor's id and full name, and finds a contractor's
 * operator, optionally for a document date.
 */
using System;
using ralraRex.EDM.Common.Models;

namespace ralraRex.EDM.Data.Interfaces
{
    public interface IContractorDataManager
    {
        Contractor GetById(Guid contractorId);
        Guid GetOwnContractor();
        string GetOwnContractorFullName();
        Operator GetOperatorByContractorId(Guid contractorId, DateTime? documentDate);
    }
}
