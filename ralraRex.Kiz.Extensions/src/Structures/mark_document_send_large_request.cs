/*
 * Serializable request for a large document: an int type, a sign, a request id and a hash_sum.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Отправка большого документа
    /// </summary>
    [Serializable]
    public class mark_document_send_large_request
    {
        public int doc_type { get; set; }

        public string sign { get; set; }

        public string request_id { get; set; }

        public string hash_sum { get; set; }
    }
}
