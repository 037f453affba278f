using System;
using ralraRex.MetaData.Core;

namespace ralraRex.StockRobot.Newico
{
    /// <summary>
    /// A lot given out by the robot, as saved with the picked order.
    /// </summary>
    public class ROBOT_LOT
    {
        [TableField]
        public Guid ID_LOT_GLOBAL { get; set; }

        [TableField]
        public string BAR_CODE { get; set; }

        [TableField]
        public string GOODS_CODE { get; set; }

        [TableField]
        public string INTERNAL_BARCODE { get; set; }

        [TableField]
        public string KIZ { get; set; }

        [TableField]
        public int QUANTITY { get; set; }

        /// <summary>
        /// The pack was given out by its marking code (KIZ) rather than by the lot's barcode.
        /// </summary>
        public bool IsKiz
        {
            get { return !string.IsNullOrEmpty(KIZ); }
        }
    }
}
