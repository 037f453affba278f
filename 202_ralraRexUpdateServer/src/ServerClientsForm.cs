/*
 * Hosts a ucClients list built from the given host client, docked to fill a fixed-size window
 * centred on its owner. RefreshData only forwards to that control, so the owner decides when the
 * list reloads.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.UpdateServer
{
    /// <summary>
    /// Окно подключений к серверу (кнопка "Подключения" окна сервера): список клиентов ucClients.
    /// </summary>
    public class ServerClientsForm : Form
    {
        private readonly ucClients clients;

        public ServerClientsForm(RemoteControlHostClient client)
        {
            clients = new ucClients(client);
            clients.Dock = DockStyle.Fill;
            Controls.Add(clients);
            ClientSize = new Size(480, 360);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Text = "Подключения";
        }

        public void RefreshData()
        {
            clients.RefreshData();
        }
    }
}
