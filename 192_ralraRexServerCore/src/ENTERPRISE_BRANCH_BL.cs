/*
 * Loads, deletes and saves branch records through a SqlLoader bound to a DataService_BL, with
 * saves sent as XML to a stored procedure.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Data;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.Server.Core
{
	/// <summary>
	///  ENTERPRISE_BRANCH (филиалы)
	/// </summary>
	public class ENTERPRISE_BRANCH_BL
	{
		IDataService dataService;
		SqlLoader<ENTERPRISE_BRANCH> loader;

		public ENTERPRISE_BRANCH_BL()
		{
			dataService = new DataService_BL();
			loader = new SqlLoader<ENTERPRISE_BRANCH>("ENTERPRISE_BRANCH", dataService);
		}
		/// <summary>
		/// Returns the first row the load procedure gives for the id, or null when the loader
		/// returns null or no rows.
		/// </summary>
		public ENTERPRISE_BRANCH Load(Int64 itemId)
		{
			List<ENTERPRISE_BRANCH> result = loader.GetList("ENTERPRISE_BRANCH_LOAD {0}", new object[] { itemId });
			if (result != null && result.Count > 0)
			{
				return result[0];
			}

			return null;
		}
		/// <summary>
		/// Asks the loader for rows matching IS_SELF = 1 and returns the first, or null if none; if
		/// several match, only the first is used.
		/// </summary>
		public ENTERPRISE_BRANCH LoadSelf()
		{
			List<ENTERPRISE_BRANCH> result = loader.GetList("IS_SELF = 1");
			if (result != null && result.Count > 0)
			{
				return result[0];
			}

			return null;
		}
		public void Delete(Int64 itemId)
		{
			loader.DeleteById(itemId);
		}
		public void Save(ENTERPRISE_BRANCH item)
		{
			XmlDocument doc = new XmlDocument();
			XmlNode root = Utils.AddNode(doc, "xml", (string)null);
			XmlNode rowNode = Utils.AddNode(root, "ROW", (string)null);

			item.ToXml(rowNode);

			// Single quotes in the XML are doubled so the text stays inside the quoted SQL
			// literal. The first scalar of the result is then written back as the item's key, so a
			// new item picks up its assigned id.
			string cmd = string.Format("ENTERPRISE_BRANCH_SAVE {0}, '{1}'", item.ID_ENTERPRISE_BRANCH, doc.InnerXml.Replace("'", "''"));
			DataSet ds = dataService.Execute(cmd);
			Int64 id = Utils.GetScalar(ds);
			item.ID_ENTERPRISE_BRANCH = id;
		}
	}
}
