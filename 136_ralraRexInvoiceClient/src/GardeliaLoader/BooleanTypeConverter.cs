/*
 * Shows booleans as the words "Да" (true) and "Нет" (false) instead of the base BooleanConverter
 * text, and reads those words back.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace ralraRex.Invoice.Client.GardeliaLoader
{
    public class BooleanTypeConverter : BooleanConverter
    {
        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            // The destination type is not checked, and value must be a bool or the cast throws.
            if (!(bool)value)
            {
                return "Нет";
            }
            return "Да";
        }

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // Only the exact text "Да" gives true; null or any other string gives false.
            return (string)value == "Да" ? true : false;
        }
    }
}
