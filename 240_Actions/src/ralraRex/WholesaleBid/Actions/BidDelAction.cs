/*
 * Enables deletion only when a current row is passed; a null row disables the action.
 */
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.WholesaleBid.Actions
{
    public partial class BidDelAction : IPluginGridAction
    {
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }
}
