/*
 * Wraps a ucUpdateServerLog that fills a centred window. The control is docked and added before
 * Init receives the logger, and Scroll2End simply forwards to it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.UpdateServer
{
    /// <summary>
    /// Окно журнала сервера (кнопка "Журнал" окна сервера).
    /// </summary>
    public class ServerLogForm : Form
    {
        private readonly ucUpdateServerLog log;

        public ServerLogForm(ServerLogFormLogger logger)
        {
            log = new ucUpdateServerLog();
            log.Dock = DockStyle.Fill;
            Controls.Add(log);
            ClientSize = new Size(640, 400);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Text = "Журнал";
            log.Init(logger);
        }

        public void Scroll2End()
        {
            log.Scroll2End();
        }
    }
}
