/*
 * Adds the interactive side of connecting. Host and port come from application settings; after a
 * failed attempt a dialog lets the user edit them and the attempt is retried, and the settings are
 * saved once a connection is made. Server messages of type CustomMessageArgs are shown in a
 * message box.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ralraRex.Hosts
{
	public abstract class UserInteractiveUpdateHostClient : LicensedUpdateHostClient2
	{
		private readonly IAppSettings _settingsManager;
		private readonly ClientConfig _config;

		public string UpdateHost { get { return _config.UpdateHost; } }
		public int UpdatePort { get { return _config.UpdatePort; } }

		/// <summary>
		/// Built from the current config on each read, so values edited in the dialog apply to the
		/// next attempt.
		/// </summary>
		protected override string ConnectUri
		{
			get
			{
				return GetUpdateHostUri(_config.UpdateHost, _config.UpdatePort);
			}
		}

		protected UserInteractiveUpdateHostClient(string channelName) : base(channelName)
		{
			_settingsManager = new ConfigurationAppSettings();
			_config = ClientConfig.Read(_settingsManager);
			OnServerMessage += OnServerMessageImpl;
		}

		private void OnServerMessageImpl(EventArgs e)
		{
			CustomMessageArgs args = e as CustomMessageArgs;
			if (args != null)
			{
				MessageBoxIcon icon = MessageBoxIcon.Asterisk;
				// Warning, Info and Error map to their own icons; any other type keeps the
				// Asterisk default.
				switch (args.MessageType)
				{
					case CustomMessageType.Warning:
						icon = MessageBoxIcon.Exclamation;
						break;
					case CustomMessageType.Info:
						icon = MessageBoxIcon.Asterisk;
						break;
					case CustomMessageType.Error:
						icon = MessageBoxIcon.Hand;
						break;
				}
				MessageBox.Show(args.Message,"Сообщение от сервера",MessageBoxButtons.OK,icon);
			}
		}

		/// <summary>
		/// True means the user confirmed new settings and the loop should retry; those settings are
		/// saved only after a later connect succeeds. False, from Cancel or closing the dialog,
		/// cancels the connect.
		/// </summary>
		protected virtual bool ProcessConnectError(Exception ex)
		{
			using (var form = new ralraRex.Hosts.HostClient.RemoteServerConnectForm())
			{
				form.UpdateHost = _config.UpdateHost;
				form.UpdatePort = _config.UpdatePort;
				if (form.ShowDialog() != DialogResult.OK) return false;
				_config.UpdateHost = form.UpdateHost;
				_config.UpdatePort = form.UpdatePort;
			}
			return true;
		}

		protected override void Connect(CancelEventArgs e , int aSecondTimeOut = 0)
		{
			// Loops until connected. TimeoutException and ThreadAbortException set Cancel and
			// return without prompting, which also stops AutoConnect. OldVersionException and
			// UpdateInProgressException save the config and rethrow, leaving the client connected.
			while (!Connected)
			{
				try
				{
					base.Connect(e, aSecondTimeOut);
					ClientConfig.Write(_settingsManager, _config);
				}
				catch (OldVersionException)
				{
					Hosts.ClientConfig.Write(_settingsManager, _config);
					throw;
				}
				catch (UpdateInProgressException)
				{
					Hosts.ClientConfig.Write(_settingsManager, _config);
					Connected = true;
					throw;
				}
				catch (TimeoutException)
				{
					e.Cancel = true;
					return;
				}
				catch (System.Threading.ThreadAbortException)
				{
					e.Cancel = true;
					return;
				}
				catch (Exception ex)
				{
					if (!ProcessConnectError(ex))
					{
						e.Cancel = true;
						return;
					}
				}
			}
		}
	}
}
