/*
 * Sends one text to every client in the host client's collection, with a type chosen from a combo
 * preset to Info, using a single CustomMessageArgs for all of them. The dialog closes with OK only
 * after the loop finishes; failures other than a disconnect show a message box and keep it open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
    /// <summary>
    /// Сообщение всем подключённым к серверу клиентам (кнопка отправки сообщения в списке
    /// подключений).
    /// </summary>
    public class ServerMessageForm : Form
    {
        private readonly RemoteControlHostClient _client;
        private readonly TextBox tbMessage;
        private readonly ComboBox cbType;
        private readonly Button bSend;
        private readonly Button bCancel;

        public ServerMessageForm(RemoteControlHostClient client)
        {
            _client = client;
            tbMessage = new TextBox { Multiline = true, Dock = DockStyle.Fill, Name = "tbMessage" };
            cbType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top, Name = "cbType" };
            cbType.Items.AddRange(new object[] { CustomMessageType.Info, CustomMessageType.Warning, CustomMessageType.Error });
            cbType.SelectedIndex = 0;
            bSend = new Button { Text = "Отправить", Name = "bSend", Width = 90 };
            bCancel = new Button { Text = "Отмена", Name = "bCancel", Width = 90, DialogResult = DialogResult.Cancel };
            bSend.Click += bSend_Click;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 32 };
            buttons.Controls.Add(bCancel);
            buttons.Controls.Add(bSend);
            // The fill text box is added first, so docking gives the top combo and the bottom
            // buttons their edges before it takes the rest. With RightToLeft flow, the first-added
            // Cancel sits at the right edge.
            Controls.Add(tbMessage);
            Controls.Add(cbType);
            Controls.Add(buttons);
            AcceptButton = bSend;
            CancelButton = bCancel;
            ClientSize = new Size(400, 200);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Text = "Сообщение клиентам";
        }

        private void bSend_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only message is ignored, but a non-blank one is sent
            // untrimmed.
            if (string.IsNullOrEmpty(tbMessage.Text.Trim()))
                return;
            // The snapshot fixes the recipients for this loop, even if clients join or leave while
            // sending.
            var clients = _client.ClientCollection.ToArray();
            if (clients == null)
                return;
            var args = new CustomMessageArgs(tbMessage.Text, (CustomMessageType)cbType.SelectedItem);
            try
            {
                foreach (var client in clients)
                {
                    // Клиент, отключившийся после получения списка, пропускается.
                    try
                    {
                        _client.SendMessage(client, args);
                    }
                    catch (HostClientDisconnectedException)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other failure stops the loop, so clients later in the array get nothing,
                // while earlier ones already have the message.
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
