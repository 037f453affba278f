namespace ralraRex.Controller {
    using System;
    using System.Collections;
    using System.Windows.Forms;
    using ralraRex.Common;

    /// <summary>
    /// Uses non-generic IList, so elements of any type are accepted and null is allowed.
    /// </summary>
    public interface IControlDataSourceAdapter
    {
        IList ControlDataSource { get; set; }
    }

    /// <summary>
    /// CurrentObject is read-only; moving through the list goes through the settable
    /// CurrentPosition, and PositionChanged lets listeners follow that.
    /// </summary>
    public interface ICurrencyManager
    {
        object CurrentObject { get; }

        int CurrentPosition { get; set; }

        event EventHandler PositionChanged;
    }

    public interface IEditingControlAdapter
    {
        /// <summary>
        /// Uses the controller's own delegate, which carries ItemEditedEventArgs rather than plain
        /// EventArgs.
        /// </summary>
        event ralraRex.Controller.ItemEditedEventHandler ItemEdited;
    }

    public interface IMenuProviderTarget
    {
        /// <summary>
        /// Takes WinForms MenuItem objects, so items come from the classic MainMenu and ContextMenu
        /// model rather than ToolStrip.
        /// </summary>
        void EmbedMenu(MenuItem[] menuItems);
    }

    /// <summary>
    /// Controller extension interface for controlling remembered items in a List based object.
    /// </summary>
    public interface IMultiSelectableAdapter : ralraRex.Controller.IControlDataSourceAdapter, ralraRex.Controller.ICurrencyManager
    {
        /// <summary>
        /// Объекты, выделенные на экране.
        /// </summary>
        object[] SelectedObjects { get; }
    }

    /// <summary>
    /// Интерфейс объекта, являющегося формой редактирования объекта с кнопками OK/Cancel.
    /// </summary>
    public interface IOkCancelForm
    {
        /// <summary>
        /// Событие нажатия кнопки OK
        /// </summary>
        event EventHandler OkClick;

        /// <summary>
        /// Событие нажатия кнопки Cancel
        /// </summary>
        event EventHandler CancelClick;
    }

    /// <summary>
    /// Интерфейс оболочки серверного бизнес-компонента
    /// </summary>
    public interface IServerBusinessLogicComponent
    {
        /// <summary>
        /// Получить пустой список объектов
        /// </summary>
        /// <returns>Пустой список объектов</returns>
        IList GetEmptyList();

        /// <summary>
        /// Получить список объектов
        /// </summary>
        /// <param name="Params">Хэш параметров запроса</param>
        /// <returns>Список объектов</returns>
        IList GetList(Hashtable Params);
    }

    /// <summary>
    /// Тип изменения элемента коллекции
    /// </summary>
    public enum ItemChangeType
    {
        /// <summary>
        /// Новый
        /// </summary>
        New,

        /// <summary>
        /// Модифицированный
        /// </summary>
        Modified,

        /// <summary>
        /// Удаленный
        /// </summary>
        Deleted
    } // Enum ItemChangeType

    /// <summary>
    /// Обработчик события изменения элемента коллекции
    /// </summary>
    public delegate void ItemEditedEventHandler(object sender, ralraRex.Controller.ItemEditedEventArgs e);

    /// <summary>
    /// Обработчик событий изменения элементов ControlDataSource
    /// </summary>
    /// <param name="obj">Измененный элемент</param>
    public delegate void ObjectEditHandler(object obj);

} // Namespace ralraRex.Controller
