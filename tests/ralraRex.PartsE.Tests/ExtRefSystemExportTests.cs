using System;
using System.Xml;
using ExtRefSystemExport.BusinessObjects;
using ExtRefSystemExport.Client;
using ExtRefSystemExport.Client.Exporters;
using ralraRex.MetaData.Client;
using Xunit;

namespace ralraRex.PartsE.Tests
{
    public class ExtRefSystemExportTests
    {
        /// <summary>
        /// A reference system's export settings, as stored and read back by the export form and the
        /// update-server task: the exporter comes back from its code with its filters, and only
        /// binds of a dictionary the exporter supports are kept.
        /// </summary>
        [Fact]
        public void ExportSettingsComeBackWithFiltersAndSupportedBinds()
        {
            var saved = new ExportSettings(Guid.NewGuid());
            saved.ExporterCode = ExporterCode.BaseMDV;
            saved.Exporter = new ExporterCodeDescription(ExporterCode.BaseMDV).CreateExporter();
            var filter = (MDVExportFilter)saved.Exporter.CreateNewFilter();
            filter.FileName = "mdv.dbf";
            filter.CodeDesc = UnloadedByCode.AllCode;
            filter.Contractors.Add(new DataRowItem(7, Guid.Empty, null, "Аптека 7"));
            saved.Filters.Add(filter);
            Guid goodsBind = Guid.NewGuid();
            saved.Binds.Add(new ExportBindSetting(DictType.GOODS) { Id = goodsBind });
            saved.Binds.Add(new ExportBindSetting(DictType.STORE) { Id = Guid.NewGuid() });
            var doc = new XmlDocument();
            XmlNode root = doc.AppendChild(doc.CreateElement("SETTINGS"));
            saved.Serialize(root);

            var loaded = new ExportSettings(saved.ID_EXT_REF_SYSTEM);
            loaded.Deserialize(root);

            Assert.IsType<MDVExporter>(loaded.Exporter);
            var back = Assert.IsType<MDVExportFilter>(Assert.Single(loaded.Filters));
            Assert.Equal(filter.FilterDescription, back.FilterDescription);
            Assert.Equal(7, Assert.Single(back.Contractors).Id);
            Assert.Equal(goodsBind, Assert.Single(loaded.Binds).Id);
        }

        /// <summary>
        /// A system read from the table is saved as it is, its settings never opened.
        /// </summary>
        [Fact]
        public void LoadedSystemIsWrittenWithItsExportSettings()
        {
            var system = new EXT_REF_SYSTEM { NAME = "МДВ", EXPORT_SETTINGS = "<XML><EXPORT_SETTINGS><EXPORTER>BaseMDV</EXPORTER></EXPORT_SETTINGS></XML>" };
            var doc = new XmlDocument();
            XmlNode root = doc.AppendChild(doc.CreateElement("SYSTEM"));
            system.ToXml(root);

            Assert.Contains("BaseMDV", root.SelectSingleNode("EXPORT_SETTINGS").InnerText);
        }
    }
}
