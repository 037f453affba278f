/*
 * Receiver details for an unregistered shipment, holding only the receiver_inn object.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Сведения о получателе
    /// </summary>
    [Serializable]
    public class move_unregistered_order_receiver_info
    {
        public move_unregistered_order_receiver_inn receiver_inn { get; set; }
    }
}
