/*
 * Holds a filter's query parameters and stores them in XML as a ParamList of MetaParameter
 * elements after the base fields. Unlike SerializeList, no type attribute is written, so every
 * parameter reads back as a plain MetaParameter. List order is kept in both directions.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Фильтр таблицы: его параметры запроса. Значения параметров даёт компонент фильтра
    /// (IDataSourceFilterValues) в порядке списка.
    /// </summary>
    [Serializable]
    public class MetaFilter : MetaBaseObject
    {
        private List<MetaParameter> paramList = new List<MetaParameter>();

        public List<MetaParameter> ParamList
        {
            get { return paramList; }
            set { paramList = value ?? new List<MetaParameter>(); }
        }

        public override void Serialize(XmlNode node)
        {
            base.Serialize(node);
            XmlNode list = Utils.AddNode(node, "ParamList");
            foreach (MetaParameter param in paramList)
                param.Serialize(Utils.AddNode(list, "MetaParameter"));
        }

        public override void Deserialize(XmlNode node)
        {
            base.Deserialize(node);
            // Cleared first, so a second read replaces the parameters instead of appending to
            // them.
            paramList.Clear();
            XmlNodeList nodes = node.SelectNodes("ParamList/MetaParameter");
            if (nodes == null)
                return;
            foreach (XmlNode paramNode in nodes)
            {
                MetaParameter param = new MetaParameter();
                param.Deserialize(paramNode);
                paramList.Add(param);
            }
        }
    }
}
