/*
 * Holds the list of configured goods-group sources; each Source XML element maps to one entry, and
 * the constructor starts the list empty rather than null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Structures;

namespace ralraRex.Kiz.Presentations.BioPresentations
{
    public class KizGoodsGroupInfo
    {
        #region 构造方法

        public KizGoodsGroupInfo()
        {
            Sources = new List<KizGoodsGroupSource>();
        }

        #endregion 构造方法

        #region 属性

        [XmlElement("Source")]
        public List<KizGoodsGroupSource> Sources { get; set; }

        #endregion 属性
    }
}
