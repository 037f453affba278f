/*
 * Posting record inside posting_header. Its constructor creates both shipper_info and an empty
 * order_details list, so neither is null after construction. order_details serializes as an
 * order_details wrapper of union elements. The int codes source, contract_type and receive_type
 * are always written, as 0 when unset.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Оприходование
    /// </summary>
    [Serializable]
    public class posting
    {
        public posting()
        {
            shipper_info = new posting_shipper_info();
            order_details = new List<posting_union>();
        }

        public string subject_id { get; set; }

        public posting_shipper_info shipper_info { get; set; }

        public int source { get; set; }

        public int contract_type { get; set; }

        public int receive_type { get; set; }

        public string contract_num { get; set; }

        public string doc_num { get; set; }

        public string doc_date { get; set; }

        public string operation_date { get; set; }

        [XmlArray("order_details"), XmlArrayItem("union")]
        public List<posting_union> order_details { get; set; }
    }
}
