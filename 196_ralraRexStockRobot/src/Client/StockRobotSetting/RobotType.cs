namespace ralraRex.StockRobot.Client.StockRobotSetting
{
    /// <summary>
    /// The kind of a store's robot (ROBOT_SETTING.TYPE holds the name). The protocol robots are
    /// ROWA, Consis, Dispenser and Newico; the others mark stores kept as robot stores without a
    /// device exchange.
    /// </summary>
    public enum RobotType
    {
        ROWA,
        Consis,
        Dispenser,
        Newico,
        Calculating,
        Zebra,
        SIMPLE,
        GOODS_LIST_ONLY_QUANTITY,
        Scanner
    }
}
