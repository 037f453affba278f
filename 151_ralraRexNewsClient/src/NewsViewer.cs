/*
 * Displays news content supplied as a Base64-encoded MHT file. Setting Content decodes the bytes
 * into a temporary .mht file and points an embedded WebBrowser at it. Both the browser and the
 * file name are created on first use and reused afterwards. Dispose releases the browser and
 * deletes the temporary file.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace ralraRex.News.Client
{
    /// <summary>
    /// Показ новости: содержимое - файл MHT в Base64; он сохраняется во временный файл и
    /// открывается встроенным браузером (создаётся при первом показе).
    /// </summary>
    public class NewsViewer : UserControl
    {
        private string content;
        private WebBrowser browser;
        /// <summary>
        /// One file path per viewer, generated once and overwritten each time new content is shown.
        /// </summary>
        private string tempFile;

        [DefaultValue(null)]
        public string Content
        {
            get { return content; }
            set
            {
                content = value;
                ShowContent();
            }
        }

        private void ShowContent()
        {
            // Empty content clears the page only if a browser already exists, so a viewer that
            // never received content never creates one.
            if (string.IsNullOrEmpty(content))
            {
                if (browser != null)
                    browser.Navigate("about:blank");
                return;
            }
            if (browser == null)
            {
                browser = new WebBrowser { Dock = DockStyle.Fill, IsWebBrowserContextMenuEnabled = false };
                Controls.Add(browser);
            }
            if (tempFile == null)
                tempFile = Path.Combine(Path.GetTempPath(), string.Format("news_{0:N}.mht", Guid.NewGuid()));
            // Content that is not valid Base64 throws FormatException here, before navigation
            // happens.
            File.WriteAllBytes(tempFile, Convert.FromBase64String(content));
            browser.Navigate(tempFile);
        }

        protected override void Dispose(bool disposing)
        {
            // The browser is released before the file it may still have open is deleted.
            if (disposing && browser != null)
                browser.Dispose();
            if (tempFile != null && File.Exists(tempFile))
            {
                // An IOException from deleting the file is swallowed so that disposal of the base
                // control still runs.
                try
                {
                    File.Delete(tempFile);
                }
                catch (IOException)
                {
                }
            }
            base.Dispose(disposing);
        }
    }
}
