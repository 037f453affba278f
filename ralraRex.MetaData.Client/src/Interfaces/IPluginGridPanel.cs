using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Interfaces
{
    /// <summary>
    /// Панель подробностей формы плагина: закладка, которая показывает текущую строку списка.
    /// </summary>
    public interface IPluginGridPanel
    {
        Control Control { get; }

        /// <summary>Сменилась текущая строка row таблицы grid.</summary>
        void RefreshData(IGridController grid, DataRow row);
    }
}
