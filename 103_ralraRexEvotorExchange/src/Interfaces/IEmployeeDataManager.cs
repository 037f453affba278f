/*
 * Declares storage for employee records and their store links: lookups, listing, batch
 * add-or-update, deletion, and a User lookup by external id.
 */
using System;
using System.Collections.Generic;
using ralraRex.Evotor.Exchange.Models;

namespace ralraRex.Evotor.Exchange.Interfaces
{
    public interface IEmployeeDataManager
    {
        EmployeeProjection GetById(Guid id);

        EmployeeProjection GetByExternalId(string externalId);

        List<EmployeeProjection> GetAll();

        List<StoreProjection> GetStoresById(Guid employeeId);

        User GetUserByExternalId(string externalId);

        void AddOrUpdate(List<EmployeeProjection> employees);

        void Delete(Guid id);

        void DeleteStores(Guid employeeId);

        /// <summary>
        /// The params array lets one call pass any number of store Guids for the employee,
        /// including none.
        /// </summary>
        void AddStores(Guid employeeId, params Guid[] storeIds);

        void UpdateF3TailUser(Guid id, Guid f3TailEmployeeId);
    }
}
