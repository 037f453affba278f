/*
 * Error for one position, carrying object_id, error_code and error_desc as strings.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Ошибка по позиции
    /// </summary>
    [Serializable]
    public class receive_order_errors_notification_errors
    {
        public string object_id { get; set; }

        public string error_code { get; set; }

        public string error_desc { get; set; }
    }
}
