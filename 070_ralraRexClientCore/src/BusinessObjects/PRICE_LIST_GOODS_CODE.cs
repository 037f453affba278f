/*
 * Plain data holder linking a contractor, one of its price lists and a goods code with the goods
 * and producer names. It is filled either through the property setters after the parameterless
 * constructor, or in one step from a DataRow whose column names match the property names. No
 * property checks its value.
 */
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.Client.Core.BusinessObjects
{
    public class PRICE_LIST_GOODS_CODE
    {
        /// <summary>
        /// Backing fields start at zero or null and change only through the matching property
        /// setters.
        /// </summary>
        private long id_contractor;
        private string contractor_name;
        private long id_price_list;
        private string price_list_name;
        private string goods_code;
        private string goods_name;
        private string producer_name;

        public long ID_CONTRACTOR
        {
            get
            {
                return id_contractor;
            }
            set
            {
                this.id_contractor = value;
            }
        }

        public string CONTRACTOR_NAME
        {
            get
            {
                return contractor_name;
            }
            set
            {
                this.contractor_name = value;
            }
        }

        public long ID_PRICE_LIST
        {
            get
            {
                return id_price_list;
            }
            set
            {
                this.id_price_list = value;
            }
        }

        public string PRICE_LIST_NAME
        {
            get
            {
                return price_list_name;
            }
            set
            {
                this.price_list_name = value;
            }
        }

        public string GOODS_CODE
        {
            get
            {
                return goods_code;
            }
            set
            {
                this.goods_code = value;
            }
        }

        public string GOODS_NAME
        {
            get
            {
                return goods_name;
            }
            set
            {
                this.goods_name = value;
            }
        }

        public string PRODUCER_NAME
        {
            get
            {
                return producer_name;
            }
            set
            {
                this.producer_name = value;
            }
        }

        /// <summary>
        /// Leaves every field at its default so callers can set the properties one by one.
        /// </summary>
        public PRICE_LIST_GOODS_CODE()
        {

        }
        /// <summary>
        /// Reads seven columns by name with the GetString and GetLong row helpers. The row must
        /// carry columns with exactly these names. The assignment order does not matter, because no
        /// setter depends on another property.
        /// </summary>
        public PRICE_LIST_GOODS_CODE(DataRow row)
        {
            this.CONTRACTOR_NAME = row.GetString("CONTRACTOR_NAME");
            this.GOODS_CODE = row.GetString("GOODS_CODE");
            this.GOODS_NAME = row.GetString("GOODS_NAME");
            // Both identifiers are read as long, so the source columns must hold whole-number
            // values.
            this.ID_CONTRACTOR = row.GetLong("ID_CONTRACTOR");
            this.ID_PRICE_LIST = row.GetLong("ID_PRICE_LIST");
            this.PRICE_LIST_NAME = row.GetString("PRICE_LIST_NAME");
            this.PRODUCER_NAME = row.GetString("PRODUCER_NAME");
        }
    }
}
