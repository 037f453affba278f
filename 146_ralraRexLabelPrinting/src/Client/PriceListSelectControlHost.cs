using System.Windows.Forms;

namespace ralraRex.LabelPrinting.Client
{
    /// <summary>
    /// Puts the price list selector on the label form's tool strip.
    /// </summary>
    public class PriceListSelectControlHost : ToolStripControlHost
    {
        public PriceListSelectControlHost()
            : base(new PriceListSelect())
        {
        }

        public PriceListSelect PriceListSelect
        {
            get { return (PriceListSelect)Control; }
        }
    }
}
