using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMUtils;
using ralraRex.KKMWrapper;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Сверка часов фискального регистратора с часами компьютера. Форма показывает оба времени и
    /// по кнопке записывает в ККМ время компьютера; OK — время совпадает.
    /// </summary>
    public class FrmSetKKMDate : Form
    {
        /// <summary>Допустимое расхождение часов ККМ и компьютера.</summary>
        private static readonly TimeSpan MaxDifference = TimeSpan.FromMinutes(5);

        private Label lblKkmDate;
        private Label lblPcDate;
        private Button btnSetDate;
        private Button btnCancel;

        public FrmSetKKMDate()
        {
            InitializeComponent();
            ShowDates();
        }

        /// <summary>
        /// Часы ККМ расходятся с часами компьютера не больше чем на MaxDifference.
        /// </summary>
        public static bool KKMDateIsValid
        {
            get { return IsValid(KkmWrapper.Driver.KkmDate, DateTime.Now); }
        }

        private static bool IsValid(DateTime kkmDate, DateTime pcDate)
        {
            return (kkmDate - pcDate).Duration() <= MaxDifference;
        }

        private void ShowDates()
        {
            lblKkmDate.Text = "Время фискального регистратора: " + KkmWrapper.Driver.KkmDate.ToString("dd.MM.yyyy HH:mm:ss");
            lblPcDate.Text = "Время компьютера: " + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");
        }

        private void btnSetDate_Click(object sender, EventArgs e)
        {
            try
            {
                DateTime now = DateTime.Now;
                ARMLogger.Info(string.Format("Установка времени ККМ: {0:dd.MM.yyyy HH:mm:ss}", now));
                KkmWrapper.Driver.KkmDate = now;
            }
            catch (Exception ex)
            {
                ARMLogger.ErrorException("Ошибка установки времени ККМ", ex);
                UtilsArm.ShowMessageErrorOK(ex.Message);
            }

            ShowDates();
            if (KKMDateIsValid)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                UtilsArm.ShowMessageExclamationOK("Время фискального регистратора по-прежнему расходится со временем компьютера.");
            }
        }

        private void InitializeComponent()
        {
            lblKkmDate = new Label();
            lblPcDate = new Label();
            btnSetDate = new Button();
            btnCancel = new Button();
            SuspendLayout();
            lblKkmDate.Location = new Point(12, 12);
            lblKkmDate.Size = new Size(416, 22);
            lblPcDate.Location = new Point(12, 40);
            lblPcDate.Size = new Size(416, 22);
            btnSetDate.Text = "Установить время компьютера";
            btnSetDate.Location = new Point(12, 76);
            btnSetDate.Size = new Size(305, 30);
            btnSetDate.Click += btnSetDate_Click;
            btnCancel.Text = "Отмена";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(323, 76);
            btnCancel.Size = new Size(105, 30);
            CancelButton = btnCancel;
            ClientSize = new Size(440, 118);
            Controls.Add(lblKkmDate);
            Controls.Add(lblPcDate);
            Controls.Add(btnSetDate);
            Controls.Add(btnCancel);
            Font = new Font("Arial", 10f);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Расхождение времени фискального регистратора";
            ResumeLayout(false);
        }
    }
}
