using System.Xml;
using ralraRex.ImportRemains.Server;
using ralraRex.MetaData.Core;
using Xunit;

namespace ralraRex.InvoiceOut.Tests
{
    public class ImportRemainsTests
    {
        /// <summary>
        /// Saving in batches (IMPORT_REMAINS_BL.Save with progress) sends lines bgn..end, both ends
        /// included, so consecutive batches neither skip nor repeat a line.
        /// </summary>
        [Fact]
        public void BatchOfLinesIncludesBothEnds()
        {
            var items = new IMPORT_REMAINS_ITEM[4];
            for (int i = 0; i < items.Length; i++)
                items[i] = new IMPORT_REMAINS_ITEM { QUANTITY = i + 1 };
            var doc = new IMPORT_REMAINS(items);

            var xml = new XmlDocument();
            XmlNode root = Utils.AddNode(xml, "XML");
            doc.ToXmlItem(root, 1, 2);

            XmlNodeList lines = root.SelectNodes("ITEM");
            Assert.Equal(2, lines.Count);
            Assert.Equal(2m, decimal.Parse(lines[0].SelectSingleNode("QUANTITY").InnerText, System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal(3m, decimal.Parse(lines[1].SelectSingleNode("QUANTITY").InnerText, System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
