/*
 * Moves settings between the database and the settings object. Load fills a new object with
 * contractor rows from MULTI_COMPANY_GET_SETTINGS. Save serializes the object to XML and passes
 * that text as the single @xmldata parameter of MULTI_COMPANY_SET_SETTINGS.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.Client.Core
{
	public class MultiCompanySettingsBl
	{
		private class MultiCompanySettingsLoader : GenericCollectionDataLoader<MultiCompanySettings>
		{
			protected override void InternalRead(SqlDataReader reader)
			{
				base.InternalRead(reader);

				// Without a second result set the item keeps its contractor list empty.
				if (!reader.NextResult())
					return;

				// If the first result set gave no single item, the contractor rows have nowhere to
				// go and are not read.
				if (Single == null)
					return;

				Single.Contractors.AddRange(ReadCollection<DataRowItem>(reader));
			}

			private List<T> ReadCollection<T>(SqlDataReader reader) where T : new()
			{
				var loader = new GenericCollectionDataLoader<T>();
				// Reuses the open reader, so the new loader reads the current (second) result set.
				loader.Read(this, new SqlDataReaderEventArgs(reader));

				return loader.Collection;
			}
		}

		public MultiCompanySettings Load()
		{
			var result = new MultiCompanySettings();
			result.Contractors.AddRange(CustomDataService.ExecStoredProc("MULTI_COMPANY_GET_SETTINGS")
				.AsCustomDataServiceReader<GenericCollectionDataLoader<DataRowItem>>().Collection);

			return result;
		}

		public void Save(MultiCompanySettings item)
		{
			var xml = ObjectXmlSerializer.ToXml(item).InnerXml;

			CustomDataService
				.ExecStoredProc(
					"MULTI_COMPANY_SET_SETTINGS",
					CustomDataService.CreateNullableSqlParameter("@xmldata", System.Data.SqlDbType.NText, xml))
				.AsNonQuery();
		}
	}
}
