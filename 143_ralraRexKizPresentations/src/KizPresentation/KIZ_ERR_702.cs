/*
 * Plain entity whose three properties ToXml writes as child nodes of the given node;
 * KIZ_ERR_702_BL.Save wraps them in XML/ROW before sending.
 */
using System;
using System.Xml;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Kiz.Presentations.KizPresentation
{
    public class KIZ_ERR_702
    {
        public Guid ID_KIZ_ERR_702_GLOBAL { get; set; }
        public string TEMPLATE { get; set; }
        public bool IS_FULL_FIT { get; set; }
        public virtual void ToXml(XmlNode root)
        {
            Kz.Xml.AddNode(root, "ID_KIZ_ERR_702_GLOBAL", ID_KIZ_ERR_702_GLOBAL);
            Kz.Xml.AddNode(root, "TEMPLATE", TEMPLATE);
            Kz.Xml.AddNode(root, "IS_FULL_FIT", IS_FULL_FIT);
        }
    }
}
