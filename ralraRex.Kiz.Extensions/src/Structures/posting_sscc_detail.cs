/*
 * Posting box: an sscc plus detail lines written as repeated detail elements directly inside it.
 * The constructor creates the list empty.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Короб оприходования
    /// </summary>
    [Serializable]
    public class posting_sscc_detail
    {
        public posting_sscc_detail()
        {
            detail = new List<posting_detail>();
        }

        public string sscc { get; set; }

        [XmlElement]
        public List<posting_detail> detail { get; set; }
    }
}
