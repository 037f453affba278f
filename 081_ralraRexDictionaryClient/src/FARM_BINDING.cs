/*
 * Serializable grid item for one goods-to-farm binding. It carries the goods id and name, the farm
 * id and name, a contractor id and a quantity. FARM_BINDING_BL fills lists of these items from the
 * rows its list procedure returns.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Dictionary.Client
{
    [Serializable]
    public class FARM_BINDING : ITableEditorItem 
    {
        private long id_goods;
        private string goods_name;
        private long id_farm;
        private string farm_name;
        private long id_contractor;
        /// <summary>
        /// The quantity is a decimal, so fractional amounts keep exact precision.
        /// </summary>
        private decimal quantity;

        /// <summary>
        /// Only the goods id carries the key attribute. The farm id below is an ordinary field.
        /// </summary>
        [TableKeyField]
        public long ID_GOODS
        {
            get { return id_goods; }
            set { id_goods = value; }
        }

        [TableField]
        public string GOODS_NAME
        {
            get { return goods_name; }
            set { goods_name = value; }
        }

        [TableField]
        public long ID_FARM
        {
            get { return id_farm; }
            set { id_farm = value; }
        }

        [TableField]
        public string FARM_NAME
        {
            get { return farm_name; }
            set { farm_name = value; }
        }

        [TableField]
        public long ID_CONTRACTOR
        {
            get { return id_contractor; }
            set { id_contractor = value; }
        }

        [TableField]
        public decimal QUANTITY
        {
            get { return quantity; }
            set { quantity = value; }
        }
    }
}
