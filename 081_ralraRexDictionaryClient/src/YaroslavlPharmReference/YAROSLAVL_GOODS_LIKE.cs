/*
 * Holds one row of a goods name search: GOODS_NAME, DOSAGE, CURE_FORM_NAME, SUBSTANCE_NAME and
 * CODE. Each value sits in a private field behind a get/set property marked [TableField], and
 * YAROSLAVL_GOODS_LIKE_BL's SqlLoader builds lists of this type from a result table.
 */
using ralraRex.MetaData.Core;
using System.Collections.Generic;

namespace ralraRex.Dictionary.Client.YaroslavlPharmReference
{
    public class YAROSLAVL_GOODS_LIKE
    {
        private string goodsName;
        [TableField]
        public string GOODS_NAME
        {
            get { return this.goodsName; }
            set { this.goodsName = value; }
        }

        private string dosage;
        [TableField]
        public string DOSAGE
        {
            get { return this.dosage; }
            set { this.dosage = value; }
        }

        private string cureFormName;
        [TableField]
        public string CURE_FORM_NAME
        {
            get { return this.cureFormName; }
            set { this.cureFormName = value; }
        }

        private string substanceName;
        [TableField]
        public string SUBSTANCE_NAME
        {
            get { return this.substanceName; }
            set { this.substanceName = value; }
        }

        /// <summary>
        /// CODE is a non-nullable long, so a new instance holds 0 until the value is set.
        /// </summary>
        private long code;
        [TableField]
        public long CODE
        {
            get { return code; }
            set { code = value; }
        }
    }
}
