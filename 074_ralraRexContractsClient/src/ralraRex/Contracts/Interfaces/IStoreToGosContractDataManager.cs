using System;
using System.Collections.Generic;
using ralraRex.Contracts.BusinessObjects;

namespace ralraRex.Contracts.Interfaces
{
    /// <summary>
    /// Склады целевой программы и типы госконтрактов, разрешенные на них.
    /// </summary>
    public interface IStoreToGosContractDataManager
    {
        List<StoreToGosContractType> GetByTaskProgram(Guid idTaskProgramGlobal);
    }
}
