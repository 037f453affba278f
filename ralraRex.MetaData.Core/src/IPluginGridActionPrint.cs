using System.Collections.Generic;
using System.Drawing.Printing;
using ralraRex.MetaData.Client;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Действие печати по набору строк таблицы на заданном принтере.
    /// </summary>
    public interface IPluginGridActionPrint : IPluginGridAction
    {
        void Execute(IGridController gridController, IEnumerable<DataRowItem> items, PrinterSettings ps);
    }
}
