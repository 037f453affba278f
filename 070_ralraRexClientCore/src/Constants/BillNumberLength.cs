/*
 * Holds XML-mapped bill-number length options: a flag for a custom length, which defaults to 12.
 */
using ralraRex.MetaData.Server;

namespace ralraRex.Client.Core.Constants
{
    public class BillNumberLength
    {
        public BillNumberLength()
        {
            CustomLength = 12;
        }

        [XmlProperty]
        public bool EnableCustomLength { get; set; }

        [XmlProperty]
        public int CustomLength { get; set; }
    }
}
