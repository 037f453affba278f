/*
 * Marker action for the Custom system group, found by class name among the grid's actions; Execute
 * does nothing and IsEnabled is always true.
 */
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using System.Data;
using ralraRex.Dictionary.Client.Contractor.Actions;

namespace ralraRex.Dictionary.Client.Contractor.Actions
{
    public class DisableEditCustomGroup : IPluginGridAction
    {
        public void Execute( IGridController gridController, DataRow row )
        {
        }

        public bool IsEnabled( IGridController gridController, DataRow row )
        {
            return true;
        }
    }
}
