/*
 * Covers the goods-defect plugin from the client side: journal actions enabled by document state,
 * field mapping saved to and loaded from a settings file, the sources list kept in an XML file,
 * the import form preparing a SQL source and building the XML packet, and the template form's
 * round trip. Each instance gets its own temporary settings path. The sources file is cleared
 * before and after each test, because GOODS_DEFECT_SOURCES_BL keeps its data in one file that
 * every test would otherwise share.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using ralraRex.GoodsDefect.BusinessObjects;
using Defect = ralraRex.GoodsDefect.BusinessObjects.GoodsDefect;
using ralraRex.GoodsDefect.Client;
using ralraRex.GoodsDefect.Server;
using ralraRex.MetaData.Core;
using Xunit;

namespace ralraRex.GoodsDefect.Tests
{
    public class GoodsDefectTests : IDisposable
    {
        /// <summary>
        /// A fresh name per test instance, so settings saved by one test never reach another.
        /// </summary>
        private readonly string settingsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
        private readonly GOODS_DEFECT_SOURCES_BL sources = new GOODS_DEFECT_SOURCES_BL();

        public GoodsDefectTests()
        {
            File.Delete(sources.FileName);
        }

        public void Dispose()
        {
            File.Delete(settingsFile);
            File.Delete(sources.FileName);
        }

        /// <summary>
        /// Casts the created instance to IPluginGridAction, so a type that does not implement it
        /// fails the test with an invalid cast.
        /// </summary>
        private static IPluginGridAction Action(string typeName)
        {
            return (IPluginGridAction)MetaNetType.CreateInstance(new MetaNetType { AssemblyName = "ralraRex.GoodsDefect", TypeName = typeName });
        }

        /// <summary>
        /// A one-column row is enough, as the journal actions below read only DOCUMENT_STATE.
        /// </summary>
        private static DataRow Row(string state)
        {
            DataTable table = new DataTable();
            table.Columns.Add("DOCUMENT_STATE", typeof(string));
            return table.Rows.Add(state);
        }

        /// <summary>The client creates the actions by assembly and type name; import stays behind the licence.</summary>
        [Fact]
        public void JournalActionsFollowDocumentStateAndImportNeedsLicence()
        {
            // Even with null for both arguments the import action answers false rather than
            // throwing.
            Assert.False(Action("ralraRex.GoodsDefect.GoodsDefectImport").IsEnabled(null, null));
            // Processing is offered for a saved document and not for a processed one; undoing
            // processing needs PROC and restoring needs DEL.
            Assert.True(Action("ralraRex.GoodsDefect.Client.DefectJournalProc").IsEnabled(null, Row("SAVE")));
            Assert.False(Action("ralraRex.GoodsDefect.Client.DefectJournalProc").IsEnabled(null, Row("PROC")));
            Assert.True(Action("ralraRex.GoodsDefect.Client.DefectJournalUnProc").IsEnabled(null, Row("PROC")));
            Assert.True(Action("ralraRex.GoodsDefect.Client.DefectJournalRestore").IsEnabled(null, Row("DEL")));
            // StoreMovementAction stays disabled even for a saved document.
            Assert.False(Action("ralraRex.GoodsDefect.Client.StoreMovementAction").IsEnabled(null, Row("SAVE")));
        }

        /// <summary>Field mapping is saved and read back; a missing settings file leaves no mapping.</summary>
        [Fact]
        public void MappingRoundTripsAndDrivesTheDbfLoader()
        {
            // Mapping keys are the file's field names and its values the object's field names:
            // DRUGTXT feeds NAME and SERIESNR feeds SER.
            GoodsDefectDataMapper mapper = (GoodsDefectDataMapper)new GoodsDefectDBaseIIIMapperLoader().Mapper;
            mapper.Mapping.Add("DRUGTXT", "NAME");
            mapper.Mapping.Add("SERIESNR", "SER");
            mapper.LastFileName = "defect.dbf";
            mapper.Save(settingsFile);

            // A new loader and mapper, so the values checked below can only have come from the
            // saved file.
            GoodsDefectDBaseIIIMapperLoader loader = new GoodsDefectDBaseIIIMapperLoader();
            GoodsDefectDataMapper read = (GoodsDefectDataMapper)loader.Mapper;
            read.Load(settingsFile);
            Assert.Equal("defect.dbf", read.LastFileName);
            // GetObjectField looks up by the object field and returns the file field, the reverse
            // of how Mapping is keyed.
            Assert.Equal("SERIESNR", read.GetObjectField("SER"));

            // InitField takes the object field name: NAME lands in Goods and SER in SeriesNumber.
            Defect record = (Defect)loader.CreateObject();
            loader.InitField(record, "NAME", "Аспирин");
            loader.InitField(record, "SER", "A12");
            Assert.Equal("Аспирин", record.Goods);
            Assert.Equal("A12", record.SeriesNumber);

            // Loading a file that doesn't exist drops the mapping just read and empties
            // SettingsFileName, rather than throwing.
            read.Load(settingsFile + ".missing");
            Assert.Empty(read.Mapping);
            Assert.Equal(string.Empty, read.SettingsFileName);
        }

        /// <summary>Sources live in the XML file: a new one is added, rewritten in place and deleted.</summary>
        [Fact]
        public void SourcesAreKeptInTheXmlFile()
        {
            // An id not in the file yields a new source with the default name, not null.
            GOODS_DEFECT_SOURCES source = sources.LoadSource(Guid.NewGuid());
            Assert.Equal("Новый источник", source.NAME);
            // Saving the same source twice, before and after a rename, rewrites its entry instead
            // of adding a second one.
            sources.SaveSource(source);
            source.NAME = "Росздравнадзор";
            sources.SaveSource(source);

            GOODS_DEFECT_SOURCES stored = Assert.Single(sources.GetSourceList());
            Assert.Equal("Росздравнадзор", stored.NAME);
            // LoadSource finds the stored entry by its global id.
            Assert.Equal("Росздравнадзор", sources.LoadSource(source.ID_GOODS_DEFECT_SOURCES_GLOBAL).NAME);
            sources.DeleteSource(source);
            Assert.Empty(sources.GetSourceList());
        }

        /// <summary>The import form reads an MS SQL source by its connection and saved query, and sends one ITEM a record.</summary>
        [Fact]
        public void ImportPreparesSqlSourceAndBuildsPacket()
        {
            using (GoodsDefectImportForm form = new GoodsDefectImportForm())
            {
                form.Init();
                // FindLoader looks up a loader by its full type name.
                var loader = form.FindLoader(typeof(GoodsDefectMSSQLMapperLoader).FullName);
                ((GoodsDefectMSSQLDataMapper)loader.Mapper).QUERY_TEXT = "select * from DEFECT";
                // The query is saved to the settings file and then cleared in memory, so
                // PrepareLoader has to read it back through SETTING_FILE.
                loader.Mapper.Save(settingsFile);
                ((GoodsDefectMSSQLDataMapper)loader.Mapper).QUERY_TEXT = null;

                var source = new GOODS_DEFECT_SOURCES { FILE_NAME = "Data Source=.", SETTING_FILE = settingsFile };
                // PrepareLoader returns the connection from FILE_NAME joined with ";Query=" and
                // the saved query, while the loader's ConnectionString gets the FILE_NAME part
                // alone.
                Assert.Equal("Data Source=.;Query=select * from DEFECT", form.PrepareLoader(loader, source));
                Assert.Equal("Data Source=.", ((GoodsDefectMSSQLMapperLoader)loader).ConnectionString);
            }

            XmlDocument packet = new XmlDocument();
            // BuildPacket is static and writes one ITEM under the XML root per record, using the
            // same DRUGTXT and SERIESNR names as the file mapping above.
            packet.LoadXml(GoodsDefectImportForm.BuildPacket(new[] { new Defect { Goods = "Аспирин", SeriesNumber = "A12" } }));
            Assert.Equal("Аспирин", packet.SelectSingleNode("/XML/ITEM/DRUGTXT").InnerText);
            Assert.Equal("A12", packet.SelectSingleNode("/XML/ITEM/SERIESNR").InnerText);
        }

        /// <summary>A template opened and saved again keeps the note it was stored with.</summary>
        [Fact]
        public void TemplateFormKeepsTheStoredNote()
        {
            DEFECT_JOURNAL_TEMPLATE template = new DEFECT_JOURNAL_TEMPLATE { Doc_date = new DateTime(2024, 3, 1), Note = "Проверить серии" };
            using (DefectJournalFormTemplate form = new DefectJournalFormTemplate())
            {
                // Object2Control fills the form from the template and Control2Object writes it
                // back, so a field the form drops or alters would show up in Note.
                form.Object2Control(template);
                form.Control2Object(template);
            }
            Assert.Equal("Проверить серии", template.Note);
        }
    }
}
