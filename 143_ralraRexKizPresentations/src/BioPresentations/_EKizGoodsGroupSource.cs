/*
 * Describes one configurable goods-group source and maps source enum values to display names.
 * KizGoodsGroupSource carries the value, ordering index and use flag as XML attributes and sorts
 * by index; its Name comes from a lazily filled dictionary in _EKizGoodsGroupSource. GetNames
 * builds a default list with one entry per enum member, indexed in field order and all disabled.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Structures;

namespace ralraRex.Kiz.Presentations.BioPresentations
{
    [Serializable]
    [DataContract]
    public class KizGoodsGroupSource : IComparable<KizGoodsGroupSource>
    {
        #region 方法

        public int CompareTo(KizGoodsGroupSource other)
        {
            return Index.CompareTo(other.Index);
        }

        public override string ToString()
        {
            return Name;
        }

        #endregion 方法

        #region 属性

        [DataMember]
        [XmlAttribute("value")]
        public EKizGoodsGroupSource Source { get; set; }

        [XmlAttribute("index")]
        [DataMember]
        public int Index { get; set; }

        [DataMember]
        [XmlAttribute("use")]
        public bool Use { get; set; }

        /// <summary>
        /// Throws KeyNotFoundException if Source is not a declared member of the enum.
        /// </summary>
        [XmlIgnore]
        public string Name => _EKizGoodsGroupSource.GetName(Source);

        #endregion 属性
    }

    public static class _EKizGoodsGroupSource
    {
        #region 字段

        /// <summary>
        /// Filled once on the first GetName call and read for every call after that.
        /// </summary>
        private static readonly Dictionary<EKizGoodsGroupSource, string> Names = new Dictionary<EKizGoodsGroupSource, string>();

        #endregion 字段

        #region 方法

        private static void FillNames()
        {
            foreach (var field in typeof(EKizGoodsGroupSource).GetFields())
            {
                if (field.IsSpecialName)
                {
                    continue;
                }
                var code = field.Name;
                // Parsing the field's own name always finds its member, and ignoring case does not
                // change the match.
                Enum.TryParse(code, true, out EKizGoodsGroupSource value);
                // Members that share a numeric value keep the name of the first field seen.
                if (!Names.ContainsKey(value))
                {
                    foreach (var attribute in field.GetCustomAttributes(true))
                    {
                        if (attribute is System.ComponentModel.DescriptionAttribute descriptionAttribute)
                        {
                            // A blank description keeps the field name; only the first
                            // DescriptionAttribute is considered.
                            if (string.IsNullOrWhiteSpace(descriptionAttribute.Description))
                            {
                                break;
                            }
                            code = descriptionAttribute.Description;
                            break;
                        }
                    }
                    Names.Add(value, code);
                }
            }
        }

        public static string GetName(EKizGoodsGroupSource value)
        {
            lock (Names)
            {
                // The empty check and the fill happen under the lock, so only one caller fills the
                // dictionary.
                if (Names.Count == 0)
                {
                    FillNames();
                }
            }
            return Names[value];
        }

        public static List<KizGoodsGroupSource> GetNames()
        {
            var index = 0;
            var sources = new List<KizGoodsGroupSource>();
            foreach (var field in typeof(EKizGoodsGroupSource).GetFields())
            {
                if (field.IsSpecialName)
                {
                    continue;
                }
                // Indexes run 0, 1, 2… in the order GetFields returns the members, and every entry
                // starts with Use false.
                Enum.TryParse(field.Name, true, out EKizGoodsGroupSource value);
                sources.Add(new KizGoodsGroupSource
                {
                    Source = value,
                    Index = index++,
                    Use = false
                });
            }
            return sources;
        }

        #endregion 方法
    }
}
