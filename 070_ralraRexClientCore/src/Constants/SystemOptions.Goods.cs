/*
 * Wraps a list of DataRowItem entries, serialized under the GOODS_GROUP XML element.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.Client.Core.Constants
{
    [Serializable]
    public class SysOptionGoodsGroupAllowEditQty
    {
        /// <summary>
        /// Never reassigned; with no setter on List, callers change items in place instead of
        /// swapping the list.
        /// </summary>
        private readonly List<DataRowItem> _list = new List<DataRowItem>();

        /// <summary>
        /// Набор групп номенклатур
        /// </summary>
        [XmlProperty("GOODS_GROUP")]
        public List<DataRowItem> List
        {
            get
            {
                return _list;
            }
        }        
    }
}
