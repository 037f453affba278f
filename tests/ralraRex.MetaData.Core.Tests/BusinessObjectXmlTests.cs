/*
 * Checks that ACCOUNT.ToXml writes one child element per field under the given node, in SQL-style
 * text formats. Values that were never set still get an element, and the Utils getters read the
 * written text back.
 */
using System;
using System.Xml;
using ralraRex.Accounting.BusinessObjects;
using Xunit;

namespace ralraRex.MetaData.Core.Tests
{
    public class BusinessObjectXmlTests
    {
        [Fact]
        public void AccountToXmlWritesEveryFieldInSqlFormats()
        {
            var account = new ACCOUNT
            {
                ID_ACCOUNT = 42,
                ID_ACCOUNT_GLOBAL = "A-1",
                DATE = new DateTime(2024, 3, 5, 14, 7, 9, 120),
                MNEMOCODE = null,
                ID_STORE = 7
            };
            var doc = new XmlDocument();
            XmlNode root = Utils.AddNode(doc, "XML");

            account.ToXml(doc, root);

            Assert.Equal("42", root.SelectSingleNode("ID_ACCOUNT").InnerText);
            Assert.Equal("A-1", root.SelectSingleNode("ID_ACCOUNT_GLOBAL").InnerText);
            // The time 14:07:09 with 120 ms is written as T14:07:09.120, always with three
            // millisecond digits.
            Assert.Equal("2024-03-05T14:07:09.120", root.SelectSingleNode("DATE").InnerText);
            // Unset values still get their element, empty: a null string and DateTime.MinValue.
            Assert.Equal("", root.SelectSingleNode("MNEMOCODE").InnerText);
            Assert.Equal("", root.SelectSingleNode("PAYMENT_DATE").InnerText);
            // Seventeen elements: one for each ACCOUNT field, set or not.
            Assert.Equal(17, root.ChildNodes.Count);
            // What ToXml wrote reads back through the XML getters.
            Assert.Equal(account.DATE, Utils.GetDate(root, "DATE"));
            // The numeric id reads back as a long.
            Assert.Equal(7L, root.GetLong("ID_STORE"));
        }
    }
}
