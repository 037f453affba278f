/*
 * Reads one contractor's replication settings. The query selects REPLICATION_CONFIG rows for a
 * global contractor id through the data service, and a SqlLoader bound to the same table turns the
 * result into a REPLICATION_CONFIG.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.CommonEx.ReplicationConfig
{
    /// <summary>
    /// Настройки репликации контрагентов из таблицы REPLICATION_CONFIG.
    /// </summary>
    public class REPLICATION_CONFIG_BL
    {
        private readonly IDataService dataService;
        private readonly SqlLoader<REPLICATION_CONFIG> loader;

        public REPLICATION_CONFIG_BL()
            : this(new DataService_BL())
        {
        }

        public REPLICATION_CONFIG_BL(IDataService dataService)
        {
            this.dataService = dataService;
            // The loader gets the same data service that the query uses.
            loader = new SqlLoader<REPLICATION_CONFIG>("dbo.REPLICATION_CONFIG", dataService);
        }

        /// <summary>
        /// Настройка контрагента с глобальным кодом idContractorGlobal; null, если контрагента
        /// нет в настройках репликации.
        /// </summary>
        public REPLICATION_CONFIG GetByContractorIdClobal(Guid idContractorGlobal)
        {
            MetaParameter parameter = new MetaParameter();
            parameter.Name = "@ID_CONTRACTOR_GLOBAL";
            parameter.Type = EDbType.Object;
            // The Guid goes through Value2 with type EDbType.Object.
            parameter.Value2 = idContractorGlobal;
            DataSet ds = dataService.Execute(
                "SELECT ID_REPLICATION_CONFIG, ID_CONTRACTOR_GLOBAL, GLOBAL_CODE, IS_SELF, IS_ACTIVE, EXPORT_MODEL FROM dbo.REPLICATION_CONFIG WHERE ID_CONTRACTOR_GLOBAL = @ID_CONTRACTOR_GLOBAL",
                new List<MetaParameter> { parameter });
            // A missing data set, a missing table and a table with no matching row all give null.
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return null;
            return loader.LoadItem(ds.Tables[0]);
        }
    }
}
