/*
 * Runs the USP_ACT_RETURN_KSF_CHECK stored procedure. If it returns rows, the first column of each
 * row is joined into one error message, which is shown, and the method returns true. With no
 * result table or an empty one, the method returns false.
 */
using System.Data;
using System.Data.SqlClient;
using System.Text;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Server;

namespace ralraRex.Invoice.Client
{
    /// <summary>
    /// Проверка актов возврата по КСФ
    /// </summary>
    public static class InvoiceActReturnKsfCheck
    {
        public static bool IsShowDocuments()
        {
            using (SqlConnection connection = new SqlConnection(new DataService_BL().ConnectionString))
            using (SqlCommandEx command = new SqlCommandEx("USP_ACT_RETURN_KSF_CHECK", connection))
            using (SqlDataAdapter adapter = new SqlDataAdapter(command.SqlCommand))
            using (DataSet ds = new DataSet())
            {
                command.CommandType = CommandType.StoredProcedure;

                connection.Open();
                adapter.Fill(ds);

                // A missing result table and an empty one are both treated as nothing to report.
                if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }

                StringBuilder message = new StringBuilder();
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // Values are appended with no separator between rows.
                    message.Append(row[0]);
                }

                ValidationUtils.ShowError(message.ToString());

                return true;
            }
        }
    }
}
