namespace ralraRex.DeliveryList.Interfaces.Enums
{
    /// <summary>
    /// The kind of documents a delivery list carries: the id of their table (DELIVERY_LIST.ID_TABLE;
    /// 59 ESHOP_ORDER, 37 INTERFIRM_MOVING).
    /// </summary>
    public enum DeliveryListType
    {
        Eshop = 59,
        /// <summary>
        /// The e-shop's orders under the name their data manager gives them.
        /// </summary>
        EshopOrder = Eshop,
        InterfirmMoving = 37
    }
}
