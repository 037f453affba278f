/*
 * Posting document root, serialized as documents with one posting child per entry and no wrapper.
 * The list starts empty.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Оприходование (схема 702)
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class posting_header
    {
        public posting_header()
        {
            postings = new List<posting>();
        }

        [XmlElement("posting")]
        public List<posting> postings { get; set; }
    }
}
