using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Отпуск по рецепту
    /// </summary>
    [Serializable]
    public class recipe_header
    {
        public recipe_header()
        {
            recipes = new List<recipe>();
        }

        [XmlElement]
        public List<recipe> recipes { get; set; }
    }
}
