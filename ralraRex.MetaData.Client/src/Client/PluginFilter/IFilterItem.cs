using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Client.PluginFilter
{
    /// <summary>
    /// Условие фильтра формы плагина: элемент ввода и параметры запроса таблицы, которые он задаёт.
    /// </summary>
    public interface IFilterItem
    {
        /// <summary>Подпись условия.</summary>
        string Text { get; }

        /// <summary>Элемент ввода.</summary>
        Control Control { get; }

        /// <summary>Передаёт значение условия в параметры таблицы.</summary>
        void Apply(IGridController grid);

        /// <summary>Очищает значение.</summary>
        void Clear();
    }
}
