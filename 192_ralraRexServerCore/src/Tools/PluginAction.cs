/*
 * Abstract base for grid plugin actions: subclasses decide per row whether the action is enabled
 * and what it does.
 */
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Server.Core.Tools
{
    public abstract class PluginAction : IPluginGridAction
    {
        public abstract void Execute(IGridController gridController, DataRow row);

        public abstract bool IsEnabled(IGridController gridController, DataRow row);
    }
}
