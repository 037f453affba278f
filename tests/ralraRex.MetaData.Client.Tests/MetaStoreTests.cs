using System;
using System.IO;
using System.Windows.Forms;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.MetaGe;
using Xunit;

namespace ralraRex.MetaData.Client.Tests
{
    public class MetaStoreTests
    {
        /// <summary>
        /// A table editor read back from the metadata file keeps the column kinds declared outside
        /// the core assembly, with their own settings, and builds their grid columns.
        /// </summary>
        [Fact]
        public void TableEditorColumnsKeepTheirKindThroughTheFile()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try
            {
                var editor = new MetaTableEditor { Mnemocode = "INVOICE_ITEMS" };
                editor.Columns.Add(new MetaGeColumnSelectBox { PropertyName = "ID_GOODS", PluginMnemocode = "GOODS", ValueField = "ID_GOODS" });
                editor.Columns.Add(new MetaGeColumnNumeric2 { PropertyName = "QUANTITY", DecimalPlaces = 3 });
                new MetaStoreXml_BL(file).Save(editor);

                var loaded = (MetaTableEditor)new MetaStoreXml_BL(file).LoadByCode("INVOICE_ITEMS", typeof(MetaTableEditor));

                var select = Assert.IsType<MetaGeColumnSelectBox>(loaded.Columns[0]);
                Assert.Equal("GOODS", select.PluginMnemocode);
                Assert.IsType<DataGridViewPopupColumn>(select.GetColumn());
                var quantity = Assert.IsType<MetaGeColumnNumeric2>(loaded.Columns[1]);
                Assert.Equal(3, ((DataGridViewNumericCell2)quantity.GetColumn().CellTemplate).DecimalPlaces);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
