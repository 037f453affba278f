/*
 * Parses the XML settings strings stored on an external reference system record into one export
 * settings object and a list of import settings objects. The constructor creates both containers
 * tagged with the system's ID, then loads import settings before export settings. Each loader
 * parses its string into its own XmlDocument with external resolution disabled, and parse errors
 * are caught and ignored.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;

using ExtRefSystemExport.BusinessObjects;



namespace ExtRefSystemExport.Client
{
    public class SettingsLoader
    {
        List<ImportSettings> importSettings;
        ExportSettings exportSettings;

        public List<ImportSettings> ImportSettings
        {
            get
            {
                return importSettings;
            }
        }

        public ExportSettings ExportSettings
        {
            get
            {
                return exportSettings;
            }
        }

        public SettingsLoader(EXT_REF_SYSTEM system)
        {
            importSettings = new List<ImportSettings>();
            // Created before loading, so ExportSettings is never null even when no matching
            // element exists.
            exportSettings = new ExportSettings(system.ID_EXT_REF_SYSTEM);

            loadImportSettings(system);
            loadExportSettings(system);
        }

        void loadExportSettings(EXT_REF_SYSTEM system)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;

            try
            {
                doc.LoadXml(system.EXPORT_SETTINGS);
            }
            catch (Exception ex)
            {
            }
            

            // Only the first matching element is deserialized; with none, the defaults stay.
            XmlNode node = doc.SelectSingleNode("/XML/EXPORT_SETTINGS");
            if (node != null)
            {
                exportSettings.Deserialize(node);
            }
        }

        void loadImportSettings(EXT_REF_SYSTEM system)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.LoadXml(system.IMPORT_SETTINGS);
            }
            catch (Exception ex)
            {
            }
           
            // Each matching element becomes one entry in document order; none leaves the list
            // empty.
            XmlNodeList nodes = doc.SelectNodes("/XML/IMPORT_SETTINGS");
            ImportSettings settings;
            foreach (XmlNode node in nodes)
            {
                // A fresh instance per node keeps list entries independent.
                settings = new ImportSettings(system.ID_EXT_REF_SYSTEM);
                settings.Deserialize(node);
                
                importSettings.Add(settings);
                
            }
        }

    }
}
