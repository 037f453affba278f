/*
 * Converts enum values to and from display strings for designer property editing. It uses each
 * member's DescriptionAttribute when one is present and the member name otherwise. Only string is
 * accepted as the other type in either direction.
 */
using System;
using System.ComponentModel;

namespace ralraRex.LabelPrinting.Client.PriceDesigner
{
    class EnumTypeConverter : EnumConverter
    {
        private Type _enumType;

        public EnumTypeConverter(Type type)
            : base(type)
        {
            _enumType = type;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            return destType == typeof(string);
        }

        public override object ConvertTo(ITypeDescriptorContext context,
           System.Globalization.CultureInfo culture, object value, Type destType)
        {
            // Enum.GetName finds the member name for the value, and that field is looked up so its
            // attribute can be read.
            System.Reflection.FieldInfo fi = _enumType.GetField(Enum.GetName
            (_enumType, value));

            DescriptionAttribute dna =
                (DescriptionAttribute)Attribute.GetCustomAttribute(
                fi, typeof(DescriptionAttribute));
            if (dna != null)
                return dna.Description;
            // Without a description, the enum value's own ToString text is returned.
            return value.ToString();
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return srcType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext context,
           System.Globalization.CultureInfo culture, object value)
        {
            // The string is compared with each field's description, and the first match wins.
            foreach (System.Reflection.FieldInfo fi in _enumType.GetFields())
            {
                DescriptionAttribute dna =
                    (DescriptionAttribute)Attribute.GetCustomAttribute(
                    fi, typeof(DescriptionAttribute));

                if ((dna != null) && ((string)value == dna.Description))
                    return Enum.Parse(_enumType, fi.Name);
            }
            // If no description matches, the text is parsed as a member name, and Enum.Parse
            // throws when the text names no member.
            return Enum.Parse(_enumType, (string)value);
        }
    }
}
