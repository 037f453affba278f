/*
 * Loads and saves a RepConfiguration as an XML file whose root element is named xml. Save also
 * rebuilds the configuration's lookup indexes.
 */
using System;
using ralraRex.MetaData.Core;
using System.Xml;

namespace ReplicationLib
{
	public class RepConfiguration_BL
	{
		/// <summary>
		/// Полное имя конфигурационного файла
		/// </summary>
		string configFile;

		public RepConfiguration_BL(string configFile)
		{
			this.configFile = configFile;
		}

		/// <summary>
		/// Overwrites the file with the serialized configuration, then rebuilds its indexes.
		/// </summary>
		public void Save(RepConfiguration rc)
		{
			XmlDocument doc = new XmlDocument();
			XmlNode root = Utils.AddNode(doc, "xml", null);
			rc.Serialize(root);
			doc.Save(configFile);

			rc.RefreshCache();
		}

		public RepConfiguration Load()
		{   
			// Resolves the path to an absolute one before the existence check; a missing file
			// raises a plain Exception with that path.
			this.configFile = System.IO.Path.GetFullPath(configFile);
            
			if (!System.IO.File.Exists(configFile))
			{
				string message = string.Format("Не найден конфигурационный файл {0}", configFile);
				throw new Exception(message);
			}
            
			XmlDocument doc = new XmlDocument();
			// With no resolver, external DTDs and entities are not fetched while loading.
			doc.XmlResolver = null;
			doc.Load(configFile);
			XmlNode root = doc.SelectSingleNode("xml");

			RepConfiguration rc = new RepConfiguration();
			rc.Deserialize(root);

			return rc;
		}
	}
}
