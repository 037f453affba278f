namespace ralraRex.StockRobot.Client.StockRobotSetting
{
    /// <summary>
    /// The direction of a robot load: a return or an input of a new delivery (the robot's order
    /// type numbers).
    /// </summary>
    public enum TypeofMovement
    {
        Return = 0,
        Input = 1
    }
}
