/*
 * One prescription dispensing record: subject, document number, series and dates, all kept as
 * strings with no checks.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Отпуск по рецепту
    /// </summary>
    [Serializable]
    public class recipe
    {
        public recipe()
        {
            order_details = new List<recipe_union>();
        }

        public string subject_id { get; set; }

        public string operation_date { get; set; }

        public string doc_num { get; set; }

        public string doc_series { get; set; }

        public string doc_date { get; set; }

        /// <summary>
        /// XmlArray and XmlArrayItem give an order_details wrapper with one union element per
        /// entry, unlike the wrapper-less lists elsewhere.
        /// </summary>
        [XmlArray("order_details"), XmlArrayItem("union")]
        public List<recipe_union> order_details { get; set; }
    }
}
