/*
 * User control that shows the updates the client reports and lets the user query for updates or
 * apply them. OnLoad subscribes to four client events and loads the data; Dispose removes the
 * subscriptions. A finished check, a finished update, or a finished query-update job reloads the
 * list through GetNewUpdates. State and busy changes only re-evaluate which buttons are enabled.
 * Handlers reach the UI thread through ServerForm.Syncronized or BeginInvoke.
 */
using System;
using System.Windows.Forms;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
	public partial class ucUpdate : UserControl
	{
		private readonly RemoteControlHostClient _client;

		public ucUpdate(RemoteControlHostClient client)
		{
			_client = client;
			InitializeComponent();
		}

		/// <summary>
		/// Subscriptions start here, once the control is loaded, so RefreshData and the handlers
		/// work on controls that already exist.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			_client.OnServerNotify += OnTaskExecuted;
			_client.OnServerNotify += OnServerNotify;
			_client.ConnectedChanged += OnClientConnectedChanged;
			_client.BusyStatusChanged += ClientOnBusyStatusChanged;
			RefreshData();
		}

		private void ClientOnBusyStatusChanged(object sender, BusyStatusEventArgs args)
		{
			var action = new Action(() =>
				{
					bCheck4Updates.Enabled = args.BusyStatus == BusyStatus.Idle;
				});
			// The event can come from another thread; BeginInvoke queues the change on the UI
			// thread without blocking the caller.
			if (InvokeRequired)
				BeginInvoke(action);
			else
				action();
		}

		private void OnClientConnectedChanged(EventArgs obj)
		{
			ServerForm.Syncronized(this, RefreshData);
		}

		protected override void Dispose(bool disposing)
		{
			// Handlers are removed before base.Dispose, so the client no longer calls into a
			// disposed control.
			_client.OnServerNotify -= OnServerNotify;
			_client.OnServerNotify -= OnTaskExecuted;
			_client.ConnectedChanged -= OnClientConnectedChanged;
			_client.BusyStatusChanged -= ClientOnBusyStatusChanged;
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void OnServerNotify(EventArgs e)
		{
			UpdateNotifyEventArgs une = e as UpdateNotifyEventArgs;
			// This returns only for null; other args that are not UpdateNotifyEventArgs fall
			// through, but every check below needs une, so nothing happens.
			if (une == null && e == null)
				return;
			if (une != null && (une.EventType == UpdateNotifyEvent.CheckFinished 
				|| une.EventType == UpdateNotifyEvent.UpdateFinished))
				ServerForm.Syncronized(this, RefreshData);
			if (une != null && une.EventType == UpdateNotifyEvent.StateChanged)
				ServerForm.Syncronized(this, SetControlsState);
			if (une != null && une.EventType == UpdateNotifyEvent.Error)
				MessageBox.Show(une.Message, @"Ошибка", MessageBoxButtons.OK);
		}

		private void OnTaskExecuted(EventArgs e)
		{
			JobNotifyEventArgs jne = e as JobNotifyEventArgs;
			if (jne == null)
				return;
			// IsAssignableFrom also matches subclasses of QueryUpdateTaskSettings; other events of
			// such a job are ignored.
			if (typeof (QueryUpdateTaskSettings).IsAssignableFrom(jne.TaskType) &&
			    jne.EventType == JobNotifyEvent.ExecuteFinished)
				ServerForm.Syncronized(this, RefreshData);
		}

		private void RefreshData()
		{
			var description = _client.GetNewUpdates();
			updateDescription.Init(description);
			SetControlsState();
		}

		private void SetControlsState()
		{
			// Example: connected, not updating, busy: Check is disabled, while Apply stays enabled
			// if the description is not empty.
			bCheck4Updates.Enabled = _client.Connected && !_client.IsUpdating && _client.CurrentBusyStatus == BusyStatus.Idle;
			bUpdate.Enabled = _client.Connected && !_client.IsUpdating && !updateDescription.IsEmpty;
			bAdditional.Enabled = _client.Connected && !_client.IsUpdating;
		}

		private void bUpdate_Click(object sender, EventArgs e)
		{
			if (updateDescription.IsEmpty)
				return;
			// The button is disabled before the call to prevent a second click; it stays disabled
			// if desc is null or the call throws, until SetControlsState runs again.
			bUpdate.Enabled = false;
			var desc = updateDescription.UpdateDescription;
			if (desc == null) 
				return;
			try
			{
				_client.BeginProcessUpdate(desc.Diff);
			}
			catch (Exception ex)
			{
				ShowError(ex);
			}
		}

		private void ShowError(Exception ex)
		{
			MessageBox.Show(ex.Message, @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}

		private void bAdditional_Click(object sender, EventArgs e)
		{
			// Opens the menu directly below the button, aligned with its left edge.
			cmsAdditional.Show(bAdditional, 0, bAdditional.Height);
		}

		private void tsmiServerVersion_Click(object sender, EventArgs e)
		{
		}

		private void bCheck4Updates_Click(object sender, EventArgs e)
		{
			try
			{
				_client.QueueQueryUpdate();
			}
			catch (Exception ex)
			{
				ShowError(ex);
			}
		}
	}
}
