/*
 * Sets up the shared ExchangerBase logic for rows keyed by ID_MARKET_CONTRACT_PLAN, declaring one
 * Xml column, VALUE. Export and Import go through the base class's data methods.
 */
using System;
using System.Data;

namespace ReplicationShared.Exchangers
{
    public class MarketContractPlanExchanger : ExchangerBase, IReplicationFileExchange
    {
        public MarketContractPlanExchanger():base()
        {
            this.m_FieldNameOfKey = "ID_MARKET_CONTRACT_PLAN";
            this.m_ColumnInfo = new ReplExchangeColumnInfo[] 
            { 
                new ReplExchangeColumnInfo("VALUE", SqlDbType.Xml) 
            };
        }

        public string[] Export(string aWorkDir, string aTableName, System.Data.DataTable aTabData)
        {
            return InternalExportData(aWorkDir, aTableName, aTabData);
        }

        /// <summary>
        /// aIdSession and aCanUpdate are passed to the base import unchanged.
        /// </summary>
        public void Import(Guid aIdSession, string aWorkDir, string aTableName, string[] aFiles, bool aCanUpdate)
        {
            InternalImportData(aIdSession, aWorkDir, aTableName, aFiles, aCanUpdate);
        }
    }
}
