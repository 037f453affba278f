using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Оприходование (схема 702)
    /// </summary>
    [Serializable]
    public class posting_header
    {
        public posting_header()
        {
            postings = new List<posting>();
        }

        [XmlElement]
        public List<posting> postings { get; set; }
    }
}
