/*
 * Root documents element for processing receipts. Each result is a repeated result element, and
 * the list starts empty.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Квитанция о результате обработки
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class result_header
    {
        public result_header()
        {
            results = new List<result>();
        }

        [XmlElement("result")]
        public List<result> results { get; set; }
    }
}
