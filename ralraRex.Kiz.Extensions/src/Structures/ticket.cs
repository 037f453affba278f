using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Квитанция о результате обработки документа
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class ticket
    {
        public ticket()
        {
            results = new List<result>();
        }

        [XmlElement("result")]
        public List<result> results { get; set; }

        /// <summary>
        /// Результаты квитанции в виде ответа на отправленный документ.
        /// </summary>
        public result_header ToResult()
        {
            var header = new result_header();
            if (results != null)
                header.results.AddRange(results);
            return header;
        }
    }
}
