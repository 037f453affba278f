/*
 * Grid actions for defect journals and their detail rows; each one decides through IsEnabled
 * whether it can run and does its work in Execute. Add and Edit hand the row to a journal
 * controller and refresh the grid. The detail actions work on the database directly through the
 * SqlConnection that DefectJournalBaseAction builds from the DataService_BL connection string.
 * Each detail action opens that shared connection, runs its commands and closes it in a finally
 * block, so Execute must not be entered again while a call is still running on the same instance.
 * Add and Edit are gated on the sales module licence.
 */
using System;
using System.Data;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.GoodsDefect.BusinessObjects;
using System.Windows.Forms;
using ralraRex.MetaData.Server;
using System.Data.SqlClient;
using System.Text;


namespace ralraRex.GoodsDefect.Client
{
    /// <summary>
    ///  ласс DefectJournalBaseAction
    /// </summary>
    public class DefectJournalBaseAction : IPluginGridAction
    {

        /// <summary>
        /// One connection per action instance, opened and closed inside each Execute and shared by
        /// all of that instance's commands.
        /// </summary>
        protected SqlConnection m_cn;

        protected DataService_BL m_dataService = new DataService_BL();

        /// <summary>
        /// Only builds the connection object; nothing is opened until an Execute runs.
        /// </summary>
        public DefectJournalBaseAction()
        {

            m_cn = new SqlConnection(m_dataService.ConnectionString);

        }

        /// <summary>
        /// Default no-op Execute and always-true IsEnabled for subclasses that do not override
        /// them.
        /// </summary>
        public virtual void Execute(IGridController gridController, DataRow row)
        {
        }

        public virtual bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }

    /// <summary>
    ///  ласс DefectJournalTemplateAdd
    /// </summary>
    public class DefectJournalTemplateAdd : DefectJournalBaseAction, IPluginGridAction
    {
        /// <summary>
        /// Explicit implementation: because the class lists IPluginGridAction again, calls through
        /// the interface reach this method, while calls through the class type still reach the
        /// base's empty Execute and always-true IsEnabled.
        /// </summary>
        void IPluginGridAction.Execute(IGridController gridController, DataRow row)
        {
            DefectJournalTemplateController defectJournalController = new DefectJournalTemplateController(gridController);
            // Unlike DefectJournalAdd, no RefreshData follows the edit.
            defectJournalController.Edit(new DataRowItem(gridController, row), EEditMode.Add);
        }

        bool IPluginGridAction.IsEnabled(IGridController gridController, DataRow row)
        {

            if (!LicenseChecker.TryModuleLicensed(LicensedModules.SalesModule))
                return false;
            return true;
        }
    }




    /// <summary>
    ///  ласс DefectJournalAdd
    /// </summary>
    public class DefectJournalAdd : DefectJournalBaseAction, IPluginGridAction
    {

        public override void Execute(IGridController gridController, DataRow row)
        {
            DefectJournalController defectJournalController = new DefectJournalController(gridController);
            defectJournalController.Edit(new DataRowItem(gridController, row), EEditMode.Add);
            // Refreshed after the editor returns so that a new journal appears in the grid.
            gridController.RefreshData();
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {

            if (!LicenseChecker.TryModuleLicensed(LicensedModules.SalesModule))
                return false;
            return true;

        }
    }

    /// <summary>
    ///  ласс DefectJournalEdit
    /// </summary>
    public class DefectJournalEdit : DefectJournalBaseAction, IPluginGridAction
    {

        public override void Execute(IGridController gridController, DataRow row)
        {
            DefectJournalController defectJournalController = new DefectJournalController(gridController);
            defectJournalController.Edit(new DataRowItem(gridController, row), EEditMode.Edit);
            gridController.RefreshData();
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Edit needs a selected row as well as the licence, whereas Add needs only the
            // licence.
            return row != null && LicenseChecker.TryModuleLicensed(LicensedModules.SalesModule);


        }
    }

    /// <summary>
    ///  ласс DefectJournalProc
    /// </summary>
    public class DefectJournalProc : IPluginGridAction
    {

