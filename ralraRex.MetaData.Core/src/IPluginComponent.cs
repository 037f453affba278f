using System.Windows.Forms;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Компонент формы плагина (панель фильтра, дерево групп и т.п.), описанный в метаданных
    /// MetaComponent.
    /// </summary>
    public interface IPluginComponent
    {
        /// <summary>
        /// Элемент управления, который форма размещает у себя.
        /// </summary>
        Control Control { get; }

        MetaComponent MetaComponent { get; }

        /// <summary>
        /// Компонент допускает пустую (минимальную) дату в своих параметрах.
        /// </summary>
        bool UseMinDate { get; }

        void Initialize(IPluginForm pluginForm, MetaComponent metaComponent);

        /// <summary>
        /// Правка параметров компонента, хранимых в метаданных.
        /// </summary>
        void EditParameters(MetaComponent metaComponent);

        void RefreshData();
    }
}
