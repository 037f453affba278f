/*
 * Sets up an XmlMapper through its XmlInvoice, runs Process on a supplier XML file that lacks one
 * mapped element, and checks the output document under /DOC/INVOICE. The temporary file is removed
 * whatever the outcome.
 */
using System.IO;
using System.Xml;
using ralraRex.GenericInvoiceLoader;
using Xunit;

namespace ralraRex.Invoice.Tests
{
    public class GenericLoaderXmlMapperTests
    {
        /// <summary>
        /// A supplier invoice that leaves out an optional element still loads: the mapped field is
        /// written empty.
        /// </summary>
        [Fact]
        public void MissingOptionalElementGivesAnEmptyField()
        {
            var mapper = new XmlMapper();
            var invoice = mapper.XmlInvoice;
            // The block path is absolute, and the collection and field paths are relative to it,
            // so Number resolves to /Invoice/Header/Number.
            invoice.BlockFormatSpec.XPath = "/Invoice";
            invoice.Collection.CollectionFormatSpec.XPath = "Header";
            RawInvoice.GetFieldByName<XmlField, XmlBlock, XmlCollection>("DOC_NUMBER", invoice).FormatSpec.XPath = "Number";
            RawInvoice.GetFieldByName<XmlField, XmlBlock, XmlCollection>("DOC_DATE", invoice).FormatSpec.XPath = "Date";
            string file = Path.GetTempFileName();
            try
            {
                // The file has a Number element but no Date element.
                File.WriteAllText(file, "<Invoice><Header><Number>N-15</Number></Header></Invoice>");

                XmlDocument doc = mapper.Process(file);

                Assert.Equal("N-15", doc.SelectSingleNode("/DOC/INVOICE/DOC_NUMBER").InnerText);
                // DOC_DATE is still written, with empty text, rather than being left out.
                Assert.Equal("", doc.SelectSingleNode("/DOC/INVOICE/DOC_DATE").InnerText);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
