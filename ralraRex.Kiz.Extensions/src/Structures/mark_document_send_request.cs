/*
 * Serializable send request made of three strings: document, sign and request_id.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Отправка документа
    /// </summary>
    [Serializable]
    public class mark_document_send_request
    {
        public string document { get; set; }

        public string sign { get; set; }

        public string request_id { get; set; }
    }
}
