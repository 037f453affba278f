/*
 * Carries the result of a finished pick from the robot to event handlers: the order number, the
 * lots that were ordered, the lots actually picked, and a result type.
 */
using System.Collections.Generic;
using ralraRex.StockRobot.Common.Enum;
using ralraRex.StockRobot.Common.Interfaces;

namespace ralraRex.StockRobot.Common.Events
{
    public class StockRobotPickCompleteEventArgs : System.EventArgs
    {
        public StockRobotPickCompleteEventArgs(int orderNumber, List<ILot> orderList, List<ILot> pickedList, PickOrderResultType resultType)
        {
            OrderList = orderList;
            ResultType = resultType;
            PickedList = pickedList;
            OrderNumber = orderNumber;
        }

        /// <summary>
        /// Only the constructor can set the order number. The two lists keep the references the
        /// caller passed in, and any code can replace them later.
        /// </summary>
        public int OrderNumber { get; private set; }

        public List<ILot> OrderList { get; set; }

        public PickOrderResultType ResultType { get; set; }

        /// <summary>
        /// This is fixed text, the same for every instance. It does not change with ResultType, so
        /// a failed pick has the same description as a successful one.
        /// </summary>
        public string Description { get { return "Выгрузка из робота завершена"; } }

        public List<ILot> PickedList { get; set; }
    }
}
