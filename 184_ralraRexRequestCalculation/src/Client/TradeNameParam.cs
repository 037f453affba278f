/*
 * Mirrors GoodsGroupParam for trade marks. The id list is written as ID_TRADE_NAME nodes, rebuilt
 * by FromXml and joined by GetFilterString, while the separate name dictionary feeds only
 * ToString. Unlike GoodsGroupParam, the list has no setter, so it can only be changed through the
 * list returned by TradeName.
 */
using System.Collections.Generic;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.Request.Calculation.Client
{
    /// <summary>
    /// Торговые марки
    /// </summary>
    public class TradeNameParam : IRequestParam
    {
        private Dictionary<long, string> tradeNameDesc = new Dictionary<long, string>();
        private List<long> tradeName = new List<long>();

        public Dictionary<long, string> TradeNameDesc
        {
            get { return tradeNameDesc; }
        }
        public List<long> TradeName
        {
            get { return tradeName; }
        }

        #region IRequestParam Members

        public void ToXml(XmlNode root)
        {
            foreach (long i in TradeName)
            {
                Utils.AddNode(root, "ID_TRADE_NAME", i);
            }
        }

        public void FromXml(XmlNode root)
        {
            // Clearing first means a load replaces the ids. The name dictionary is left untouched,
            // so names from before a load can still be displayed.
            TradeName.Clear();
            XmlNodeList nodes = root.SelectNodes("ID_TRADE_NAME");
            foreach (XmlNode node in nodes)
            {
                TradeName.Add(Utils.GetLong(node, "."));
            }
        }

        public string Name
        {
            get { return "Торговвые марки"; }
        }

        public string ClassName
        {
            get { return "TradeNameParam"; }
        }

        public RequestParameterType ParamType
        {
            get { return RequestParameterType.Db; }
        }

        #endregion

        public override string ToString()
        {
            string s = string.Empty;
            foreach (string i in tradeNameDesc.Values)
            {
                if (s == string.Empty) s = i;
                else s = string.Format("{0}, {1}", s, i);
            }
            // With no names, or only empty ones, the text shows "Все".
            if (string.IsNullOrEmpty(s)) s = "Все";
            return string.Format("{0}: {1}", Name, s);
        }

        public string GetFilterString()
        {
            string s = string.Empty;
            foreach (long i in tradeName)
            {
                // Each id is printed as a whole number: ids 7 and 30 give "7, 30", and an empty
                // list gives an empty string.
                if (s == string.Empty) s = string.Format("{0:#0}", i);
                else s = string.Format("{0}, {1}", s, string.Format("{0:#0}", i)); ;
            }
            return s;
        }
    }
}
