/*
 * Keeps the add action enabled in every grid state, whatever the controller holds and even when no
 * row is passed.
 */
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.WholesaleBid.Data;
using ralraRex.WholesaleBid.Data.Interfaces;

namespace ralraRex.WholesaleBid.Actions
{
    public partial class BidAddAction : IPluginGridAction
    {
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}
