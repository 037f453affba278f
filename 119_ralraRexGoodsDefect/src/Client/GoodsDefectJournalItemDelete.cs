/*
 * Deletes all rows selected in the goods defect grid from GOODS_DEFECT, matched by their global
 * GUID, after a single confirmation. It then moves the cursor to the next row and restores that
 * selection after reloading the grid.
 */
using System;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace ralraRex.GoodsDefect.Client
{
    //Удаление выделенных товаров из журнала документов
    public class GoodsDefectJournalItemDelete : DefectJournalBaseAction, IPluginGridAction
    {
        #region IPluginGridAction Members

        // удаление выделенных записей с последующим переходом на следующую запись
        public override void Execute(IGridController gridController, DataRow row)
        {
            long rowId;
            DialogResult res = MessageBox.Show("Удалить запись?", "Внимание", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (res == DialogResult.Yes)
            {
                // One open connection serves the whole loop and no transaction wraps it, so if one
                // delete throws, rows deleted before it stay deleted and finally still closes the
                // connection.
                m_cn.Open();
                try
                {
                    SqlCommand command;
                    foreach (DataRow selectedRow in gridController.SelectedRows())
                    {
                        command = new SqlCommand("Delete From GOODS_DEFECT where ID_GOODS_DEFECT_GLOBAL = @ID_GOODS_DEFECT_GLOBAL", m_cn);
                        // A DBNull id is bound as Guid.Empty rather than left null.
                        command.Parameters.AddWithValue("@ID_GOODS_DEFECT_GLOBAL",
                            selectedRow["ID_GOODS_DEFECT_GLOBAL"] is DBNull ? Guid.Empty : (Guid)selectedRow["ID_GOODS_DEFECT_GLOBAL"]);
                        command.ExecuteNonQuery();
                        command.Dispose();
                    }
                }
                finally
                {
                    m_cn.Close();
                }
            }
            try
            {
                // The next row's id is captured before RefreshData rebuilds the grid and is then
                // reselected; this runs even when the user answered No.
                gridController.NextItem();
                rowId = gridController.RowId();
                gridController.RefreshData();
                gridController.SelectRowById(rowId);
            }
            catch (Exception)
            {
                // If navigation or reselection throws, the grid is just reloaded without restoring
                // a selection.
                gridController.RefreshData();
            }
        }

        // доступно для удаления только если есть лицензия
        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            return (row != null) && (LicenseChecker.TryModuleLicensed(LicensedModules.GoodsDefect));
        }

        #endregion
    }
}
