/*
 * Implements an exporter that does nothing: Export yields no files, Send ignores its input and
 * CreateNewFilter returns null. Its nested settings type neither writes nor reads any XML and
 * offers no editor control. It still declares goods, contractor and store bindings, and
 * SettingsDescription is empty.
 */
using System;
using System.Collections.Generic;
using ExtRefSystemExport.BusinessObjects;
using System.Xml;

namespace ExtRefSystemExport.Client.Exporters
{
    public class EmptyExporter : IExporter
    {
        public void Send(IExportFilter filter, string[] files)
        {
        }

        public string[] Export(IExportFilter filter, List<Guid> binds, string tempFolder)
        {
            // Returns an empty array rather than null, so looping over the result performs no
            // iterations.
            return new string[] { };
        }

        public IExportFilter CreateNewFilter()
        {
            return null;
        }

        public ExportBindSetting[] SupportedBinds
        {
            get { return new ExportBindSetting[] { new ExportBindSetting(DictType.GOODS),
                                                   new ExportBindSetting(DictType.CONTRACTOR),
                                                   new ExportBindSetting(DictType.STORE)}; }
        }

        /// <summary>
        /// One settings instance lives as long as the exporter and is returned on every read.
        /// </summary>
        EmptySettings _settings = new EmptySettings();
        public IExportSettings Settings
        {
            get
            {
                return _settings;
            }
        }

        public string SettingsDescription
        {
            get { return string.Empty; }
        }

        public class EmptySettings : IExportSettings
        {
            #region IExportSettings Members

            public void Serialize(System.Xml.XmlNode root)
            {
            }

            public void Deserialize(System.Xml.XmlNode root)
            {
            }

            public IExportSettingsControl SettingsControl
            {
                get { return null; }
            }

            #endregion
        }
    }
}
