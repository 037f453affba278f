/*
 * Loads EtalonGoods records by running USP_ETALON_GOODS_LOAD through CustomDataService and
 * collecting the rows with a GenericCollectionDataLoader.
 */
using System;
using System.Collections.Generic;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Server
{
    public class GoodsComparer_BL
    {
        public List<EtalonGoods> LoadEtalons(string name, Int64 idProducer, Boolean isContains)
        {
            return
                CustomDataService.ExecStoredProc(
                    "USP_ETALON_GOODS_LOAD", new[]
                                                 {
                                                     CustomDataService.CreateSqlParameter(
                                                         "@NAME", System.Data.SqlDbType.VarChar, 200, name),
                                                     CustomDataService.CreateSqlParameter(
                                                         "@ID_PRODUCER", System.Data.SqlDbType.BigInt,
                                                         idProducer),
                                                     CustomDataService.CreateSqlParameter(
                                                         "@IS_CONTAINS", System.Data.SqlDbType.Bit, isContains)
                                                 }).AsCustomDataServiceReader<GenericCollectionDataLoader<EtalonGoods>
                    >().Collection;
        }
    }
}
