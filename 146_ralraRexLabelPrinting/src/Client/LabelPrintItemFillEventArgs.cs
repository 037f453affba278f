/*
 * Carries the LABEL_PRINT_ITEM given to the constructor; Item cannot be reassigned from outside.
 */
using ralraRex.LabelPrinting.BusinessObjects;

namespace ralraRex.LabelPrinting.Client
{
    public class LabelPrintItemFillEventArgs
    {
        public LabelPrintItemFillEventArgs(LABEL_PRINT_ITEM item)
        {
            Item = item;
        }

        public LABEL_PRINT_ITEM Item { get; private set; }
    }
}
