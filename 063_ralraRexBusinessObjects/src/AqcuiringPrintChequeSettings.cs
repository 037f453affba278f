/*
 * Holds two cheque-printing flags that XmlSerializer writes under the XML type name "Value". The
 * constructor sets both flags to false explicitly, which matches the bool defaults.
 */
using System.Xml.Serialization;
using Microsoft.Win32;

namespace ralraRex.BusinessObjects
{
    [XmlType("Value")]
    public class AqcuiringPrintChequeSettings
    {
        /// <summary>
        /// Default settings constructor
        /// </summary>
        public AqcuiringPrintChequeSettings()
        {
            AllwaysShowTerminalSelectForm = false;
            HideAskBeforePrintChequeForm = false;
        }

        public bool AllwaysShowTerminalSelectForm
        {
            get;
            set;
        }

        public bool HideAskBeforePrintChequeForm
        {
            get;
            set;
        }
    }
}
