using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ralraRex.CommonEx.AccessPoint;
using ralraRex.MetaData.Server;

namespace ralraRex.ARMCasher_CALROREX.Client
{
    /// <summary>
    /// Ждёт ответ фонда: раз в секунду смотрит во входящую точку доступа, не появился ли файл с
    /// именем запроса; найденный файл забирает, удаляет из точки и отдаёт как CallbackFile (OK).
    /// Без ответа за минуту или по кнопке отмены - Cancel.
    /// </summary>
    public class FrmScanIncomingFolder : Form
    {
        private const int WaitSeconds = 60;

        private readonly Timer timer = new Timer { Interval = 1000 };
        private readonly Label lblState = new Label { Left = 10, Top = 10, Width = 360, Height = 40 };
        private AccessPointManager manager;
        private string fileName;
        private int secondsLeft = WaitSeconds;

        public FrmScanIncomingFolder()
        {
            Text = "Ожидание ответа процессингового центра";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(380, 95);
            Controls.Add(lblState);
            Button cancel = new Button { Text = "Отмена", Left = 295, Top = 60, Width = 75, DialogResult = DialogResult.Cancel };
            Controls.Add(cancel);
            CancelButton = cancel;
            timer.Tick += OnTick;
        }

        public XmlDocument CallbackFile { get; private set; }

        /// <param name="accessPointName">Точка доступа входящих файлов.</param>
        /// <param name="fileName">Имя файла запроса; ответ приходит под тем же именем.</param>
        public void Init(string accessPointName, string fileName)
        {
            ACCESS_POINT accessPoint = new ACCESS_POINT_BL(AppConfig.ConnectionString).Load(accessPointName);
            if (accessPoint == null)
                throw new Exception(string.Format("Заданная точка доступа не существует. {0}", accessPointName));
            manager = new AccessPointManager(accessPoint);
            this.fileName = fileName;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            ShowState();
            timer.Start();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            timer.Stop();
            base.OnFormClosed(e);
        }

        private void OnTick(object sender, EventArgs e)
        {
            timer.Stop();
            if (manager.Exists(fileName))
            {
                string localFile = Path.Combine(Path.GetTempPath(), fileName);
                manager.Receive(fileName, localFile);
                XmlDocument document = new XmlDocument();
                document.Load(localFile);
                manager.Delete(fileName);
                CallbackFile = document;
                DialogResult = DialogResult.OK;
                return;
            }
            if (--secondsLeft <= 0)
            {
                DialogResult = DialogResult.Cancel;
                return;
            }
            ShowState();
            timer.Start();
        }

        private void ShowState()
        {
            lblState.Text = string.Format("Ожидается ответ на запрос {0}. Осталось {1} с.", fileName, secondsLeft);
        }
    }
}
