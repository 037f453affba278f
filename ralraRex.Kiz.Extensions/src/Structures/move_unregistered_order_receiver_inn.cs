/*
 * Receiver identity with ul and fl members, and a null member is not written when serialized.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// ИНН получателя
    /// </summary>
    [Serializable]
    public class move_unregistered_order_receiver_inn
    {
        public move_unregistered_order_ul ul { get; set; }

        public move_unregistered_order_fl fl { get; set; }
    }
}
