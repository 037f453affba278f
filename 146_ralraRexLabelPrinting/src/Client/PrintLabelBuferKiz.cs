/*
 * Prints from the same buffer as PrintLabelBufer but passes true to the inherited Execute, and is
 * enabled only when some buffer entry has a true value.
 */
using System.Linq;

using ralraRex.MetaData.Core;

namespace ralraRex.LabelPrinting.Client
{
    public class PrintLabelBuferKiz : PrintLabelBufer
    {
        public override void Execute(IGridController gridController, System.Data.DataRow row)
        {
            Execute(gridController, null, null, true);
        }

        public override bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            var enabled = LabelBuffer.Instance.Buffer.Any(a => a.Value);
            return enabled;
        }
    }
}
