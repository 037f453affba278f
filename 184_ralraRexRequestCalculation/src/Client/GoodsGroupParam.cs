/*
 * Keeps the selected goods group ids and, separately, their display names. The id list is what
 * ToXml writes as ID_GOODS_GROUP nodes, what FromXml rebuilds and what GetFilterString joins. The
 * name dictionary feeds only ToString and is neither filled nor cleared from XML.
 */
using System.Collections.Generic;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.Request.Calculation.Client
{
    /// <summary>
    /// Группы товаров
    /// </summary>
    public class GoodsGroupParam : IRequestParam
    {
        private Dictionary<long, string> goodsGroupDesc = new Dictionary<long, string>();
        private List<long> goodsGroup = new List<long>();

        public Dictionary<long, string> GoodsGroupDesc
        {
            get { return goodsGroupDesc; }
        }
        public List<long> GoodsGroup
        {
            get { return goodsGroup; }
            // The setter stores the caller's list itself, so later changes to that list show up
            // here.
            set { goodsGroup = value; }
        }

        #region IRequestParam Members

        public void ToXml(XmlNode root)
        {
            foreach (long i in GoodsGroup)
            {
                Utils.AddNode(root, "ID_GOODS_GROUP", i);
            }
        }

        public void FromXml(XmlNode root)
        {
            GoodsGroup.Clear();
            XmlNodeList nodes = root.SelectNodes("ID_GOODS_GROUP");
            foreach (XmlNode node in nodes)
            {
                GoodsGroup.Add(Utils.GetLong(node, "."));
            }
        }

        public string Name
        {
            get { return "Группы товаров"; }
        }

        public string ClassName
        {
            get { return "GoodsGroupParam"; }
        }

        public RequestParameterType ParamType
        {
            get { return RequestParameterType.Db; }
        }

        #endregion
        
        public override string ToString()
        {
            string s = string.Empty;
            foreach (string i in goodsGroupDesc.Values)
            {
                // Names are joined with ", " in dictionary enumeration order. With no names, or
                // only empty ones, the text becomes "Все".
                if (s == string.Empty) s = i;
                    else s = string.Format("{0}, {1}", s, i);
            }
            if (string.IsNullOrEmpty(s)) s = "Все";
            return string.Format("{0}: {1}", Name, s);
        }
        public string GetFilterString()
        {
            string s = string.Empty;
            foreach (long i in goodsGroup)
            {
                // "#0" prints each id as a whole number with at least one digit. Ids 5 and 12 give
                // "5, 12", and an empty list gives an empty string.
                if (s == string.Empty) s = string.Format("{0:#0}",i);
                else s = string.Format("{0}, {1}", s, string.Format("{0:#0}",i)); ;
            }
            return s;
        }
    }
}
