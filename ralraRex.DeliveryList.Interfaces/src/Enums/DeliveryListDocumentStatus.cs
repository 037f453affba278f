namespace ralraRex.DeliveryList.Interfaces.Enums
{
    /// <summary>
    /// The state of a document in a delivery list (DELIVERY_LIST_ITEM.STATUS; 0 while it is on
    /// the way, -1 when taken out).
    /// </summary>
    public enum DeliveryListDocumentStatus
    {
        Returned = 1
    }
}
