namespace ralraRex.Kiz.Presentations.BasePresentations
{
    using System.Collections;
    using System.Windows.Forms;

    using ralraRex.Kiz.Extensions.Markings;
    using ralraRex.Kiz.Presentations.InvoicePresentation;
    using ralraRex.MetaData.Core.MetaGe;

    /// <summary>
    /// Управление КИЗами текущей строки таблицы документа (кнопка КИЗ панели поиска). Наследник
    /// задает свою обработку строки; здесь - список КИЗ маркированной строки.
    /// </summary>
    public class KizPresenter
    {
        public KizPresenter(TableEditorControl editor)
        {
            Editor = editor;
        }

        /// <summary>
        /// Таблица строк документа.
        /// </summary>
        public TableEditorControl Editor { get; private set; }

        /// <summary>
        /// Открывает КИЗы текущей маркированной строки; enabled - их можно менять. Строка
        /// перерисовывается, если форма закрыта по ОК.
        /// </summary>
        public virtual void Run(bool enabled)
        {
            if (Editor == null || Editor.DataGridView.RowCount <= 0)
                return;

            var list = Editor.DataSource as IList;
            var item = list != null && Editor.CurrentRowIndex >= 0 && Editor.CurrentRowIndex < list.Count
                ? list[Editor.CurrentRowIndex]
                : null;

            var entity = item as ISimpleKizEntity;
            if (entity == null || !entity.IS_KIZ)
                return;

            using (var form = new GTINFormDetails(entity.Kiz, enabled, true))
            {
                if (form.ShowDialog() == DialogResult.OK)
                    Editor.DataGridView.InvalidateRow(Editor.CurrentRowIndex);
            }
        }
    }
}
