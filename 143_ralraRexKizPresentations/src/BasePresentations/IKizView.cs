namespace ralraRex.Kiz.Presentations.BasePresentations
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    using ralraRex.Kiz.Extensions.Markings;
    using ralraRex.MetaData.Core.MetaGe;

    /// <summary>
    /// Режим вывода
    /// </summary>
    public enum EKizBoxListMode
    {
        /// <summary>
        /// Коды
        /// </summary>
        Items,

        /// <summary>
        /// Коробки
        /// </summary>
        Boxes,

        /// <summary>
        /// Все
        /// </summary>
        All,

        // Синонимы: только коды, только коробки, коды и коробки.
        OnlyItems = Items,
        OnlyBoxes = Boxes,
        ItemsAndBoxes = All
    }

    /// <summary>
    /// Contract for screens that show marking entities in a grid, with a separate control for the
    /// box barcode.
    /// </summary>
    public interface IKizView<T> where T : class, IKizEntity
    {
        /// <summary>
        /// View 
        /// </summary>
        TableEditorControl ItemsView { get; }

        /// <summary>
        /// View коробки
        /// </summary>
        Control BarcodeView { get; }

        /// <summary>
        /// Items
        /// </summary>
        IList<T> Items { get; }
    }
}
