/*
 * Opens the marking-code details dialog for the row selected in a table editor, but only when that
 * row's object is an IKizEntity with IS_KIZ set, and redraws the row after the dialog is
 * confirmed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.Inventory.Client.InventoryVed.New.BusinessObject;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.InvoicePresentation;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.Kiz.Presentations.BasePresentations;

namespace ralraRex.Inventory.Client.InventoryVed.New.Client
{
    public class InventoryKizPresenter : KizPresenter
    {
        public InventoryKizPresenter(TableEditorControl editor) : base(editor)
        {
        }

        public override void Run(bool enabled)
        {
            // An editor with no rows has nothing to show, so the method exits early.
            if (Editor == null || Editor.DataGridView.RowCount == 0)
                return;

            var list = Editor.DataSource as IList;
            // A data source that is not an IList, or an index outside it, gives a null entity,
            // which the next check turns into an early return.
            var entity = list != null && Editor.CurrentRowIndex >= 0 && Editor.CurrentRowIndex < list.Count ? list[Editor.CurrentRowIndex] : null;

            var obj = entity as IKizEntity;
            if (obj == null || !obj.IS_KIZ) return;

            using (var form = new GTINFormDetails(obj.Kiz, enabled, true))
            {
                // The row is redrawn only on OK, so cancelled edits cause no repaint.
                if (form.ShowDialog() == DialogResult.OK)
                    Editor.DataGridView.InvalidateRow(Editor.CurrentRowIndex);
            }
        }

    }
}
