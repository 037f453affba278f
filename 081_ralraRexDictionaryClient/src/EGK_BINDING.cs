/*
 * Serializable record that pairs a goods item with an EGK entry, along with names for both, a
 * contractor id and a quantity. Each value lives in a private backing field behind a plain get/set
 * property. Attributes tag every property as either a table key or a table field.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Dictionary.Client
{
    /// <summary>
    /// Таблица соответсвия номенкулатуры и ЕГК
    /// </summary>
    [Serializable]
    public class EGK_BINDING : ITableEditorItem
    {
        private Int64 id_goods;
        /// <summary>
        /// ID_GOODS is the only property marked TableKeyField, so the goods id identifies the
        /// record, while the other five properties are plain TableField columns.
        /// </summary>
        [TableKeyField]
        public Int64 ID_GOODS
        {
            get { return id_goods; }
            set { id_goods = value; }
        }

        private String goods_name;
        [TableField]
        public String GOODS_NAME
        {
            get { return goods_name; }
            set { goods_name = value; }
        }

        private Int64 id_egk;
        [TableField]
        public Int64 ID_EGK
        {
            get { return id_egk; }
            set { id_egk = value; }
        }

        private String egk_name;
        [TableField]
        public String EGK_NAME
        {
            get { return egk_name; }
            set { egk_name = value; }
        }

        private Int64 id_contractor;
        [TableField]
        public Int64 ID_CONTRACTOR
        {
            get { return id_contractor; }
            set { id_contractor = value; }
        }

        private decimal quantity;
        [TableField]
        public decimal QUANTITY
        {
            get { return quantity; }
            set { quantity = value; }
        }
    }
}
