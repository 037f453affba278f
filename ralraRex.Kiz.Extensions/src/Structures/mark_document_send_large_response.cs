using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Ссылка для загрузки большого документа
    /// </summary>
    [Serializable]
    public class mark_document_send_large_response
    {
        public string link { get; set; }

        public string document_id { get; set; }
    }
}
