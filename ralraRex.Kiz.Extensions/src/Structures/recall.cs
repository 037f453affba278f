/*
 * Document recall entry. recall_action_id is an int that is always written, while subject_id,
 * reason, operation_date and operation_id are strings that are omitted when null.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Отзыв документа
    /// </summary>
    [Serializable]
    public class recall
    {
        public string subject_id { get; set; }

        public int recall_action_id { get; set; }

        public string reason { get; set; }

        public string operation_date { get; set; }

        public string operation_id { get; set; }
    }
}
