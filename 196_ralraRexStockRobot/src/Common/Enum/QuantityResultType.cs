namespace ralraRex.StockRobot.Common.Enum
{
    /// <seealso>
    ///    <cref>QuantityResultType</cref>
    /// </seealso>
    public enum QuantityResultType 
    {   
        /// <summary>
        /// NotConnected and Valid share value 0, so comparing values cannot tell them apart.
        /// </summary>
        NotConnected = 0,
        Valid = 0, 
        Timeout = 1
    }
}
