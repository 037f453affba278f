/*
 * Opens the act-return edit form from a grid, reuses a form that is already open when the same
 * document is edited again, and refreshes the grid when the form closes. Edit stores the grid in a
 * field and looks for an existing form. If it finds none, it creates, initializes, registers and
 * shows a new one with OnFormClosed attached. That handler unlocks the document, then reloads the
 * grid and reselects the row. CheckSelectedDocumentState is a static helper that the action
 * classes use to enable their commands by document state.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.Interfaces;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using EEditMode = ralraRex.MetaData.Core.EEditMode;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.ActReturn.Client
{
    public class ActionManager
    {
        /// <summary>
        /// Grid passed to the most recent Edit call; OnFormClosed uses whatever grid was last
        /// stored here.
        /// </summary>
        private IGridController gr;

        public void Edit(IGridController grid, EEditMode editMode, string xmlLoggerContext, DataRow row)
        {
            gr = grid;
            var actReturnId = grid.RowId(row);
            // When a matching form is found it is brought to the front and no second form is
            // created.
            var form = FindForm(editMode, actReturnId);
            if (form != null)
            {
                form.Activate();
                return;
            }
            form = new ActReturnEdit();
            form.Initialize(grid, actReturnId, editMode, xmlLoggerContext);

            AppManager.RegisterForm(form, string.Empty);
            form.FormClosed += OnFormClosed;
            form.Show();
        }

        private ActReturnEdit FindForm(EEditMode editMode, long rowId)
        {
            // Add, Copy, or an id of zero or less returns null, so Edit always opens a fresh form;
            // only Edit of a positive id searches the open child forms.
            if (editMode != EEditMode.Edit)
                return null;

            if (rowId <= 0)
                return null;

            return
                (ActReturnEdit)
                AppManager.FindChildForm(
                    f =>
                    {
                        // Matches only forms whose exact type is ActReturnEdit (subclasses
                        // excluded) and whose loaded document has the same id.
                        if (f.GetType() != typeof (ActReturnEdit))
                            return false;

                        var item = (ActReturnEdit)f;

                        if (item.EditItem.ID_ACT_RETURN_TO_CONTRACTOR != rowId)
                            return false;

                        return true;
                    });
        }

        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            var item = (ActReturnEdit)sender;
            item.Unlock(item.EditItem.ID_ACT_RETURN_TO_CONTRACTOR);
            // Unlock runs before this check, so the document is released even when the grid's
            // plugin form is gone; refresh and reselect by id run only while the grid is alive.
            if (GridController.IsNullOrPluginFormDisposed(gr)) return;
            ((GridController)gr).RefreshData();
            ((GridController)gr).SelectRow(new DataRowItem(item.EditItem.ID_ACT_RETURN_TO_CONTRACTOR, Guid.Empty, string.Empty, string.Empty));
        }

        #region DocumentState Check

        public static Boolean CheckSelectedDocumentState(DataRow row, EDocumentState state)
        {
            // A null row returns false, so actions relying on this helper stay disabled when
            // nothing is selected.
            if (row == null)
                return false;

            // The state is parsed from the row's DOCUMENT_STATE text through DocumentState and
            // compared with the requested enum value.
            var documentState =
                new DocumentState(Utils.GetString(row, "DOCUMENT_STATE")).State;
            return documentState == state;
        }

        #endregion

    }
}
