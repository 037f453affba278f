using System;
using ralraRex.Kiz.Extensions.Structures;

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Документы, созданные по идентификатору запроса (ответ ГИС "Маркировка" на /documents/request/{id}).
    /// </summary>
    [Serializable]
    public class request_documents
    {
        public request_documents()
        {
            documents = new document[0];
        }

        public document[] documents { get; set; }
    }
}
