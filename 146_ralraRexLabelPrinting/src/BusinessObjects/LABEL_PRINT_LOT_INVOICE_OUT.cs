/*
 * Carries lot data for label printing. LABEL_PRINT_LOT holds a lot identifier and quantity, both
 * marked [DataProperty]. LABEL_PRINT_LOT_INVOICE_OUT adds price, document date and number, buyer
 * name and a Processed flag.
 */
using System;
using ralraRex.MetaData.Server;

namespace ralraRex.LabelPrinting.BusinessObjects
{
    public class LABEL_PRINT_LOT
    {
        private Guid id_lot_global;
        private decimal lot_quantity;

        [DataProperty]
        public Guid ID_LOT_GLOBAL
        {
            get { return id_lot_global; }
            set { id_lot_global = value; }
        }

        [DataProperty]
        public decimal QUANTITY
        {
            get { return lot_quantity; }
            set { lot_quantity = value; }
        }
    }

    /// <summary>
    /// The added properties have no [DataProperty] attribute. Only the two inherited members carry
    /// it.
    /// </summary>
    public class LABEL_PRINT_LOT_INVOICE_OUT : LABEL_PRINT_LOT
    {
        private decimal price;
        private DateTime doc_date;
        private string doc_num;
        /// <summary>
        /// Processed is a plain flag. This class never sets it.
        /// </summary>
        private bool processed;
        private string buyer_name;

        public decimal PRICE
        {
            get { return price; }
            set { price = value; }
        }

        public DateTime DOC_DATE
        {
            get { return doc_date; }
            set { doc_date = value; }
        }

        public string DOC_NUM
        {
            get { return doc_num; }
            set { doc_num = value; }
        }

        public bool Processed
        {
            get { return processed; }
            set { processed = value; }
        }

        public string BUYER_NAME
        {
            get { return buyer_name; }
            set { buyer_name = value; }
        }
    }
}
