using System.Data;
using System.Xml;
using ralraRex.ExpandedRangeImport.BusinessObjects;
using Xunit;

namespace ralraRex.PartsD.Tests
{
    public class ExpandedRangeImportTests
    {
        /// <summary>
        /// The import reads a source row through the table's CreateRow and writes it as a DATA node
        /// of the packet sent to the table's save procedure.
        /// </summary>
        [Fact]
        public void AtcRowGoesFromSourceReaderIntoPacketNode()
        {
            var source = new DataTable();
            source.Columns.Add("ATCNx", typeof(int));
            source.Columns.Add("ATCNmR", typeof(string));
            source.Columns.Add("ATCCode", typeof(string));
            source.Rows.Add(7, "Анальгетики", "N02");
            TableForImport table = new EXT_DCT_ATC();
            var doc = new XmlDocument();
            XmlNode data = doc.AppendChild(doc.CreateElement("XML")).AppendChild(doc.CreateElement("DATA"));

            using (IDataReader reader = source.CreateDataReader())
            {
                reader.Read();
                TableRowForImport row = table.CreateRow();
                row.FromReader(reader);
                row.ToXml(data);
            }

            Assert.Equal("USP_EXT_DCT_ATC_IMPORT_SAVE", table.ImportProcName());
            Assert.Equal("<DATA><ATCNX>7</ATCNX><ATC_NAME>Анальгетики</ATC_NAME><ATC_CODE>N02</ATC_CODE><ID_ATS_CLASSIFIER /></DATA>",
                         data.OuterXml);
        }
    }
}
