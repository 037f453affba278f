/*
 * Wraps a DirectPrinterType for display, using the enum member name as the caption, and treats
 * wrappers of the same type as equal.
 */
using System;

namespace ralraRex.LabelPrinting.BusinessObjects
{
    public class DirectPrinterTypeDescription
    {
        private DirectPrinterType directPrinterType;

        public DirectPrinterType DirectPrinterType
        {
            get { return directPrinterType; }
        }

        public string Description
        {
            // No lookup table is involved: the text is Enum.ToString, so a numeric value without a
            // member still prints as its digits.
            get { return directPrinterType.ToString(); }
        }

        public DirectPrinterTypeDescription(DirectPrinterType directPrinterType)
        {
            this.directPrinterType = directPrinterType;
        }

        public override string ToString()
        {
            return Description;
        }

        public override bool Equals(object obj)
        {
            DirectPrinterTypeDescription description = obj as DirectPrinterTypeDescription;
            if (description != null)
            {
                return description.directPrinterType == directPrinterType;
            }
            else
            {
                return base.Equals(obj);
            }
        }
    }
}
