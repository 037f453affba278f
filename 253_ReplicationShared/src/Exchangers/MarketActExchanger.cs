/*
 * Sets up the shared ExchangerBase logic for rows keyed by ID_MARKET_CONTRACT, declaring six Xml
 * columns that hold members, goods, recommended suppliers, member groups and the two contractor
 * plans. Export and Import go through the base class's data methods.
 */
using System;
using System.Data;

namespace ReplicationShared.Exchangers
{
    public class MarketActExchanger : ExchangerBase, IReplicationFileExchange
    {
        public MarketActExchanger()
            : base()
        {
            this.m_FieldNameOfKey = "ID_MARKET_CONTRACT";
            // Each entry pairs a column name with the SqlDbType the base class is given for it;
            // all six here are Xml.
            this.m_ColumnInfo = new ReplExchangeColumnInfo[] 
            { 
                new ReplExchangeColumnInfo("MEMBERS", SqlDbType.Xml), 
                new ReplExchangeColumnInfo("GOODS", SqlDbType.Xml), 
                new ReplExchangeColumnInfo("REC_SUPPLIERS", SqlDbType.Xml), 
                new ReplExchangeColumnInfo("MEMBERS_GROUPS", SqlDbType.Xml), 
                new ReplExchangeColumnInfo("PLAN_BY_CONTRACTOR", SqlDbType.Xml), 
                new ReplExchangeColumnInfo("PLAN_SALE_SUM_BY_CONTRACTOR", SqlDbType.Xml) 
            };
        }

        public string[] Export(string aWorkDir, string aTableName, System.Data.DataTable aTabData)
        {
            return InternalExportData(aWorkDir, aTableName, aTabData);
        }

        public void Import(Guid aIdSession, string aWorkDir, string aTableName, string[] aFiles, bool aCanUpdate)
        {
            InternalImportData(aIdSession, aWorkDir, aTableName, aFiles, aCanUpdate);
        }
    }
}
