/*
 * Holds the export configuration for one external reference system id and round-trips it to XML.
 * The configuration consists of an exporter code, the exporter built from it, a list of filters
 * and a list of bind settings. Serialize writes the code and, when an exporter is present, the
 * exporter settings, filters and binds. Deserialize rebuilds the exporter from the stored code
 * before reading the rest, because the exporter supplies the filter instances and the list of
 * binds it accepts.
 */
using System;
using System.Collections.Generic;
using System.Text;

using ralraRex.MetaData.Core;
using System.Xml;
using ExtRefSystemExport.BusinessObjects;

namespace ExtRefSystemExport.Client
{
    public class ExportSettings
    {
        #region Init Data
        private Guid id_ext_ref_system;
        public Guid ID_EXT_REF_SYSTEM
        {
            get { return id_ext_ref_system; }
        }

        public ExportSettings(Guid id_ext_ref_system)
        {
            this.id_ext_ref_system = id_ext_ref_system;
        }
        #endregion

        #region Properties
        // system code
        private ExporterCode exporterCode;
        public ExporterCode ExporterCode { get { return exporterCode; } set { exporterCode = value; } }
        
        // exporter
        private IExporter exporter;
        public IExporter Exporter 
        {
            get { return exporter; }
            set { this.exporter = value; }
        }

        // filters
        private List<IExportFilter> filters = new List<IExportFilter>();
        public List<IExportFilter> Filters { get { return filters; } }

        // binds
        private List<ExportBindSetting> binds = new List<ExportBindSetting>();
        public List<ExportBindSetting> Binds { get { return binds; } }
        #endregion

        #region Xml operations
        public void Serialize(XmlNode root)
        {
            // The code is always written. Settings, filters and binds are written only when an
            // exporter is set.
            Utils.AddNode(root, "EXPORTER", this.ExporterCode.ToString());
            if (exporter != null)
            {
                // settings
                if (exporter.Settings != null)
                {
                    // Exporter settings write directly into root rather than into a child node, so
                    // their elements sit beside EXPORTER.
                    exporter.Settings.Serialize(root);
                }
                // filters
                foreach (var filter in filters)
                {
                    var filterNode = Utils.AddNode(root, "EXPORT_FILTER");
                    filter.Serialize(filterNode);
                }
                // binds
                foreach (var bind in binds)
                {
                    var bindNode = Utils.AddNode(root, "EXPORT_BINDS");
                    bind.ToXml(bindNode);
                }
            }
        }
        /// <summary>
        /// Filters and binds are cleared first, so loading replaces the lists instead of appending,
        /// even when the exporter turns out null and nothing else is read.
        /// </summary>
        public void Deserialize(XmlNode root)
        {
            filters.Clear();
            binds.Clear();
            // system
            var systemName = Utils.GetString(root, "EXPORTER");
            // If the stored name is missing or is not an ExporterCode member (the check is
            // case-sensitive), the existing code and exporter are left unchanged.
            if (Enum.IsDefined(typeof(ExporterCode), systemName ?? string.Empty))
            {
                this.exporterCode = (ExporterCode)Enum.Parse(typeof(ExporterCode), systemName);
                // A fresh exporter is created on each successful load, replacing any earlier one.
                this.exporter = new ExporterCodeDescription(exporterCode).CreateExporter();
            }
            if (exporter == null)
            {
                return;
            }
            if (exporter.Settings != null)
            {
                // settings
                exporter.Settings.Deserialize(root);
            }

            // filters
            var nodeFilterList = root.SelectNodes("EXPORT_FILTER");
            foreach (XmlNode nodeFilter in nodeFilterList)
            {
                // Filters come from the exporter so that each filter is of the type the exporter
                // expects.
                var filter = exporter.CreateNewFilter();
                filter.Deserialize(nodeFilter);
                filters.Add(filter);
            }

            // binds
            var nodeBindList = root.SelectNodes("EXPORT_BINDS");
            foreach (XmlNode nodeBind in nodeBindList)
            {
                var bind = ExportBindSetting.FromXml(nodeBind);
                // A stored bind is kept only if its DictType matches a supported bind. The
                // description comes from the supported entry and only the Id comes from XML. If
                // two supported entries share a DictType, one bind is added for each.
                foreach (var supportedBind in exporter.SupportedBinds)
                {
                    if (supportedBind.DictType == bind.DictType)
                    {
                        var newBindSetting = new ExportBindSetting(supportedBind.DictType, supportedBind.Description);
                        newBindSetting.Id = bind.Id;
                        binds.Add(newBindSetting);
                    }
                }
            }
        }
        #endregion
    }


}
