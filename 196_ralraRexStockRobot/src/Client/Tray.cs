using System;
using ralraRex.MetaData.Core;

namespace ralraRex.StockRobot.Client
{
    /// <summary>
    /// A tray of a store's robot where picked packs are given out (ID_TRAY_RS is its number at the
    /// robot), possibly linked to a cash register (ID_KKM_TRAY).
    /// </summary>
    [Serializable]
    public class Tray
    {
        [TableField("ID_TRAY")]
        public int ID_Tray { get; set; }

        [TableField]
        public int ID_STORE { get; set; }

        [TableField]
        public int ID_TRAY_RS { get; set; }

        [TableField]
        public int ID_KKM_TRAY { get; set; }

        [TableField]
        public string DESCRIPTION { get; set; }

        [TableField]
        public bool IS_DEFAULT { get; set; }

        [TableField]
        public DateTime? DATE_DELETED { get; set; }
    }
}
