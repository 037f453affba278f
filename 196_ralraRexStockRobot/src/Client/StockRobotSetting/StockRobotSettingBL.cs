using System.Collections.Generic;
using ralraRex.MetaData.Server;
using ralraRex.StockRobot.Client.StockRobotSetting.Robot;

namespace ralraRex.StockRobot.Client.StockRobotSetting
{
    /// <summary>
    /// Reads the robots of the stores (table ROBOT_SETTING).
    /// </summary>
    public class StockRobotSettingBL
    {
        private readonly SqlLoader<ROBOT_SETTING> _loader = new SqlLoader<ROBOT_SETTING>("ROBOT_SETTING", null);

        /// <summary>
        /// The robots of a store, or of all stores when idStore is null; deleted ones only when
        /// showDeleted is set.
        /// </summary>
        public List<ROBOT_SETTING> Load(long? idStore, bool showDeleted)
        {
            return _loader.GetList(
                "SELECT * FROM [ROBOT_SETTING] WHERE ({0} IS NULL OR [ID_STORE] = {0}) AND ({1} = 1 OR [DATE_DELETED] IS NULL)",
                idStore, showDeleted);
        }

        /// <summary>
        /// The robot of a store; null when the store has none.
        /// </summary>
        public ROBOT_SETTING IsRobot(long idStore)
        {
            List<ROBOT_SETTING> settings = Load(idStore, false);
            return settings.Count > 0 ? settings[0] : null;
        }
    }
}
