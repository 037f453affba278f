/*
 * Root documents element for prescription dispensing records. Each record is a repeated recipe
 * element, and the list starts empty rather than null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Отпуск по рецепту
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class recipe_header
    {
        public recipe_header()
        {
            recipes = new List<recipe>();
        }

        [XmlElement("recipe")]
        public List<recipe> recipes { get; set; }
    }
}
