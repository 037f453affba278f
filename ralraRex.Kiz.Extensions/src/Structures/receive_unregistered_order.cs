/*
 * One receive from an unregistered participant: subject, shipper, document number and dates as
 * plain strings, plus the unit and box codes received.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Приемка от незарегистрированного участника
    /// </summary>
    [Serializable]
    public class receive_unregistered_order
    {
        public receive_unregistered_order()
        {
            // Only the holder is created here. Its sgtin and sscc lists start null, so callers
            // must create them before adding codes.
            order_details = new sgtin_sscc_list();
        }

        public string subject_id { get; set; }

        public string shipper_id { get; set; }

        public string doc_num { get; set; }

        public string doc_date { get; set; }

        public string operation_date { get; set; }

        public sgtin_sscc_list order_details { get; set; }
    }
}
