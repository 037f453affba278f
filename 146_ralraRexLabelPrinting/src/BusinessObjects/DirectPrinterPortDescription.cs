/*
 * Wraps a DirectPrinterPort for display, using the enum's own member name as its caption, and
 * compares wrappers by the port they hold.
 */
using System;

namespace ralraRex.LabelPrinting.BusinessObjects
{
    public class DirectPrinterPortDescription
    {
        private DirectPrinterPort directPrinterPort;

        public DirectPrinterPort DirectPrinterPort
        {
            get { return directPrinterPort; }
        }

        /// <summary>
        /// Computed from the enum name on each read, so every value has text. A value with no named
        /// member shows as its number.
        /// </summary>
        public string Description
        {
            get { return directPrinterPort.ToString(); }
        }

        public DirectPrinterPortDescription(DirectPrinterPort directPrinterPort)
        {
            this.directPrinterPort = directPrinterPort;
        }

        public override string ToString()
        {
            return Description;
        }

        public override bool Equals(object obj)
        {
            DirectPrinterPortDescription description = obj as DirectPrinterPortDescription;
            if (description != null)
            {
                return description.directPrinterPort == directPrinterPort;
            }
            else
            {
                return base.Equals(obj);
            }
        }
    }
}
