using System.Windows.Forms;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Узел дерева метаданных: открывается двойным щелчком и даёт своё контекстное меню.
    /// </summary>
    public interface ITreeNode
    {
        ContextMenu ContextMenu { get; }

        void DoubleClick();
    }
}
