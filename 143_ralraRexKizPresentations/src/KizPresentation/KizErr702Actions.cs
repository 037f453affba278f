/*
 * Grid actions for the 702 error list. The abstract base shares one edit flow for Add, Copy and
 * Edit: it builds or loads the entity, shows KizErr702Form, and on OK saves the entity and
 * refreshes the grid. Delete and Restore call the matching KIZ_ERR_702_BL method for the current
 * row and then refresh that row. The DELETED column decides which of the two is enabled.
 */
using System;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.Kiz.Presentations.KizPresentation
{
    public class KizErr702Actions
    {
        public abstract class KizErr702BaseAction : IPluginGridAction
        {
            private readonly EEditMode _mode;

            protected KizErr702BaseAction(EEditMode mode)
            {
                this._mode = mode;
            }

            public bool IsEnabled(IGridController grid, System.Data.DataRow row)
            {
                // Add works with no selection; Copy and Edit need both a grid and a row.
                return _mode == EEditMode.Add || (grid != null && row != null);
            }

            public void Execute(IGridController grid, System.Data.DataRow row)
            {
                using (var form = new KizErr702Form())
                {
                    var loader = new KIZ_ERR_702_BL();
                    Guid id = grid.RowGuid();
                    // Add starts from a new entity with a fresh id; Copy and Edit load the current
                    // row's record.
                    KIZ_ERR_702 entity = _mode == EEditMode.Add ? new KIZ_ERR_702 {ID_KIZ_ERR_702_GLOBAL = Guid.NewGuid()} : loader.Load(id);
                    if (_mode == EEditMode.Copy)
                    {
                        // The copy gets a new id so that the saved copy carries a different id
                        // from its source.
                        entity.ID_KIZ_ERR_702_GLOBAL = Guid.NewGuid();
                    }
                    form.ObjectToControl(entity);
                    // Only Edit gets the editing caption; Add and Copy share the new-record
                    // caption.
                    form.Text = _mode == EEditMode.Edit ? "Редактирование ошибки для 702 схемы" : "Новая ошибка для 702 схемы";

                    if (form.ShowDialog() != DialogResult.OK) return;
                    entity = form.ControlToObject();
                    loader.Save(entity);
                    // An edit keeps the same id, so only that row is refreshed. Added or copied
                    // records carry new ids, so the whole data set is reloaded.
                    if (_mode == EEditMode.Edit)
                    {
                        grid.RefreshRow(id);
                    }
                    else
                    {
                        grid.RefreshData();
                    }
                }
            }
        }

        public class KizErr702AddAction : KizErr702BaseAction
        {
            public KizErr702AddAction() : base(EEditMode.Add) { }
        }

        public class KizErr702CopyAction : KizErr702BaseAction
        {
            public KizErr702CopyAction() : base(EEditMode.Copy) { }
        }

        public class KizErr702EditAction : KizErr702BaseAction
        {
            public KizErr702EditAction() : base(EEditMode.Edit) { }
        }
        public class KizErr702DeleteAction : IPluginGridAction
        {
            public bool IsEnabled(IGridController grid, System.Data.DataRow row)
            {
                // Enabled only while DELETED is null, so Delete and Restore are never both offered
                // for the same row.
                return grid != null && row != null && row["DELETED"] == DBNull.Value;
            }

            public void Execute(IGridController grid, System.Data.DataRow row) 
            {
                var id = grid.RowGuid();
                new KIZ_ERR_702_BL().Delete(id);
                grid.RefreshRow(id);
            }
        }

        public class KizErr702RestoreAction : IPluginGridAction
        {
            public bool IsEnabled(IGridController grid, System.Data.DataRow row)
            {
                return grid != null && row != null && row["DELETED"] != DBNull.Value;
            }

            public void Execute(IGridController grid, System.Data.DataRow row) 
            {
                var id = grid.RowGuid();
                new KIZ_ERR_702_BL().Restore(id);
                grid.RefreshRow(id);
            }
        }
    }
}
