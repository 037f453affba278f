using System.Data.SqlClient;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ralraRex.ImportExport.SpravkaExport.BusinessObjects;
using ralraRex.ImportExport.SpravkaExport.Client;
using ralraRex.ImportExport.SpravkaExport.Client.Exporters;
using ralraRex.MetaData.Server;
using Xunit;

namespace ralraRex.PartsE.Tests
{
    /// <summary>
    /// Part 123: export handlers of the reference-system list (EXT_REF_EXPORT.HANDLER).
    /// </summary>
    public class SpravkaExportTests
    {
        private class UnreachableDatabase : IConnectionStringProvider
        {
            public string ConnectionString
            {
                get { return "Data Source=127.0.0.1,1;Initial Catalog=none;User ID=none;Password=none;Connect Timeout=2"; }
            }
        }

        // The handler is made from its type name; it offers one export pass whose parameters carry
        // the supplier chosen for it, and the export asks the database for that price list.
        [Fact]
        public void SoyuzFarmaHandlerExportsTheChosenSuppliersPriceList()
        {
            var record = new EXT_REF_EXPORT
            {
                NAME = "Союз-Фарма",
                HANDLER = "ralraRex.ImportExport.SpravkaExport.Client.Exporters.SoyuzPharmaExporter, ralraRex.ImportExport"
            };
            var handler = Assert.IsType<SoyuzPharmaExporter>(record.HandlerInstance);
            handler.ID_SUPPLIER = 42;

            Assert.True(handler.MoveNext());
            var parameters = (XmlDocument)handler.Current;
            Assert.Equal("42", parameters.SelectSingleNode("XML/ID_SUPPLIER").InnerText);
            Assert.False(handler.MoveNext());

            IConnectionStringProvider saved = ConnectionStringProvider.Current;
            ConnectionStringProvider.Current = new UnreachableDatabase();
            try
            {
                Assert.Throws<SqlException>(() =>
                {
                    string error, file;
                    handler.ExportCurrent(parameters, out error, out file);
                });
            }
            finally
            {
                ConnectionStringProvider.Current = saved;
            }
        }

        // The settings form writes the shown record back through its handler's settings pane when
        // another record is picked or OK is pressed; a handler without settings of its own is kept
        // with the record.
        [Fact]
        public void SettingsFormWritesBackRecordWithMdvHandler()
        {
            var record = new EXT_REF_EXPORT
            {
                NAME = "МДВ",
                HANDLER = "ralraRex.ImportExport.SpravkaExport.Client.Exporters.MDVExporter, ralraRex.ImportExport"
            };
            using (var form = new ExtSpravkaExportSettingsForm())
            {
                form.Show();
                var tree = (TreeView)typeof(ExtSpravkaExportSettingsForm)
                    .GetField("exportsTreeView", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                var node = new TreeNode(record.NAME) { Tag = record };
                tree.Nodes[0].Nodes.Add(node);
                tree.SelectedNode = node;
                Assert.Same(record, form.CurrentItem);

                tree.SelectedNode = tree.Nodes[0];
                Assert.Null(form.CurrentItem);
            }

            Assert.Equal("МДВ", record.NAME);
            Assert.IsType<MDVExporter>(record.HandlerInstance);
        }
    }
}
