using System.Xml;
using ralraRex.Invoice.BusinessObjects;
using Xunit;

namespace ralraRex.Invoice.Tests
{
    public class InvoiceXmlTests
    {
        /// <summary>
        /// An invoice with no base document keeps no base reference through ToXml and FromXml.
        /// </summary>
        [Fact]
        public void MissingBaseDocumentStaysNullOnTheRoundTrip()
        {
            var doc = new XmlDocument();
            XmlNode root = doc.AppendChild(doc.CreateElement("INVOICE"));
            new INVOICE().ToXml(root);
            var copy = new INVOICE();
            copy.FromXml(root);
            Assert.Null(copy.ID_DOC_BASE_GLOBAL);
            Assert.Null(copy.ID_TABLE_DATA_BASE);
        }
    }
}
