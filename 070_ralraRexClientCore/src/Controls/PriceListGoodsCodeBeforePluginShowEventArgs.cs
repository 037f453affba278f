/*
 * Carries a PriceListGoodsCodeSelectWrapper in cancelable event arguments, so a handler can read
 * it through SelectWrapper and set the inherited Cancel flag.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.CommonEx.Controls;
using ralraRex.Client.Core.BusinessObjects;

namespace ralraRex.Client.Core.Controls
{
    public class PriceListGoodsCodeBeforePluginShowEventArgs : CancelEventArgs
    {
        private PriceListGoodsCodeSelectWrapper selectWrapper;
        public PriceListGoodsCodeSelectWrapper SelectWrapper
        {
            get { return selectWrapper; }
        }

        public PriceListGoodsCodeBeforePluginShowEventArgs(PriceListGoodsCodeSelectWrapper selectWrapper)
            :base()
        {
            // The reference is stored as given without a null check, so SelectWrapper can return
            // null.
            this.selectWrapper = selectWrapper;
        }
    }
}
