using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMCommon.Log;
using ralraRex.KKMWrapper;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Подтверждение замены фискального регистратора: заводской номер подключённой ККМ
    /// сравнивается с номером из настроек кассы (KkmSerialNumber). Если он другой, кассир
    /// подтверждает замену, и новый номер записывается в настройки кассы локальной БД.
    /// </summary>
    public class FrmKKMReplaceConfirmation : Form
    {
        private const string SerialNumberSettingName = "KkmSerialNumber";

        private Label lblMessage;
        private Button btnConfirm;
        private Button btnCancel;

        public FrmKKMReplaceConfirmation(string oldNumber, string newNumber)
        {
            InitializeComponent();
            lblMessage.Text = string.Format(
                "Обнаружена замена фискального регистратора.\r\n\r\nЗаводской номер в настройках кассы: {0}\r\nЗаводской номер подключённого регистратора: {1}\r\n\r\nПодтвердить замену фискального регистратора?",
                oldNumber, newNumber);
        }

        /// <summary>
        /// true — ККМ не используется, номер не изменился или замена подтверждена; false — кассир
        /// замену не подтвердил.
        /// </summary>
        public static bool ReplaceKKM()
        {
            if (!AppConfigurator.KKMSettings.kkmEnable)
            {
                return true;
            }

            string newNumber = KkmWrapper.Driver.GetKKMNumber();
            string oldNumber = AppConfigurator.KKMSettings.KkmSerialNumber;
            if (string.IsNullOrWhiteSpace(newNumber) || string.Equals(oldNumber, newNumber, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            // Первое подключение: номера в настройках ещё нет, подтверждать нечего.
            if (!string.IsNullOrWhiteSpace(oldNumber))
            {
                using (FrmKKMReplaceConfirmation form = new FrmKKMReplaceConfirmation(oldNumber, newNumber))
                {
                    if (form.ShowDialog() != DialogResult.Yes)
                    {
                        ARMLogger.Info(string.Format("Замена фискального регистратора {0} на {1} не подтверждена", oldNumber, newNumber));
                        return false;
                    }
                }
                ARMLogger.Info(string.Format("Подтверждена замена фискального регистратора {0} на {1}", oldNumber, newNumber));
            }

            SaveSerialNumber(newNumber);
            AppConfigurator.KKMSettings.KkmSerialNumber = newNumber;
            return true;
        }

        private static void SaveSerialNumber(string number)
        {
            using (SqlConnection connection = new SqlConnection(AppConfigManager.LocalConnectionString))
            using (SqlCommand command = new SqlCommand(
                @"UPDATE CASH_REGISTER_SETTING SET VALUE = @VALUE WHERE ID_CASH_REGISTER = @ID_CASH_REGISTER AND NAME = @NAME
IF @@ROWCOUNT = 0
    INSERT INTO CASH_REGISTER_SETTING (ID_CASH_REGISTER, NAME, VALUE) VALUES (@ID_CASH_REGISTER, @NAME, @VALUE)", connection))
            {
                command.Parameters.Add("@ID_CASH_REGISTER", SqlDbType.BigInt).Value = AppConfigManager.IdCashRegister;
                command.Parameters.Add("@NAME", SqlDbType.VarChar, 100).Value = SerialNumberSettingName;
                command.Parameters.Add("@VALUE", SqlDbType.VarChar, 100).Value = number;
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        private void InitializeComponent()
        {
            lblMessage = new Label();
            btnConfirm = new Button();
            btnCancel = new Button();
            SuspendLayout();
            lblMessage.Location = new Point(12, 12);
            lblMessage.Size = new Size(456, 110);
            lblMessage.Font = new Font("Arial", 10f);
            btnConfirm.Text = "Подтвердить";
            btnConfirm.DialogResult = DialogResult.Yes;
            btnConfirm.Location = new Point(252, 132);
            btnConfirm.Size = new Size(105, 30);
            btnCancel.Text = "Отмена";
            btnCancel.DialogResult = DialogResult.No;
            btnCancel.Location = new Point(363, 132);
            btnCancel.Size = new Size(105, 30);
            AcceptButton = btnCancel;
            CancelButton = btnCancel;
            ClientSize = new Size(480, 174);
            Controls.Add(lblMessage);
            Controls.Add(btnConfirm);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Замена фискального регистратора";
            ResumeLayout(false);
        }
    }
}
