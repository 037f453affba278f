/*
 * Declares batch lookups that check imported data against database reference tables. Each method
 * takes a list of keys from the import and returns what the database holds for them.
 */
using System;
using System.Collections.Generic;
using ralraRex.Contracts.BusinessObjects;

namespace ralraRex.Contracts.Interfaces
{
    /// <summary>
    /// Проверка загружаемых данных льготного обеспечения по справочникам базы.
    /// </summary>
    public interface IImportValidationDataManager
    {
        Dictionary<EsToGoods, long> GetIdGoodsByEs(List<EsToGoods> esToGoods);

        List<Guid> GetMissingGoodsByEs(List<EsToGoods> esToGoods);

        Dictionary<Guid, string> GetContractorByMcod(List<string> mcod);

        List<Guid> GetGosContractGoodsById(List<Guid> idList);

        List<Guid> GetTaskProgramById(List<Guid> idList);
    }
}