        public void Execute(IGridController gridController, DataRow row)
        {
            DefectJournalController defectJournalController = new DefectJournalController(gridController);
        }



        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled only for a selected row whose DOCUMENT_STATE is exactly SAVE.
            return row != null && Utils.GetString(row, "DOCUMENT_STATE") == "SAVE";
        }
    }
    /// <summary>
    ///  ласс DefectJournalDetailAdd
    /// </summary>
    public class DefectJournalDetailAdd : DefectJournalBaseAction, IPluginGridAction
    {
        /// <summary>
        /// Rebuilds the detail rows of the journal selected in the form's first grid, all in one
        /// transaction. It deletes the existing details, reads the journal's DEFECT_SETTINGS XML
        /// and passes the id and that XML to USP_FILL_DEFECT_JOURNAL_DETAIL. If any step throws,
        /// Commit is never reached and the finally closes the connection, which rolls the pending
        /// transaction back, so the old details remain.
        /// </summary>
        public override void Execute(IGridController gridController, DataRow row)
        {


            try
            {
                // Taken from the first grid controller's first selected item, not from the row
                // argument; this string form is reused for both SQL parameters and for int.Parse.
                string ID_DEFECT_JOURNAL = ((PluginFormView)(gridController.PluginForm)).GridControllers[0].SelectedDataRowItems[0].Id.ToString();

                //row processing
                SqlCommand cmDelete = new SqlCommand("Delete From DEFECT_JOURNAL_DETAIL where ID_DEFECT_JOURNAL = @ID_DEFECT_JOURNAL", m_cn);
                cmDelete.Parameters.AddWithValue("@ID_DEFECT_JOURNAL", ID_DEFECT_JOURNAL);
                m_cn.Open();
                SqlTransaction tran = m_cn.BeginTransaction();
                cmDelete.Transaction = tran;
                cmDelete.ExecuteNonQuery();
                cmDelete.Dispose();

                //fill data
                cmDelete = new SqlCommand("Select DEFECT_SETTINGS From DEFECT_JOURNAL where ID_DEFECT_JOURNAL = @ID_DEFECT_JOURNAL", m_cn, tran);
                cmDelete.Parameters.AddWithValue("@ID_DEFECT_JOURNAL", ID_DEFECT_JOURNAL);
                if (m_cn.State == System.Data.ConnectionState.Closed)
                    m_cn.Open();
                string xmlData = cmDelete.ExecuteScalar().ToString();
                cmDelete.Dispose();

                SqlCommand command = new SqlCommand("USP_FILL_DEFECT_JOURNAL_DETAIL", m_cn, tran);
                SqlParameter oprm = new SqlParameter();
                oprm.ParameterName = "@ID";
                oprm.SqlDbType = SqlDbType.BigInt;
                oprm.Direction = ParameterDirection.Input;
                oprm.Value = int.Parse(ID_DEFECT_JOURNAL);
                command.Parameters.Add(oprm);
                oprm = new SqlParameter();
                oprm.ParameterName = "@XMLDATA";
                oprm.SqlDbType = SqlDbType.NText;
                oprm.Direction = ParameterDirection.Input;
                oprm.Value = xmlData;
                command.Parameters.Add(oprm);
                command.CommandType = System.Data.CommandType.StoredProcedure;
                if (m_cn.State == System.Data.ConnectionState.Closed)
                    m_cn.Open();
                // The timeout is in seconds, so the procedure may run for about 66 minutes before
                // the command fails.
                command.CommandTimeout = 4000;
                command.ExecuteNonQuery();
                // Commit must come before Close, since closing with the transaction still pending
                // rolls it back.
                tran.Commit();
                m_cn.Close();
                gridController.RefreshData();
            }
            finally
            {
                if (m_cn.State == ConnectionState.Open)
                    m_cn.Close();
            }
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }

    public class DefectJournalDetailDelete : DefectJournalBaseAction, IPluginGridAction
    {
        public override void Execute(IGridController gridController, DataRow row)
        {
            // Asks for confirmation; on No nothing is deleted, but the grid still moves and
            // refreshes below.
            DialogResult result = MessageBox.Show("Удалить запись?", "Внимание", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (result == DialogResult.Yes)
            {

                m_cn.Open();
                try
                {
                    // Each selected row is deleted by its own command with no transaction, so a
                    // failure partway through leaves the earlier deletes in place; the cast
                    // requires ID_DEFECT_JOURNAL_DETAIL to hold a long.
                    foreach (DataRow r in gridController.SelectedRows())
                    {
                        SqlCommand cmDelete = new SqlCommand("Delete From DEFECT_JOURNAL_DETAIL where ID_DEFECT_JOURNAL_DETAIL = @ID_DEFECT_JOURNAL_DETAIL", m_cn);
                        cmDelete.Parameters.AddWithValue("@ID_DEFECT_JOURNAL_DETAIL", (long)r["ID_DEFECT_JOURNAL_DETAIL"]);
                        cmDelete.ExecuteNonQuery();
                        cmDelete.Dispose();

                    }
                }
                finally
                {
                    m_cn.Close();
                }
            }
            try
            {
                // Moves to the next row and remembers its id so the selection can be restored
                // after the refresh; if the move or the id cast throws, the catch only refreshes.
                gridController.NextItem();
                long idReceive = (long)gridController.RowId();
                gridController.RefreshData();
                gridController.SelectRowById(idReceive);
            }
            catch (Exception)
            {
                
                gridController.RefreshData();
            }

        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            if (row == null)
                return false;
            return true;
        }
    }

