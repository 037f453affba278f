using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Максимальный размер документа
    /// </summary>
    [Serializable]
    public class mark_doc_size_response
    {
        public int doc_size { get; set; }
    }
}
