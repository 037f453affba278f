using System.Windows.Forms;

namespace ralraRex.CommonEx.Widgets
{
    /// <summary>
    /// Виджет рабочего места: элемент, который окно виджетов (WidgetsPluginModule) показывает
    /// на своей закладке. Сборки виджетов загружаются в базу задачей сервера обновлений
    /// (таблица WIDGETS).
    /// </summary>
    public interface IWidget
    {
        Control Control { get; }

        /// <summary>Перечитывает данные виджета.</summary>
        void RefreshData();
    }
}
