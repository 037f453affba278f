/*
 * One retail sale: the subject, the operation date and the sold entries.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Розничная продажа
    /// </summary>
    [Serializable]
    public class retail_sale
    {
        public retail_sale()
        {
            sales = new List<retail_sale_union>();
        }

        public string subject_id { get; set; }

        public string operation_date { get; set; }

        /// <summary>
        /// Entries go inside a sales wrapper, one union element each. The constructor creates the
        /// list, so it is never null on a new object.
        /// </summary>
        [XmlArray("sales"), XmlArrayItem("union")]
        public List<retail_sale_union> sales { get; set; }
    }
}
