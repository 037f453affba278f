/*
 * Sets up the shared ExchangerBase logic for rows keyed by ID_GROUP_SETTINGS_GLOBAL, declaring
 * PARAMS as an Xml column. Export and Import go through the base class's data methods.
 */
using System.Data;
using ralraRex.MetaData.Core;
using System;

namespace ReplicationShared.Exchangers
{
    public class LoyalityProgramGroupSettingsExchanger : ExchangerBase, IReplicationFileExchange
    {
        public LoyalityProgramGroupSettingsExchanger()
        {
            this.m_FieldNameOfKey = "ID_GROUP_SETTINGS_GLOBAL";
            this.m_ColumnInfo = new ReplExchangeColumnInfo[] 
            { 
                new ReplExchangeColumnInfo("PARAMS", System.Data.SqlDbType.Xml)
            };
        }

        /// <summary>
        /// Returns the file names produced by the base data export.
        /// </summary>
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
