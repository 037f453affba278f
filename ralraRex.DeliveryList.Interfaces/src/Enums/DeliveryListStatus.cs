namespace ralraRex.DeliveryList.Interfaces.Enums
{
    /// <summary>
    /// The state of a delivery list (DELIVERY_LIST.STATUS; a deleted list has -1).
    /// </summary>
    public enum DeliveryListStatus
    {
        Opened = 0,
        /// <summary>
        /// An open list under the name the list form reads it by.
        /// </summary>
        Open = Opened,
        IsReturning = 1
    }
}
