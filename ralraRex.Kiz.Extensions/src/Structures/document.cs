/*
 * Serializable document record. doc_status is serialized by enum member name, while date, sender
 * and receiver stay plain strings.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Сведения о документе
    /// </summary>
    [Serializable]
    public class document
    {
        public Guid document_id { get; set; }

        public string request_id { get; set; }

        public int doc_type { get; set; }

        public doc_status_enum doc_status { get; set; }

        public string date { get; set; }

        public string sender { get; set; }

        public string receiver { get; set; }
    }
}
