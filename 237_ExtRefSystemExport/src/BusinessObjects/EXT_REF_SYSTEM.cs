/*
 * Describes one external reference system as a table row with a Guid key, a name, a description
 * and two settings strings, and exposes a SettingsLoader built over itself on demand. ToXml writes
 * the plain fields, then uses that loader to write every import settings group and the single
 * export settings group, each inside its own XML document. CopyTo transfers the row fields to
 * another instance and clears that instance's loader, so its next Settings read creates a fresh
 * one.
 */
using System;
using ralraRex.MetaData.Core;
using System.Xml;
using ExtRefSystemExport.Client;


namespace ExtRefSystemExport.BusinessObjects
{
	[Serializable]
	public class EXT_REF_SYSTEM
	{
		private Guid id_ext_ref_system;
		private string name;
		private string description;

		private string import_settings;
		private string export_settings;

		[TableKeyField]
        public System.Guid ID_EXT_REF_SYSTEM
        {
			get { return this.id_ext_ref_system; }
			set { this.id_ext_ref_system = value; }
        }
        [TableField]
        public System.String NAME
        {
			get { return this.name; }
			set { this.name = value; }
        }
        [TableField]
        public System.String DESCRIPTION
        {
			get { return this.description; }
			set { this.description = value; }
        }
        [TableField]
        public System.String IMPORT_SETTINGS
        {
			get { return this.import_settings; }
			set { this.import_settings = value; }
        }
        [TableField]
        public System.String EXPORT_SETTINGS
        {
			get { return this.export_settings; }
			set { this.export_settings = value; }
        }
		public EXT_REF_SYSTEM()
		{
			// Each new instance gets a fresh Guid at once, so two unsaved systems still compare
			// unequal.
			id_ext_ref_system = Guid.NewGuid();
		}
		
		public override string ToString()
		{
			// Returns the name, which is null if NAME was never set.
			return NAME;
		}
		public override bool Equals(object obj)
		{
			EXT_REF_SYSTEM ers = obj as EXT_REF_SYSTEM;
			if(ers != null)
			{
			    return ers.id_ext_ref_system == id_ext_ref_system;
			}
			return base.Equals(obj);
		}
		
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		
		private SettingsLoader settings;

		public SettingsLoader Settings
		{
			get
			{
				// Created on first access and reused after that; only CopyTo resets it, and only
				// on its target.
				if(settings == null)
				{
					settings = new SettingsLoader(this);
				}
				return settings;
			}
		}
        internal void CopyTo(EXT_REF_SYSTEM system)
        {
            system.id_ext_ref_system = id_ext_ref_system;
            system.name = name;
            system.description = description;
            system.import_settings = import_settings;
            system.export_settings = export_settings;
            // Clearing the target's loader forces the target's next Settings read to build a new
            // one over itself.
            system.settings = null;
        }

        /// <summary>
        /// Reads through Settings, so the loader is built on demand if it was not accessed before.
        /// Each settings group is written as a nested XML document stored as
        /// text.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_EXT_REF_SYSTEM", this.id_ext_ref_system);
            Utils.AddNode(root, "NAME", this.name);
            Utils.AddNode(root, "DESCRIPTION", this.description);
            XmlDocument importSettingsDoc = new XmlDocument();
            XmlNode importSettingsNode = Utils.AddNode(importSettingsDoc, "XML");
            // Each import settings group gets its own IMPORT_SETTINGS element under one shared XML
            // root before the document is attached.
            foreach(ImportSettings importSetting in this.Settings.ImportSettings)
            {
                XmlNode node = Utils.AddNode(importSettingsNode, "IMPORT_SETTINGS");
                importSetting.Serialize(node);
            }
            Utils.AddNode(root, "IMPORT_SETTINGS", importSettingsDoc.InnerXml);
            XmlDocument exportXmlDocument = new XmlDocument();
            XmlNode exportXmlNode = Utils.AddNode(exportXmlDocument, "XML");
            // Export settings are a single object, so exactly one EXPORT_SETTINGS element is
            // written under its root.
            XmlNode exportNode = Utils.AddNode(exportXmlNode, "EXPORT_SETTINGS");
            this.Settings.ExportSettings.Serialize(exportNode);
            Utils.AddNode(root, "EXPORT_SETTINGS", exportXmlDocument.InnerXml);
        }
	}
}
