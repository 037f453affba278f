/*
 * Builds and shows the current cashier's totals for the month so far. ShowInfo queries the local
 * cash-desk database for the current user's sale cheques since the first day of the month and
 * formats the counts and sums into text. It passes that text, or the database error message, to a
 * fixed dialog whose only action is to close.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ARMCasher;
using ralraRex.ARMCommon.Config;

namespace ralraRex.ARMCasherNew.Forms
{
    /// <summary>
    /// Показатели кассира за текущий месяц (модуль "Зарплата кассира", Ctrl+F12): число
    /// пробитых чеков продажи, сумма продаж и бонусы провизора по чекам кассира в БД кассы.
    /// </summary>
    public class FormCashierSalaryInfo : Form
    {
        /// <summary>
        /// The join gives one row per cheque item, so cheques are counted with DISTINCT. ISNULL
        /// turns the sums of an empty month into 0, and the bonus is unit bonus times quantity, for
        /// example 2.50 × 4 = 10.00.
        /// </summary>
        private const string Sql =
            "SELECT COUNT(DISTINCT c.ID_CHEQUE_GLOBAL) AS ChequeCount, ISNULL(SUM(ci.SUMM), 0) AS SaleSum, " +
            "ISNULL(SUM(ci.BONUS_PROVISOR_UNIT * ci.QUANTITY), 0) AS Bonus " +
            "FROM CHEQUE c JOIN CHEQUE_ITEM ci ON ci.ID_CHEQUE_GLOBAL = c.ID_CHEQUE_GLOBAL " +
            "WHERE c.ID_USER_DATA = @idUser AND c.CHEQUE_TYPE = 'SALE' " +
            "AND c.DOCUMENT_STATE IN ('PRINTED', 'SAVE_SERVER', 'PROC') AND c.DATE_CHEQUE >= @monthStart";

        public FormCashierSalaryInfo(string text)
        {
            Text = "Показатели кассира";
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            KeyPreview = true;
            ClientSize = new Size(380, 150);
            Label label = new Label { Dock = DockStyle.Fill, Text = text, Font = new Font("Arial", 11f), Padding = new Padding(12) };
            Button ok = new Button { Text = "Закрыть", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK, Height = 32 };
            Controls.Add(label);
            Controls.Add(ok);
            // The single button answers both Enter and Esc.
            AcceptButton = CancelButton = ok;
        }

        /// <summary>Показывает показатели текущего кассира.</summary>
        public static void ShowInfo()
        {
            string text;
            try
            {
                // The first day of the current month at midnight, so cheques from that whole first
                // day match as well.
                DateTime monthStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                using (SqlConnection connection = new SqlConnection(AppConfigManager.LocalConnectionString))
                using (SqlCommand command = new SqlCommand(Sql, connection))
                {
                    command.Parameters.AddWithValue("@idUser", ArmSecurityManager.CurrentUserId);
                    command.Parameters.AddWithValue("@monthStart", monthStart);
                    connection.Open();
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        // An aggregate query without GROUP BY always returns one row, so the
                        // single Read has data to format.
                        reader.Read();
                        text = string.Format("Кассир: {0}\nС {1:dd.MM.yyyy}:\nчеков продажи — {2}\nсумма продаж — {3:N2}\nбонусы провизора — {4:N2}",
                            ArmSecurityManager.CurrentUserName, monthStart, reader.GetInt32(0), reader.GetDecimal(1), reader.GetDecimal(2));
                    }
                }
            }
            catch (SqlException ex)
            {
                // Only database errors are caught here; the dialog still opens and shows the
                // message instead of the totals.
                text = "Показатели недоступны: " + ex.Message;
            }
            using (FormCashierSalaryInfo form = new FormCashierSalaryInfo(text))
                form.ShowDialog();
        }
    }
}
