/*
 * A WinForms user control shows the clients reported by a RemoteControlHostClient in a list box,
 * and lets the operator refresh the list, disconnect the selected client or open a message dialog.
 * OnLoad subscribes to the client's connection and collection events. Each event, like the refresh
 * button, rebuilds the list through RefreshData, which does the work inside
 * ServerForm.Syncronized. Each listed item is a HostClientDescription whose text is fixed when it
 * is built. ClientTypeDescription2 turns a ClientType2 value into a display label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ralraRex.Hosts;
using ralraRex.UpdateServer;

namespace ralraRex.UpdateServer
{
	public class ucClients : UserControl
	{
		private readonly RemoteControlHostClient _client;

		private IContainer components;
		private ListBox lbClients;
		private Panel panel1;
		private Button bRefresh;
		private Button bDisconnectClient;
		private Button bSendMessage;

		public ucClients(RemoteControlHostClient client)
		{
			_client = client;
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The subscriptions are made on load, and Dispose removes both of them, so events
			// raised before the control loads are ignored and the list is filled once here.
			_client.ConnectedChanged += OnClientConnectedChanged;
			_client.OnClientsChanged += OnCollectionChanged;
			RefreshData();
		}

		private void OnClientConnectedChanged(EventArgs obj)
		{
			RefreshData();
		}

		protected override void Dispose(bool disposing)
		{

			// Unhooking happens whatever the disposing flag is, so _client no longer holds
			// delegates pointing at this control.
			_client.OnClientsChanged -= OnCollectionChanged;
			_client.ConnectedChanged -=OnClientConnectedChanged;
			
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void OnCollectionChanged(EventArgs e)
		{
			RefreshData();
		}

		private void bRefresh_Click(object sender, EventArgs e)
		{
			RefreshData();
		}

		public void RefreshData()
		{
			// Вывод списка клиентов
			ServerForm.Syncronized(this, () => 
			{
				// Clearing first makes each refresh replace the list instead of appending to it.
				// ToArray takes a snapshot, so the loop does not walk the live collection.
				lbClients.Items.Clear();
				var clients = _client.ClientCollection.ToArray();
				FillClients(clients);
			});
		}

		/// <summary>
		/// Wrappers of neither supported type are skipped. A client that throws
		/// HostClientDisconnectedException while its description is built is left out, and the rest
		/// of the list is still filled.
		/// </summary>
		private void FillClients(HostClientWrapper[] clients)
		{
			if (clients == null)
				return;
			foreach (var clientWrapper in clients)
			{
				var updateClientWrapper = clientWrapper as UpdateClientWrapper;
				var updateHostClientWrapper = clientWrapper as UpdateHostClientWrapper2;
				if (updateClientWrapper == null && updateHostClientWrapper == null)
					continue;
				try
				{
					HostClientDescription item = null;
					if (updateClientWrapper != null)
					{
						item = new HostClientDescription(updateClientWrapper);
					}
					// If a wrapper matched both types, this second assignment would win.
					if (updateHostClientWrapper != null)
					{
						item = new HostClientDescription(updateHostClientWrapper);
					}
					
					lbClients.Items.Add(item);
				}
				catch (HostClientDisconnectedException)
				{
				}
			}
		}

		private void bDisconnectClient_Click(object sender, EventArgs e)
		{
			// Nothing happens unless the selected item is a HostClientDescription.
			if (lbClients.SelectedItem == null)
				return;

			if (!(lbClients.SelectedItem is HostClientDescription))
				return;

			try
			{
				var client = ((HostClientDescription)lbClients.SelectedItem).Client;

				_client.DisconnectClient(client);
			}
			catch (HostClientDisconnectedException)
			{
			}
		}

		private void bSendMessage_Click(object sender, EventArgs e)
		{
			// The dialog is modal, and the using block disposes it after it closes.
			using (var form = new ServerMessageForm(_client))
			{
				form.ShowDialog();
			}
		}

		private void InitializeComponent()
		{
			this.lbClients = new ListBox();
			this.panel1 = new Panel();
			this.bSendMessage = new Button();
			this.bRefresh = new Button();
			this.bDisconnectClient = new Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lbClients
			// 
			this.lbClients.Dock = DockStyle.Fill;
			this.lbClients.FormattingEnabled = true;
			this.lbClients.Location = new Point(0, 0);
			this.lbClients.Name = "lbClients";
			this.lbClients.Size = new Size(298, 121);
			this.lbClients.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.bSendMessage);
			this.panel1.Controls.Add(this.bRefresh);
			this.panel1.Controls.Add(this.bDisconnectClient);
			this.panel1.Dock = DockStyle.Bottom;
			this.panel1.Location = new Point(0, 121);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(298, 29);
			this.panel1.TabIndex = 1;
			// 
			// bSendMessage
			// 
			this.bSendMessage.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.bSendMessage.Location = new Point(84, 3);
			this.bSendMessage.Name = "bSendMessage";
			this.bSendMessage.Size = new Size(130, 23);
			this.bSendMessage.TabIndex = 2;
			this.bSendMessage.Text = "Отправить сообщение";
			this.bSendMessage.UseVisualStyleBackColor = true;
			this.bSendMessage.Click += new EventHandler(this.bSendMessage_Click);
			// 
			// bRefresh
			// 
			this.bRefresh.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.bRefresh.Location = new Point(3, 3);
			this.bRefresh.Name = "bRefresh";
			this.bRefresh.Size = new Size(74, 23);
			this.bRefresh.TabIndex = 1;
			this.bRefresh.Text = "Обновить";
			this.bRefresh.UseVisualStyleBackColor = true;
			this.bRefresh.Click += new EventHandler(this.bRefresh_Click);
			// 
			// bDisconnectClient
			// 
			this.bDisconnectClient.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.bDisconnectClient.Location = new Point(220, 3);
			this.bDisconnectClient.Name = "bDisconnectClient";
			this.bDisconnectClient.Size = new Size(75, 23);
			this.bDisconnectClient.TabIndex = 0;
			this.bDisconnectClient.Text = "Отключить";
			this.bDisconnectClient.UseVisualStyleBackColor = true;
			this.bDisconnectClient.Click += new EventHandler(this.bDisconnectClient_Click);
			// 
			// ucClients
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.lbClients);
			this.Controls.Add(this.panel1);
			this.MinimumSize = new Size(298, 150);
			this.Name = "ucClients";
			this.Size = new Size(298, 150);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}

	/// <summary>
	/// A list item that pairs a client wrapper with a label. The label is computed in the
	/// constructor and returned by ToString, which the list box displays.
	/// </summary>
	public class HostClientDescription
	{
		private readonly HostClientWrapper _client;

		public HostClientWrapper Client
		{
			get { return _client; }
		}

		public String Description
		{
			get { return _description; }
		}
		private readonly String _description = String.Empty;
		private readonly String _customDescription = String.Empty;

		public HostClientDescription(UpdateHostClientWrapper2 client)
		{
			_client = client;
			// The status text must be set before GetDescription runs, because it is appended as
			// field {3}. Setting it afterwards would leave the status empty.
			_customDescription = client.Connected ? "Подключен" : "Ожидание";
			_description = GetDescription(client);
		}

		public HostClientDescription(UpdateClientWrapper client)
		{
			_client = client;
			_customDescription = client.Connected ? "Подключен" : "Ожидание";
			_description = GetDescription(client);
		}

		private String GetDescription(UpdateClientWrapper client)
		{
			String result = String.Empty;
			if (_client == null)
				return result;
			// The format puts the id first, then the type label in brackets, the version after a
			// colon and the status last. For example, id 5 and version 1.2 give "5 [label]:1.2
			// Подключен".
			result = String.Format("{2} [{0}]:{1} {3}", new ralraRex.Hosts.ClientTypeDescription(client.GetClientType()).Description, client.GetVersion(), _client.Id.ToString("#"), _customDescription);
			return result;
		}

		private String GetDescription(UpdateHostClientWrapper2 client)
		{
			String result = String.Empty;
			if (_client == null)
				return result;
			result = String.Format("{2} [{0}]:{1} {3}", new ClientTypeDescription2(client.ClientType).Description, client.Version.Version.VersionNumber, client.ClientId, _customDescription);
			return result;
		}

		public override string ToString()
		{
			return _description;
		}

		/// <summary>
		/// Two descriptions are equal when == holds for their wrapped clients, whatever their label
		/// text.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is HostClientDescription)
			{
				return ((HostClientDescription)obj)._client == _client;
			}
			return base.Equals(obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	/// <summary>
	/// Any ClientType2 value not listed in the switch throws ArgumentOutOfRangeException.
	/// FillClients does not catch that exception, so it propagates out of RefreshData.
	/// </summary>
	public class ClientTypeDescription2
	{
		private readonly ClientType2 _clientType;
		private readonly String _description;

		public ClientType2 ClientType
		{
			get { return _clientType; }
		}

		public String Description
		{
			get { return _description; }
		}

		public ClientTypeDescription2(ClientType2 clientType)
		{
			_clientType = clientType;
			switch (clientType)
			{
				case ClientType2.F3TAIL: _description = "Клиент F3 TAIL"; break;
				case ClientType2.Cashier3: _description = "АРМ Кассира"; break;
				case ClientType2.DownloadManagerConfigurator: _description = "Настройщик менеджера загрузок"; break;
				case ClientType2.DownloadManager: _description = "Менеджер загрузок"; break;
				case ClientType2.UpdateServerConfigurator: _description = "Настройщик сервера обновления"; break;
				case ClientType2.BackupAgentConfigurator: _description = "Настройщик агента резервного копирования"; break;
				case ClientType2.BackupAgent: _description = "Агент резервного копирования"; break;
				case ClientType2.ReplicationCore: _description = "Приложение репликаии (ядро)"; break;
				case ClientType2.ReplicationTransport: _description = "Приложение репликаии (транспорт)"; break;
				case ClientType2.ReplicationTransportEx: _description = "Приложение репликаии (транспорт Ex)"; break;
				case ClientType2.F3TailKIZClient: _description = "Приложение F3TailKIZClient"; break;
				case ClientType2.F3TailKIZServer: _description = "Приложение F3TailKIZServer"; break;
				default:
					throw new ArgumentOutOfRangeException("clientType");
			}
		}

		public override string ToString()
		{
			return _description;
		}
	}
}
