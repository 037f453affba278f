/*
 * Settings row for a store's robot, mapped through the TableKeyField and TableField attributes:
 * network address, port, login, timeouts and device numbers.
 */
using System;
using ralraRex.MetaData.Core;

namespace ralraRex.StockRobot.Client.StockRobotSetting.Robot
{
    /// <summary>
    /// A robot of a store: how it is reached and how long its answers are waited for.
    /// </summary>
    public class ROBOT_SETTING
    {
        [TableKeyField]
        public Guid ID_ROBOT_SETTING { get; set; }

        [TableField]
        public long ID_STORE { get; set; }

        [TableField]
        public long ID_STORE_RETURN { get; set; }

        [TableField]
        public string TYPE { get; set; }

        /// <summary>
        /// DNS and IP_ADDRESS are both kept, with USE_IP stored beside them as a flag.
        /// </summary>
        [TableField]
        public string DNS { get; set; }

        [TableField]
        public string IP_ADDRESS { get; set; }

        [TableField]
        public bool USE_IP { get; set; }

        [TableField]
        public int PORT { get; set; }

        /// <summary>
        /// The three timeouts are plain numbers, and no unit is fixed here.
        /// </summary>
        [TableField]
        public long TIMEOUT_DIAG { get; set; }

        [TableField]
        public long TIMEOUT_STOCK { get; set; }

        [TableField]
        public long TIMEOUT_UNLOAD { get; set; }

        [TableField]
        public string LOGIN { get; set; }

        [TableField]
        public string PASSWORD { get; set; }

        [TableField]
        public int ROBOT_ID { get; set; }

        [TableField]
        public int STORAGE_ID { get; set; }

        /// <summary>
        /// This field is nullable, so a row may have no deletion date at all.
        /// </summary>
        [TableField]
        public DateTime? DATE_DELETED { get; set; }
    }
}
