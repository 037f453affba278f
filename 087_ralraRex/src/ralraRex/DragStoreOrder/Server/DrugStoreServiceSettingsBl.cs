/*
 * Loads and saves the service settings through two stored procedures. Load reads the settings row
 * from the first result set and the store list from the second. Save serializes the settings to
 * XML and passes it as a single parameter.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.DragStoreOrder.Server
{
    public class DrugStoreServiceSettingsBl
    {
        public DrugStoreServiceSettings Load()
        {
            var reader = CustomDataService.ExecStoredProc("DRUG_STORE_SERVICE_GET_SETTINGS").AsCustomDataServiceReader<DrugStoreServiceSettingsLoader>();
            return reader.Single;
        }

        public void Save(DrugStoreServiceSettings item)
        {
            var xml = ObjectXmlSerializer.ToXml(item);
            CustomDataService.ExecStoredProc("DRUG_STORE_SERVICE_SET_SETTINGS",
                CustomDataService.CreateNullableSqlParameter("@xmldata", System.Data.SqlDbType.NText, xml.InnerXml))
                .AsNonQuery();
        }

        class DrugStoreServiceSettingsLoader : GenericCollectionDataLoader<DrugStoreServiceSettings>
        {
            protected override void InternalRead(SqlDataReader reader)
            {
                base.InternalRead(reader);
                // Stores are read only when a second result set exists and a settings object was
                // read from the first.
                if (!reader.NextResult()) return;
                if (Single == null) return;

                Single.Stores.AddRange(ReadCollection<DataRowItem>(reader));
            }

            private List<T> ReadCollection<T>(SqlDataReader reader)
                where T : new()
            {
                var loader = new GenericCollectionDataLoader<T>();
                // A nested loader reads the reader's current result set, with this loader passed
                // as the sender.
                loader.Read(this, new SqlDataReaderEventArgs(reader));
                return loader.Collection;
            }
        }
    }
}
