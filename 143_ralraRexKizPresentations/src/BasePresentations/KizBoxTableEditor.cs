using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Kiz.Presentations.BasePresentations
{
    /// <summary>
    /// Рабочая копия строки содержимого короба для таблицы окна расформирования.
    /// </summary>
    public class KizBoxTableEditor : KizBox, ITableEditorItem
    {
        public KizBoxTableEditor(KizBox source) : base(source)
        {
        }
    }
}
