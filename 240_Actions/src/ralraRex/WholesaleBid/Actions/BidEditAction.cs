/*
 * Enables editing only when a current row is passed; with a null row the action stays disabled.
 */
using System.Data;

using ralraRex.MetaData.Core;

namespace ralraRex.WholesaleBid.Actions
{
    public partial class BidEditAction : IPluginGridAction
    {
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return (row != null);
        }
    }
}
