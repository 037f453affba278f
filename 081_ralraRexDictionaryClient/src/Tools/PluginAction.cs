/*
 * Abstract base of the plugin grid actions: IsEnabled decides whether an action is available for
 * the grid and row, and Execute carries it out.
 */
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Tools
{
    /// <summary>
    /// Общий родитель действий для плагинов
    /// </summary>
    public abstract class PluginAction : IPluginGridAction
    {
        public abstract void Execute(IGridController gridController, DataRow row);

        public abstract bool IsEnabled(IGridController gridController, DataRow row);
    }
}
