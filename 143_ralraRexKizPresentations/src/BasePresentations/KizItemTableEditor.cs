using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Kiz.Presentations.BasePresentations
{
    /// <summary>
    /// Рабочая копия КИЗ для таблицы окна сканирования: правки не касаются КИЗ документа, пока
    /// окно не закрыто по OK.
    /// </summary>
    public class KizItemTableEditor : KizItem, ITableEditorItem
    {
        public KizItemTableEditor(KizItem source) : base(source)
        {
        }
    }
}
