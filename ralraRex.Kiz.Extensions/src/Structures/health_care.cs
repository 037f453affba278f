/*
 * Serializable entry for health care issue. Unlike the other entries, order_details is a list of
 * health_care_union items, written as an "order_details" wrapper holding one "union" element per
 * item.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Выдача для медицинского применения
    /// </summary>
    [Serializable]
    public class health_care
    {
        public health_care()
        {
            order_details = new List<health_care_union>();
        }

        public string subject_id { get; set; }

        public string doc_num { get; set; }

        public string doc_date { get; set; }

        public string operation_date { get; set; }

        [XmlArray("order_details"), XmlArrayItem("union")]
        public List<health_care_union> order_details { get; set; }
    }
}
