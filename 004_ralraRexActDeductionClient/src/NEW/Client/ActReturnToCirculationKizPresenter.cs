/*
 * Runs the shared marking-code presenter for the current return row. For the duration of the run,
 * it adds a check that each code exists in the base document.
 */
using System;
using System.Collections;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.ActDeduction.Client.NEW.Client.ActReturnToCirculation.Validation;
namespace ralraRex.ActDeduction.Client.NEW.Client
{
	public class ActReturnToCirculationKizPresenter : KizPresenter
	{
        public ActReturnToCirculationKizPresenter(TableEditorControl editor)
            : base(editor)
        {

        }

        public override void Run(bool enabled)
        {
            // Nothing happens when there is no editor or the grid has no rows.
            if (Editor == null
                || Editor.DataGridView.RowCount == 0)
            {
                return;
            }
            var objects = Editor.DataSource as IList;
            // An out-of-range current index, or a data source that is not a list, yields no item.
            var item = (objects != null && Editor.CurrentRowIndex >= 0 && Editor.CurrentRowIndex < objects.Count)
                ? objects[Editor.CurrentRowIndex] : null;
            ACT_RETURN_TO_CIRCULATION_ITEM obj = item as ACT_RETURN_TO_CIRCULATION_ITEM;
            // Only marked return rows are handled.
            if ((obj == null) || !obj.IS_KIZ)
            {
                return;
            }
            KizItemValidationOrder validationOrder = new KizItemValidationOrder();
            validationOrder.Add(new KizNotExistsInBaseDocumentValidation(obj));
            // Validations are attached to each code just before the base run and removed right
            // after it, so they apply to this run only.
            obj.Kiz.Foreach(x => x.AddValidations(validationOrder));
            base.Run(enabled);
            obj.Kiz.Foreach(x => x.RemoveValidations());           
        }
	}
}
