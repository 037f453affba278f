// Written for the build: the order-tracking window that the cash register's internet-order list opens
// (Alt+F4 list command): it shows the tracking address of the order (the configured
// UrlInternetOrderTracking and the order number) and opens it in the system's browser.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Forms
{
    /// <summary>
    /// Отслеживание интернет-заказа на сайте.
    /// </summary>
    public class FrmInternetOrderTracking : Form
    {
        private readonly Label lbError;

        public FrmInternetOrderTracking(string url)
        {
            Url = url;
            Text = "Отслеживание интернет-заказа";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(520, 112);
            TextBox txtUrl = new TextBox { Text = url, ReadOnly = true, Location = new Point(12, 12), Size = new Size(496, 20) };
            lbError = new Label { Location = new Point(12, 40), Size = new Size(496, 30), ForeColor = Color.Red };
            Button btnOpen = new Button { Text = "Открыть", Location = new Point(352, 78), Size = new Size(75, 23) };
            Button btnClose = new Button { Text = "Закрыть", Location = new Point(433, 78), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            btnOpen.Click += (s, e) => Open();
            Controls.AddRange(new Control[] { txtUrl, lbError, btnOpen, btnClose });
            AcceptButton = btnOpen;
            CancelButton = btnClose;
        }

        /// <summary>Адрес отслеживания заказа.</summary>
        public string Url { get; private set; }

        /// <summary>Открывает адрес в браузере; ошибку показывает в окне.</summary>
        public bool Open()
        {
            Uri uri;
            if (!Uri.TryCreate(Url, UriKind.Absolute, out uri))
            {
                lbError.Text = "Неверный адрес отслеживания: " + Url;
                return false;
            }
            try
            {
                Process.Start(uri.AbsoluteUri);
                return true;
            }
            catch (Exception ex)
            {
                lbError.Text = ex.Message;
                return false;
            }
        }
    }
}
