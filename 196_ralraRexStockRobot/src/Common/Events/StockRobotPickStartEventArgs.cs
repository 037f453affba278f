/*
 * Carries the list of lots requested when a pick from the robot starts, along with fixed
 * description text.
 */
using System.Collections.Generic;
using System;
using ralraRex.StockRobot.Common.Interfaces;

namespace ralraRex.StockRobot.Common.Events
{
    public class StockRobotPickStartEventArgs : EventArgs
    {
        public StockRobotPickStartEventArgs(IList<ILot> orderList)
		{
            OrderList = orderList;
        }

        /// <summary>
        /// This is the same list reference passed to the constructor, so a handler that edits it
        /// edits the caller's list.
        /// </summary>
        public IList<ILot> OrderList { get; set; }

        public string Description { get { return "Выгрузка из робота начата"; } }
    }
}
