/*
 * Root documents element for retail sales.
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
    [XmlRoot("documents")]
    public class retail_sale_header
    {
        public retail_sale_header()
        {
            retail_sales = new List<retail_sale>();
        }

        /// <summary>
        /// Each sale is a repeated retail_sale element directly under the root. The list is created
        /// in the constructor.
        /// </summary>
        [XmlElement("retail_sale")]
        public List<retail_sale> retail_sales { get; set; }
    }
}
