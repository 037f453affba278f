/*
 * Saves a KIZ_ERR_NOTIFY with one role and one document type into an XML element through ToXml. It
 * then loads a new object from that same element and compares the two.
 */
using System;
using System.Xml;
using ralraRex.Kiz.ErrorNotify.BusinessObject;
using Xunit;

namespace ralraRex.Kiz.ErrorNotify.Tests
{
    public class KizErrNotifyXmlTests
    {
        [Fact]
        public void NotifySavedAsXmlReadsBackWithRolesAndDocumentTypes()
        {
            var role = Guid.NewGuid();
            // ERR_TEXT holds only spaces.
            var notify = new KIZ_ERR_NOTIFY(Guid.NewGuid()) { NAME = "Ошибка 702", ERR_TEXT = "  ", ERR_CODE = "702" };
            notify.ROLES.Add(new KIZ_ERR_NOTIFY_2_USER_ROLE { ID_ROLE = role });
            notify.KIZ_DOCS.Add(new KIZ_ERR_NOTIFY_2_KIZ_DOC { ID_TABLE_DATA = 42 });

            var doc = new XmlDocument();
            var node = doc.AppendChild(doc.CreateElement("KIZ_ERR_NOTIFY"));
            notify.ToXml(node);
            var read = new KIZ_ERR_NOTIFY(node);

            Assert.Equal(notify.ID_KIZ_ERR_NOTIFY_GLOBAL, read.ID_KIZ_ERR_NOTIFY_GLOBAL);
            Assert.Equal("Ошибка 702", read.NAME);
            Assert.Equal("702", read.ERR_CODE);
            // An ERR_TEXT of only whitespace is left out of the XML entirely.
            Assert.Null(node.SelectSingleNode("ERR_TEXT"));
            Assert.Equal(role, Assert.Single(read.ROLES).ID_ROLE);
            // The loaded role link carries its parent's global ID.
            Assert.Equal(notify.ID_KIZ_ERR_NOTIFY_GLOBAL, read.ROLES[0].ID_KIZ_ERR_NOTIFY_GLOBAL);
            Assert.Equal(42, Assert.Single(read.KIZ_DOCS).ID_TABLE_DATA);
        }
    }
}
