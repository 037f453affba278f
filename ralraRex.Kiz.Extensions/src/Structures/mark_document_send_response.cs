using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Идентификатор отправленного документа
    /// </summary>
    [Serializable]
    public class mark_document_send_response
    {
        public string document_id { get; set; }
    }
}
