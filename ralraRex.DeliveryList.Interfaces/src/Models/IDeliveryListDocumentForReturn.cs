namespace ralraRex.DeliveryList.Interfaces.Models
{
    /// <summary>
    /// A delivered document offered for return, with the user's mark.
    /// </summary>
    public interface IDeliveryListDocumentForReturn : IDeliveryListDocument
    {
        bool IsReturn { get; set; }
    }
}
