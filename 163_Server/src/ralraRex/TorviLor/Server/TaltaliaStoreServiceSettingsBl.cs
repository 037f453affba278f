/*
 * Load runs the settings get procedure and reads it with the nested loader: the first result set
 * gives the settings row and the second the store rows added to Stores. Save sends the settings as
 * XML in @xmldata, with the stores carried only as the ID_STORE id array.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.TorviLor.Server
{
    public class TaltaliaStoreServiceSettingsBl
    {
        public TaltaliaStoreServiceSettings Load()
        {
            return ((CollectionDataLoader<TaltaliaStoreServiceSettings>)
                CustomDataService.ExecStoredProc("TALTALIA_STORE_SERVICE_GET_SETTINGS").AsCustomDataServiceReader
                    <TaltaliaStoreServiceSettingsLoader>()).Single;
        }

        public void Save(TaltaliaStoreServiceSettings item)
        {
            string xml = ObjectXmlSerializer.ToXml(item).InnerXml;
            CustomDataService.ExecStoredProc("TALTALIA_STORE_SERVICE_SET_SETTINGS",
                CustomDataService.CreateNullableSqlParameter("@xmldata", SqlDbType.NText, xml)).AsNonQuery();
        }


        private class TaltaliaStoreServiceSettingsLoader : GenericCollectionDataLoader<TaltaliaStoreServiceSettings>
        {
            protected override void InternalRead(SqlDataReader reader)
            {
                base.InternalRead(reader);
                // Stops with no stores when there is no second result set or no settings object
                // was read.
                if (!reader.NextResult() || Single == null) return;
                Single.Stores.AddRange(ReadCollection<DataRowItem>(reader));
            }

            private List<T> ReadCollection<T>(SqlDataReader reader) where T : new()
            {
                var loader = new GenericCollectionDataLoader<T>();
                // A child loader reads the current result set, with this loader as sender.
                loader.Read(this, new SqlDataReaderEventArgs(reader));
                return loader.Collection;
            }
        }
    }
}
