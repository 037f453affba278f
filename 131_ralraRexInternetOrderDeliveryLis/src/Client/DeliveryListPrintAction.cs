/*
 * Grid action that is enabled only when a row is selected; its InnerExecute makes no calls.
 */
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.Gardelia;

namespace ralraRex.InternetOrderDeliveryList.Client
{
    public class DeliveryListPrintAction : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
        }

        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            return row!=null;
        }
    }
}
