/*
 * One processing error: the object it concerns, an error code and a description, all as strings.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Ошибка обработки
    /// </summary>
    [Serializable]
    public class result_error
    {
        public string object_id { get; set; }

        public string error_code { get; set; }

        public string error_desc { get; set; }
    }
}
