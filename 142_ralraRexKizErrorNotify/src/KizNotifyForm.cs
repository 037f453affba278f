/*
 * Shows one KIZ error message. Object2Control fills the read-only text and a document/date line
 * and decides which buttons can be used. The print button hands the message to MessageHandler.Run.
 * The processed button asks KIZ_ERR_NOTIFY_BL to mark the message's document link as processed and
 * closes with OK only when that call reports success.
 */
using System;
using System.Windows.Forms;
using ralraRex.Kiz.ErrorNotify.BusinessObject;
using ralraRex.Kiz.ErrorNotify.Server;

namespace ralraRex.Kiz.ErrorNotify
{
    /// <summary>
    /// Сообщение об ошибке КИЗ по документу: текст, документ, дата; открытие печатной формы
    /// оповещения и отметка "Обработано" (закрывает форму с результатом OK).
    /// </summary>
    public class KizNotifyForm : Form
    {
        private KIZ_ERR_MESSAGE message;
        private TextBox tbText;
        private Label lblDocument;
        private Button btnPrint;
        private Button btnProcessed;
        private Button btnClose;

        public KizNotifyForm()
        {
            InitializeComponent();
        }

        public void Object2Control(KIZ_ERR_MESSAGE kizErrMessage)
        {
            message = kizErrMessage;
            // A null message clears both fields and disables printing and marking, so neither
            // click handler can run without a message.
            if (message == null)
            {
                tbText.Text = string.Empty;
                lblDocument.Text = string.Empty;
                btnPrint.Enabled = btnProcessed.Enabled = false;
                return;
            }
            tbText.Text = message.ERR_TEXT;
            lblDocument.Text = string.Format("Документ: {0}   Дата: {1:dd.MM.yyyy HH:mm}", message.ID_DOCUMENT, message.DATE_MODIFIED);
            // Printing needs a linked notification whose report id is not Guid.Empty.
            btnPrint.Enabled = message.KizErrNotify != null && message.KizErrNotify.ID_META_REPORT_GLOBAL != Guid.Empty;
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            MessageHandler.Run(message);
        }

        private void btnProcessed_Click(object sender, EventArgs e)
        {
            // On a false result the form stays open.
            if (new KIZ_ERR_NOTIFY_BL().SetKizErrorForProcessed(message.ID_KIZ_ERR_NOTIFY_2_KIZ_DOC_GLOBAL))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void InitializeComponent()
        {
            this.tbText = new TextBox();
            this.lblDocument = new Label();
            this.btnPrint = new Button();
            this.btnProcessed = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // tbText
            // 
            this.tbText.Location = new System.Drawing.Point(12, 12);
            this.tbText.Multiline = true;
            this.tbText.ReadOnly = true;
            this.tbText.ScrollBars = ScrollBars.Vertical;
            this.tbText.Size = new System.Drawing.Size(420, 110);
            this.tbText.Name = "tbText";
            // 
            // lblDocument
            // 
            this.lblDocument.Location = new System.Drawing.Point(12, 130);
            this.lblDocument.Size = new System.Drawing.Size(420, 20);
            this.lblDocument.Name = "lblDocument";
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(12, 158);
            this.btnPrint.Size = new System.Drawing.Size(130, 25);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Text = "Печатная форма";
            this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
            // 
            // btnProcessed
            // 
            this.btnProcessed.Location = new System.Drawing.Point(212, 158);
            this.btnProcessed.Size = new System.Drawing.Size(110, 25);
            this.btnProcessed.Name = "btnProcessed";
            this.btnProcessed.Text = "Обработано";
            this.btnProcessed.Click += new EventHandler(this.btnProcessed_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(332, 158);
            this.btnClose.Size = new System.Drawing.Size(100, 25);
            this.btnClose.Name = "btnClose";
            this.btnClose.Text = "Закрыть";
            // 
            // KizNotifyForm
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(444, 195);
            this.Controls.Add(this.tbText);
            this.Controls.Add(this.lblDocument);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.btnProcessed);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "KizNotifyForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Ошибка КИЗ";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
