/*
 * Holds one goods record: name, dosage, cure form, substance, an external code and name, and a
 * goods id. Every property carries the TableField attribute and only reads or writes its private
 * backing field, with no validation, trimming or conversion, so any value, including null or empty
 * strings, is kept as given.
 */
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.YaroslavlPharmReference
{
    public class YAROSLAVL_GOODS
    {
        /// <summary>
        /// Until assigned, the string fields stay null.
        /// </summary>
        string goodsName;
        string dosage;
        string cureFormName;
        string substanceName;
        /// <summary>
        /// As long values, externalCode and idGoods start at 0 on a new instance, so 0 cannot be
        /// told apart from a code that was never set.
        /// </summary>
        long externalCode;
        string externalName;
        long idGoods;

        [TableField]
        public string GOODS_NAME
        {
            get { return goodsName; }
            set { goodsName = value; }
        }

        [TableField]
        public string DOSAGE
        {
            get
            {
                return dosage;
            }
            set
            {
                dosage = value;
            }
        }

        [TableField]
        public string CURE_FORM_NAME
        {
            get
            {
                return cureFormName;
            }
            set
            {
                cureFormName = value;
            }
        }

        [TableField]
        public string SUBSTANCE_NAME
        {
            get
            {
                return substanceName;
            }
            set
            {
                substanceName = value;
            }
        }

        [TableField]
        public long EXTERNAL_CODE
        {
            get
            {
                return externalCode;
            }
            set
            {
                externalCode = value;
            }
        }

        [TableField]
        public string EXTERNAL_NAME
        {
            get
            {
                return externalName;
            }
            set
            {
                externalName = value;
            }
        }

        [TableField]
        public long ID_GOODS
        {
            get
            {
                return idGoods;
            }
            set
            {
                idGoods = value;
            }
        }
    }
}
