namespace ralraRex.StockRobot.Common.Enum
{
    /// <seealso>
    ///    <cref>QuantityResultType</cref>
    /// </seealso>
    public enum QuantityResultType 
    {   
        /// <summary>
        /// Valid marks a quantity the robot answered; NotConnected and Timeout mark no answer.
        /// </summary>
        NotConnected = 0,
        Valid = 2, 
        Timeout = 1
    }
}
