/*
 * Holds the settings for a task that imports digital invoices, and saves and restores them as XML.
 * ReadXml reads the scalar values, collects store global IDs from the ContractorsStores child
 * elements, and queries the database for each store and its owning contractor to rebuild the
 * contractor-to-store map. WriteXml writes the same scalar values, plus one element per map entry
 * that carries both global IDs. CreateTask passes the shared Context and this settings object to
 * the task, and Editor takes its connection string from the same Context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Data.SqlClient;
using System.Data;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.UpdateServer.Common;

namespace ralraRex.UpdateServer.Tasks.ImportDigitalInvoice
{
	[Serializable()]
	public class ImportDigitalInvoiceSettings : BaseTaskSettings, ITaskSettings
	{
		public long ContragentId;
		public string PathToFormatXml;
		public string Catalog;
        public long CurrentContractor;
        public string ImportProvider { get; set; }

		/// <summary>
		/// Keyed by contractor. ReadXml fills it from the database, and WriteXml writes each entry
		/// out as a pair of global IDs.
		/// </summary>
		public Dictionary<Contragent, Storage> ContractorsStores = new Dictionary<Contragent, Storage>();

		#region ITaskSettings Members

		public ITask CreateTask()
		{
			return new ImportDigitalInvoiceTask(Context, this);
		}

		public string DisplayName
		{
			get { return "Импорт электронных накладных"; }
		}

		public ITaskSettingsEditor Editor
		{
			get { return new ImportDigitalInvoiceSettingsEditor() { ConnectionString = Context.Environment.UpdateServerConfig.ConnectionString }; }
		}

		public void ReadXml(XmlNode root)
		{
			this.ContragentId = Utils.GetLong(root, "ContragentId");
			this.PathToFormatXml = Utils.GetString(root, "PathToFormatXml");
			this.Catalog = Utils.GetString(root, "Catalog");
            this.CurrentContractor = Utils.GetLong(root, "CurrentContractor");
            this.ImportProvider = Utils.GetString(root, "ImportProvider");

			List<Guid> StoreIDs = new List<Guid>();

			XmlNode contractorStores = root.SelectSingleNode("ContractorsStores");
			if (contractorStores != null)
			{
				foreach(XmlElement el in contractorStores)
				{
					// Only the Store attribute is read, and the contractor is found through the
					// database join below. A malformed GUID throws FormatException, and a missing
					// attribute fails on null.
					StoreIDs.Add(new Guid(el.Attributes["Store"].Value));
				}
			}

			if (StoreIDs.Any())
			{
				// Builds the quoted list for the IN clause. For example, two IDs give 'id1',
				// 'id2'.
				string ids = "'" + string.Join("', '", StoreIDs) + "'";
				string ps = string.Format(
					"select distinct c.ID_CONTRACTOR, c.NAME, c.ID_CONTRACTOR_GLOBAL, s.ID_STORE, s.NAME as ST_NAME, s.ID_STORE_GLOBAL " +
					"from dbo.CONTRACTOR c " +
					"join dbo.STORE s on s.ID_CONTRACTOR = c.ID_CONTRACTOR " +
					"where s.ID_STORE_GLOBAL in ({0})", ids);
				
				using (SqlDbCommand cmd = CustomDataService.ExecText(ps))
				{
					using (DataSet ds = cmd.AsDataSet())
					{
						foreach (DataRow row in ds.Tables[0].Rows)
						{
							Contragent ct = new Contragent((long)row["ID_CONTRACTOR"], row["NAME"].ToString(), (Guid)row["ID_CONTRACTOR_GLOBAL"]);
							this.ContractorsStores.Add(ct, new Storage((long)row["ID_STORE"], (string)row["ST_NAME"].ToString(), (Guid)row["ID_STORE_GLOBAL"]));
						}
					}
				}
			}
		}

		public void WriteXml(XmlNode root)
		{
			Utils.AddNode(root, "ContragentId", this.ContragentId);
			Utils.AddNode(root, "PathToFormatXml", this.PathToFormatXml);
			Utils.AddNode(root, "Catalog", this.Catalog);
			Utils.AddNode(root, "CurrentContractor", this.CurrentContractor);
            Utils.AddNode(root, "ImportProvider", this.ImportProvider);

			// When root is the XmlDocument itself, its OwnerDocument is null, so root is cast and
			// used to create the nodes.
			XmlDocument doc = root.OwnerDocument ?? (XmlDocument)root;
			XmlNode contractorStores = doc.CreateElement("ContractorsStores");
			foreach (KeyValuePair<Contragent, Storage> pair in this.ContractorsStores)
			{
				XmlNode node = doc.CreateElement("ContractorStore");

				XmlAttribute ContractorAtt = doc.CreateAttribute("Contractor");
				ContractorAtt.Value = pair.Key.IdGlobal.ToString();
				node.Attributes.Append(ContractorAtt);

				XmlAttribute StoreAtt = doc.CreateAttribute("Store");
				StoreAtt.Value = pair.Value.IdGlobal.ToString();
				node.Attributes.Append(StoreAtt);

				contractorStores.AppendChild(node);
			}
			
			// The container element is appended even when the map is empty, so ReadXml finds it
			// and collects no IDs.
			root.AppendChild(contractorStores);
		}

		public bool TaskSettingsNeedSave
		{
			get { return true; }
		}

        public string Description
        {
            get { return string.Empty; }
        }

		#endregion
	}
}
