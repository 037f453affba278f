/*
 * Pairs an EncodingEnum value with display text and a code page, for lists where ToString shows
 * that text. Equality compares only the enum value, whether against another description or a bare
 * EncodingEnum. The implicit conversion lets a description stand where an EncodingEnum is
 * expected, with null becoming Default.
 */
using System;
using System.Text;

namespace ralraRex.GoodsDefect.BaseClasses
{
    public class EncodingDescription : IEquatable<EncodingEnum>
    {
        private EncodingEnum enc;
        private string description;
        private int codePage;

        public EncodingEnum Encoding
        {
            get { return enc; }
        }
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public int CodePage
        {
            get { return codePage; }
        }

        public EncodingDescription(EncodingEnum enc)
        {
            // Picks a built-in display text. Any value other than Win and DOS gets the default
            // text.
            switch (enc)
            {
                case EncodingEnum.Win:
                    Assign(enc, "Windows (cp1251)");
                    break;
                case EncodingEnum.DOS:
                    Assign(enc, "DOS (cp866)");
                    break;
                default:
                    Assign(enc, "По умолчанию");
                    break;
            }
        }

        /// <summary>
        /// Both constructors go through here, so CodePage always matches the enum value.
        /// </summary>
        private void Assign(EncodingEnum enc, string description)
        {
            this.enc = enc;
            this.codePage = GetCodePage(this.enc);
            this.description = description;
        }

        public EncodingDescription(EncodingEnum enc, string description)
        {
            Assign(enc, description);
        }

        public override string ToString()
        {
            return description;
        }

        /// <summary>
        /// A boxed EncodingEnum compares equal when it matches, so a list search with a bare enum
        /// value finds the description. Anything else falls back to reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            EncodingDescription ed = obj as EncodingDescription;
            if (ed != null)
                return this.Equals(ed.Encoding);

            if ((obj != null) && (obj is EncodingEnum))
                return this.Equals((EncodingEnum)obj);
            return base.Equals(obj);
        }

        public bool Equals(EncodingEnum other)
        {
            return this.enc == other;
        }

        public static int GetCodePage(EncodingEnum enc)
        {
            switch (enc)
            {
                case EncodingEnum.Win:
                    return 1251;
                case EncodingEnum.DOS:
                    return 866;
                default:
                    // Whatever Encoding.Default reports at run time.
                    return System.Text.Encoding.Default.CodePage;
            }
        }

        /// <summary>
        /// Returns a boxed enum value, or null. Parsing ignores case, so "dos" gives DOS. Null
        /// becomes an empty string, which Enum.Parse rejects with ArgumentException, so null yields
        /// null. Numeric strings parse even to undefined values.
        /// </summary>
        public static object GetEncodingEnum(string s)
        {
            try
            {
                return Enum.Parse(typeof(EncodingEnum), s == null ? String.Empty : s, true);
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        public static implicit operator EncodingEnum(EncodingDescription desc)
        {
            // Null converts to Default rather than throwing.
            if (desc != null)
                return desc.enc;
            return EncodingEnum.Default;
        }
    }
}
