/*
 * Holds the settings for loading one section of delimited data: whether to load it, the field
 * delimiter given as a character or a numeric code, the positions of field descriptions and data,
 * and a map from object fields to data fields. The property attributes expose these settings in a
 * property grid. Serialize and Deserialize save and restore them as XML child nodes with matching
 * names. Clone produces a copy whose map can be changed independently.
 */
using ralraRex.MetaData.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Text;

namespace ralraRex.Invoice.Client.GardeliaLoader
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SstStructureLine : ICloneable
    {
        /// <summary>
        /// Defaults are commentRef -1 and dataRef 0.
        /// </summary>
        private int commentRef = -1;
        private char delimiter = ';';
        private bool useStructure = true;
        private bool hasComment = true;
        private int dataRef = 0;
        /// <summary>
        /// A value of zero means no code is set, so ColDelimiter falls back to delimiter.
        /// </summary>
        private int delimiterCode = 0;

        /// <summary>
        /// Keys are object field names and values are data field names, as Serialize writes them.
        /// </summary>
        private Dictionary<string, string> mapList = new Dictionary<string, string>();

        /// <summary>
        /// Browsable(false) hides the map from the property grid, so it changes only through code
        /// or Deserialize.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, string> MapList
        {
            get { return mapList; }
        }


        public object Clone()
        {
            SstStructureLine result = (SstStructureLine)this.MemberwiseClone();
            // MemberwiseClone copies only the dictionary reference, so without this new dictionary
            // the clone and the original would share one map.
            result.mapList = new Dictionary<string, string>(this.mapList);
            return result;
        }

        public override string ToString()
        {
            if (!useStructure)
                return "Не используется";

            // Uses the effective delimiter, so a set code takes precedence. For example, dataRef 3
            // with code 9 gives "3, код разд: 9" followed by a tab character.
            char delimit = ColDelimiter();
            return string.Format("{0}, код разд: {1} {2}", dataRef, (int)delimit, ((char)delimit));
        }

        public void Serialize(XmlNode root)
        {
            root.AddNode("COMMENT_REF", (long)this.commentRef);
            root.AddNode("DATA_REF", (long)this.dataRef);
            root.AddNode("DELIMITER", this.delimiter.ToString());
            root.AddNode("DELIMITER_CODE", (long)this.delimiterCode);
            root.AddNode("HAS_COMMENT", this.hasComment);
            root.AddNode("USE_STRUCTURE", this.useStructure);

            // Each entry becomes its own MAP node with two children, which is the shape
            // Deserialize reads back with SelectNodes("MAP").
            foreach (KeyValuePair<string, string> kvp in this.MapList)
            {
                XmlNode nodeMap = root.AddNode("MAP");
                nodeMap.AddNode("OBJECT_FIELD", kvp.Key);
                nodeMap.AddNode("DATA_FIELD", kvp.Value);
            }
        }

        public void Deserialize(XmlNode root)
        {
            commentRef = root.GetInt("COMMENT_REF");
            dataRef = root.GetInt("DATA_REF");
            
            useStructure = root.GetBool("USE_STRUCTURE");

            this.delimiterCode = root.GetInt("DELIMITER_CODE");
            this.hasComment = root.GetBool("HAS_COMMENT");
            string del = root.GetString("DELIMITER");
            // Only the first character is kept, and a null or empty value falls back to ';'.
            this.delimiter = string.IsNullOrEmpty(del) ? ';' : del[0];

            // Clearing first makes deserializing into a used instance replace the map instead of
            // merging into it.
            this.MapList.Clear();
            var nodesMaps = root.SelectNodes("MAP");
            foreach (XmlNode nodeMap in nodesMaps)
            {
                string objFiled = nodeMap.GetString("OBJECT_FIELD");
                string datFileld = nodeMap.GetString("DATA_FIELD");
                // When a key repeats across MAP nodes, the last DATA_FIELD wins instead of Add
                // throwing.
                if (!this.MapList.ContainsKey(objFiled))
                {
                    this.MapList.Add(objFiled, string.Empty);
                }
                this.MapList[objFiled] = datFileld;
            }
        }

        [Category("Заголовок")]
        [DisplayName("Загружать эту секцию")]
        [TypeConverter(typeof(BooleanTypeConverter))]
        public bool UseStructure
        {
            get { return useStructure; }
            set { useStructure = value; }
        }

        [Category("Параметры")]
        [TypeConverter(typeof(BooleanTypeConverter))]
        [DisplayName("Загружать описания полей?")]
        [Description("Загружать описания полей?")]
        public bool HasComment
        {
            get { return hasComment; }
            set { hasComment = value; }
        }

        [DisplayName("Разделитель полей")]
        [Category("Параметры")]
        [Description("Разделитель полей, например ;")]
        public char Delimiter
        {
            get { return delimiter; }
            set { delimiter = value; }
        }

        /// <summary>
        /// When the code is nonzero, its value modulo 256 is used. For example, 59 gives ';' and
        /// 300 gives 300 % 256 = 44, which is ','.
        /// </summary>
        public char ColDelimiter()
        {
            if (delimiterCode != 0)
                return (char)(delimiterCode % 256);
            return delimiter;
        }


        [Category("Параметры")]
        [Description("Разделитель полей, имеет приоритет над [Разделитель полей]")]
        [DisplayName("Разделитель полей код")]
        public int DelimiterCode
        {
            get { return delimiterCode; }
            set { delimiterCode = value; }
        }


        [Description("Ссылка показывает где находится описание полей")]
        [Category("Параметры")]
        [DisplayName("Описание полей")]
        public int CommentRef
        {
            get { return commentRef; }
            set { commentRef = value; }
        }

        [DisplayName("Ссылка на данные")]
        [Category("Параметры")]
        [Description("Ссылка показывает где находятся данные")]
        public int DataRef
        {
            get { return dataRef; }
            set { dataRef = value; }
        }
    }
}