    public class DJEarlierMarked : DefectJournalBaseAction, IPluginGridAction
    {
        /// <summary>
        /// Flags each detail row in the grid as BEFOREDETECTED when another detail row has the same
        /// lot, series number and drug text.
        /// </summary>
        public override void Execute(IGridController gridController, DataRow row)
        {
            m_cn.Open();
            SqlCommand command = new SqlCommand("",m_cn);
            try
            {

                foreach (DataRow item in gridController.DataSource.Rows)
                {
                    command.Parameters.Clear();
                    // The command object is reused, so parameters are cleared and the query text
                    // is set again on every pass, after a previous update may have replaced it.
                    command.CommandText = "Select 1 From DEFECT_JOURNAL_DETAIL where ID_LOT = @ID_LOT and GD_SERIES_NUMBER=@GD_SERIES_NUMBER and GD_DRUG_TXT=@GD_DRUG_TXT and ID_DEFECT_JOURNAL_DETAIL <>@ID_DEFECT_JOURNAL_DETAIL";
                    command.Parameters.AddWithValue("@ID_LOT", (long)item["ID_LOT"]);
                    command.Parameters.AddWithValue("@GD_SERIES_NUMBER", (string)item["GD_SERIES_NUMBER"]);
                    command.Parameters.AddWithValue("@GD_DRUG_TXT", (string)item["GD_DRUG_TXT"]);
                    command.Parameters.AddWithValue("@ID_DEFECT_JOURNAL_DETAIL", (long)item["ID_DEFECT_JOURNAL_DETAIL"]);
                    try
                    {
                        
                        // A match returns the int 1. With no match ExecuteScalar returns null, the
                        // cast throws and the empty catch moves on to the next row, so only
                        // matched rows are updated.
                        if ((int)command.ExecuteScalar() == 1)
                        {
                            // Reuses the parameters already bound; only @ID_DEFECT_JOURNAL_DETAIL
                            // is referenced by the update.
                            command.CommandText = "update DEFECT_JOURNAL_DETAIL set BEFOREDETECTED = 1 "
                                + "where ID_DEFECT_JOURNAL_DETAIL = @ID_DEFECT_JOURNAL_DETAIL";
                            command.ExecuteNonQuery();
                        }

                    }
                    catch (Exception)
                    {
                    }


                }


            }
            finally
            {
                m_cn.Close();
                command.Dispose();
            }
            try
            {
                // The catch retries the refresh once, and a second failure propagates to the
                // caller.
                gridController.RefreshData();
            }
            catch (Exception)
            {

                gridController.RefreshData();
            }

        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            if (row == null)
                return false;
            return true;
        }
    }
    public class DJEarlierDelete : DefectJournalBaseAction, IPluginGridAction
    {
        /// <summary>
        /// After one confirmation, deletes every grid row whose BEFOREDETECTED flag is true, the
        /// flag that DJEarlierMarked sets.
        /// </summary>
        public override void Execute(IGridController gridController, DataRow row)
        {
            DialogResult result = MessageBox.Show("Удалить записи?", "Внимание", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (result == DialogResult.Yes)
            {

                m_cn.Open();
                SqlCommand command = new SqlCommand("", m_cn);
                try
                {

                    foreach (DataRow item in gridController.DataSource.Rows)
                    {
                        try
                        {
                            // A DBNull flag makes this cast throw, and the empty catch skips that
                            // row, as it does for any delete that fails.
                            if ((bool)item["BEFOREDETECTED"])
                            {
                                //Delete From DEFECT_JOURNAL_DETAIL                                
                                command.Parameters.Clear();
                                command.CommandText = "Delete From DEFECT_JOURNAL_DETAIL where ID_DEFECT_JOURNAL_DETAIL = @ID_DEFECT_JOURNAL_DETAIL";
                                command.Parameters.AddWithValue("@ID_DEFECT_JOURNAL_DETAIL", (long)item["ID_DEFECT_JOURNAL_DETAIL"]);
                                command.ExecuteNonQuery();
                            }
                        }
                        catch (Exception)
                        {

                        }


                    }


                }
                finally
                {
                    m_cn.Close();
                    command.Dispose();
                }
            }
            try
            {
                gridController.RefreshData();
            }
            catch (Exception)
            {

                gridController.RefreshData();
            }

        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            if (row == null)
                return false;
            return true;
        }
    }
}
