using System;
using ralraRex.MetaData.Server;

namespace ralraRex.StockRobot.Common.Data.Business
{
    /// <summary>
    /// One robot pick record; the XmlProperty names match the database column names.
    /// </summary>
    public class RobotPickOrders
    {
        private DateTime pickDate;

        private Guid idLot;

        private Int32 idCashRegister;

        private decimal quantity;

        private Guid idChequeGlobal;

        /// <summary>
        /// Gets or sets the PICK_DATE.
        /// </summary>
        [XmlPropertyAttribute("PICK_DATE")]
        public DateTime PICK_DATE
        {
            get { return this.pickDate; }
            set { this.pickDate = value; }
        }
        
        /// <summary>
        /// Gets or sets the ID_LOT.
        /// </summary>
        [XmlPropertyAttribute("ID_LOT")]
        public Guid ID_LOT
        {
            get { return this.idLot; }
            set { this.idLot = value; }
        }
        /// <summary>
        /// Gets or sets the ID_CASH_REGISTER.
        /// </summary>
        [XmlPropertyAttribute("ID_CASH_REGISTER")]
        public Int32 ID_CASH_REGISTER
        {
            get { return this.idCashRegister; }
            set { this.idCashRegister = value; }
        }
        /// <summary>
        /// Gets or sets the QUANTITY.
        /// </summary>
        [XmlPropertyAttribute("QUANTITY")]
        public decimal Quantity
        {
            get { return this.quantity; }
            set { this.quantity = value; }
        }
        /// <summary>
        /// Gets or sets the ID_CHEQUE_GLOBAL.
        /// </summary>
        [XmlPropertyAttribute("ID_CHEQUE_GLOBAL")]
        public Guid ID_CHEQUE_GLOBAL
        {
            get { return this.idChequeGlobal; }
            set { this.idChequeGlobal = value; }
        }  
    }
}
