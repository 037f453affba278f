using System.Xml;
using ralraRex.Invoice.Server;
using Xunit;

namespace ralraRex.Invoice.Tests
{
    public class GoodsCodeLogTests
    {
        /// <summary>
        /// The goods-code log is read by one call to GET_GOODS_CODE_LOG with the ids as one XML.
        /// </summary>
        [Fact]
        public void IdsGoToTheProcedureAsOneXmlInOrder()
        {
            XmlDocument doc = new GOODS_CODE_LOG_BL().GetDocument(new long[] { 7, 3 });
            XmlNodeList ids = doc.SelectNodes("/XML/ITEM/ID_GOODS");
            Assert.Equal(2, ids.Count);
            Assert.Equal("7", ids[0].InnerText);
            Assert.Equal("3", ids[1].InnerText);
        }
    }
}
