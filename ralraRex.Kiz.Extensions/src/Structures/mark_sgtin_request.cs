/*
 * SGTIN list request: a mark_sgtin_filter plus optional start_from and count.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Запрос реестра SGTIN
    /// </summary>
    [Serializable]
    public class mark_sgtin_request
    {
        public mark_sgtin_filter filter { get; set; }

        public int? start_from { get; set; }

        public int? count { get; set; }
    }
}
