using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Отзыв документа
    /// </summary>
    [Serializable]
    public class recall_header
    {
        public recall_header()
        {
            recalls = new List<recall>();
        }

        [XmlElement]
        public List<recall> recalls { get; set; }
    }
}
