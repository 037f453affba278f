using System;

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Подготовленный к отправке документ: XML, его подпись, вид, размер и идентификатор запроса.
    /// </summary>
    [Serializable]
    public class mark_document_request
    {
        /// <summary>XML документа.</summary>
        public byte[] document { get; set; }

        /// <summary>Открепленная подпись XML в Base64.</summary>
        public string sign { get; set; }

        /// <summary>Номер схемы документа.</summary>
        public int doc_type { get; set; }

        /// <summary>Размер XML в байтах.</summary>
        public int doc_size { get; set; }

        public string request_id { get; set; }
    }
}
