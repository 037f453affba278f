using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.Kiz.Presentations.InvoicePresentation;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.Movement.BusinessObjects;
using System.Collections;
using System.Windows.Forms;

namespace ralraRex.Movement.Client.Forms
{
    /// <summary>
    /// Расширения формы Перемещения
    /// </summary>
    public class MovementKizPresenter : KizPresenter
    {
        /// <summary>
        /// Делаем {ctor} видимым
        /// </summary>
        /// <param name="editor">Редактор</param>
        public MovementKizPresenter(TableEditorControl editor) : base(editor) { }

        /// <summary>
        /// Запуск формы управления КИЗами
        /// </summary>
        /// <param name="enabled">Флаг возможности управления</param>
        public override void Run(bool enabled)
        {
            //h нет строк перемещения
            if (Editor == null || Editor.DataGridView.RowCount <= 0)
                return;

            //i получаем строку перемещения
            var list = Editor.DataSource as IList;
            // The row index is checked against the list bounds because the grid can have rows
            // while the data source is not an IList or the current index is -1.
            var item = list != null && Editor.CurrentRowIndex >= 0 && Editor.CurrentRowIndex < list.Count
                ? list[Editor.CurrentRowIndex]
                : null;

            // Only lines flagged as marked goods have marking codes to manage; any other row type
            // is ignored.
            if (!(item is MOVEMENT_ITEM doc) || !doc.IS_KIZ)
                return;

            //i создаем валидацию
            var validationFakt = new KizItemValidationOrder(new IKizItemValidation[0]);
            // The line-level check is added before the codes attach the validation order, so every
            // code sees it.
            validationFakt.Add(new KizDisassemblingValidation(doc));

            //i основные КИЗы
            doc.Kiz.Foreach(x => x.AddValidations(validationFakt));

            //i визуализация списка
            using (var form = new GTINFormDetails(doc.Kiz, enabled, true))
            {
                if (form.ShowDialog() == DialogResult.OK)
                    Editor.DataGridView.InvalidateRow(Editor.CurrentRowIndex);

                // Validations are detached after the dialog closes, whatever its result, so the
                // codes do not keep a reference to this line's validator.
                doc.Kiz.Foreach(x => x.RemoveValidations());
            }
        }
    }
}
