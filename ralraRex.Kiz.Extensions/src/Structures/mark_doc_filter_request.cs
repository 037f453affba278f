/*
 * Document list request: a filter plus optional start_from and count for paging.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Запрос списка документов
    /// </summary>
    [Serializable]
    public class mark_doc_filter_request
    {
        public mark_doc_filter filter { get; set; }

        public int? start_from { get; set; }

        public int? count { get; set; }
    }
}
