/*
 * Plugin entry point: Execute opens PriceDesignerForm as a modal dialog and disposes it once the
 * dialog closes.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.LabelPrinting.Client.PriceDesigner
{
    public class PriceDesigner : IPluginModule
    {
        #region IPluginModule Members

        public void Execute()
        {
            using (PriceDesignerForm frm = new PriceDesignerForm())
            {
                frm.ShowDialog();
            }
        }

        #endregion

        public PriceDesigner()
        {
        }
    }
}
