/*
 * Grid action that is always enabled but whose Execute does nothing, so invoking it leaves the
 * grid and the data untouched.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Data;

namespace ralraRex.Client.Core
{
    public class DisableEditClient : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {

        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }

        #endregion
    }
}
