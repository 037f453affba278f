/*
 * Processing result for one operation: its id, the outcome, a comment and any error entries.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Результат обработки документа
    /// </summary>
    [Serializable]
    public class result
    {
        public result()
        {
            errors = new List<result_error>();
        }

        public string operation_id { get; set; }

        public operation_result_type_enum operation_result { get; set; }

        public string operation_comment { get; set; }

        /// <summary>
        /// Errors appear as repeated errors elements with no wrapper, and an empty list writes none
        /// of them.
        /// </summary>
        [XmlElement]
        public List<result_error> errors { get; set; }
    }
}
