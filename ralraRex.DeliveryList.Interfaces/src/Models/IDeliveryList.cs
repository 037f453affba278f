using System;
using System.Collections.Generic;
using ralraRex.DeliveryList.Interfaces.Enums;

namespace ralraRex.DeliveryList.Interfaces.Models
{
    /// <summary>
    /// A delivery list: a courier's documents for one delivery date; it serializes itself and its
    /// items for the saving procedure.
    /// </summary>
    public interface IDeliveryList
    {
        Guid IdDeliveryList { get; set; }
        string Number { get; set; }
        DateTime DeliveryDate { get; set; }
        Guid IdCurier { get; set; }
        DeliveryListType Type { get; set; }
        DeliveryListStatus Status { get; set; }
        IList<IDeliveryListDocument> Items { get; set; }
        string Serialize();
        string SerializeItems();
    }
}
