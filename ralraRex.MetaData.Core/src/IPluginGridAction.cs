using System.Data;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Действие таблицы формы плагина (кнопка или пункт меню). Таблица спрашивает IsEnabled для
    /// текущей строки, чтобы включить кнопку, и вызывает Execute по нажатию.
    /// </summary>
    public interface IPluginGridAction
    {
        void Execute(IGridController gridController, DataRow row);

        bool IsEnabled(IGridController gridController, DataRow row);
    }
}
