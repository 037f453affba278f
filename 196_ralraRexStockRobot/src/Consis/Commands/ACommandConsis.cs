/*
 * Command with message id 'A'. It carries an order number, an output number, a priority, a user
 * code, and a list of records. Each record holds a barcode, a quantity and an indicator.
 */
using System.Collections.Generic;
using ralraRex.StockRobot.Common.Data.Base;
using ralraRex.StockRobot.Common.Enum;

namespace ralraRex.StockRobot.Consis.Commands
{
    public class ACommandConsis : BaseCommand
    {
        public int OrderNumber { get; set; }

        public int OutputNumber { get; set; }

        public ACommandPriority Priority { get; set; }

        public string UserCode { get; set; }

        public List<ACommandRecordConsis> Records { get; set; }

        /// <summary>
        /// The defaults are Medium priority, an empty user code and an empty record list. A command
        /// built without records therefore still has a non-null list.
        /// </summary>
        public ACommandConsis()
        {
            MessageId = 'A';
            Priority = ACommandPriority.Medium;
            UserCode = string.Empty;
            Records = new List<ACommandRecordConsis>();
        }
    }

    public class ACommandRecordConsis
    {
        public string Barcode { get; set; }

        public int Quantity { get; set; }

        public int Indicator { get; set; }

        /// <summary>
        /// A new record has an empty barcode and zero for both the quantity and the indicator.
        /// </summary>
        public ACommandRecordConsis()
        {
            Barcode = string.Empty;
            Quantity = 0;
            Indicator = 0;
        }
    }
}
