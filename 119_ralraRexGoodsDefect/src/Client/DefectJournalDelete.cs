/*
 * Deletes a defect journal document from DEFECT_JOURNAL after a Yes/No confirmation. Deletion is
 * allowed only for documents that have no rows in DEFECT_JOURNAL_DETAIL. Both methods run
 * parameterized SQL on m_cn, the connection inherited from DefectJournalBaseAction, opening it
 * just before the command and closing it in a finally block.
 */
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace ralraRex.GoodsDefect.Client
{
    //Удаление документа
    public class DefectJournalDelete : DefectJournalBaseAction, IPluginGridAction
    {
        #region IPluginGridAction Members

        //Выполнение действия. Удаление записи.
        public override void Execute(IGridController gridController, DataRow row)
        {
            DialogResult res = MessageBox.Show("Удалить запись?", "Внимание", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (res == DialogResult.Yes)
            {
                SqlCommand command = new SqlCommand(
                    "Delete From DEFECT_JOURNAL where ID_DEFECT_JOURNAL = @ID_DEFECT_JOURNAL", m_cn);
                // The id is read through ToString and long.Parse, so a DBNull or non-numeric
                // ID_DEFECT_JOURNAL throws before the connection opens.
                command.Parameters.AddWithValue("@ID_DEFECT_JOURNAL", long.Parse(row["ID_DEFECT_JOURNAL"].ToString()));
                try
                {
                    m_cn.Open();
                    command.ExecuteNonQuery();
                    command.Dispose();
                }
                finally
                {
                    m_cn.Close();
                }
            }
            // Runs whether the user answered Yes or No.
            gridController.RefreshData();
        }

        //Доступность кнопки Удалить. Доступно, если у документа нет позиций.
        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            int count = 0;
            if (row != null)
            {
                SqlCommand sql =
                    new SqlCommand(
                    @"select cast(count(*) as int) from DEFECT_JOURNAL_DETAIL where id_defect_journal = @id_defect_journal "
                    , m_cn);
                sql.Parameters.AddWithValue("@id_defect_journal", long.Parse(row["ID_DEFECT_JOURNAL"].ToString()));
                try
                {
                    m_cn.Open();
                    // The scalar comes back as int, matching the unboxing cast here; a document
                    // with 3 detail rows gives 3 and disables the button.
                    count = (int)sql.ExecuteScalar();
                    sql.Dispose();
                }
                finally
                {
                    m_cn.Close();
                }
            }
            return (row != null) && LicenseChecker.TryModuleLicensed(LicensedModules.GoodsDefect) && (count == 0);
        }

        #endregion
    }
}
