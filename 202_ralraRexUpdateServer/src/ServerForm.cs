/*
 * Shows the update server's categories in a fixed tree and hosts, in the right split panel, one
 * user control matching the selected node. The form listens to the remote-control client's
 * connection, notification and busy-status events, moves every resulting UI change onto the UI
 * thread, and disables navigation, settings and closing while the client reports work in progress.
 * Window size and splitter position are read from the registry when the form is built and written
 * back on close. The log and connections windows are created on first use and reused until
 * disposed.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;
using ralraRex.Hosts;
using ralraRex.MetaData.Core;
using ralraRex.UpdateServer.Common;

namespace ralraRex.UpdateServer
{
	public partial class ServerForm : Form
	{
		/// <summary>
		/// Passed to every hosted control and child window; its events are subscribed in the public
		/// constructor and unsubscribed in Dispose.
		/// </summary>
		private readonly RemoteControlHostClient _client;
		private readonly JobListMessageCache _jobListMessageCache;
		private readonly ServerLogFormLogger _logger; 

		private void FormatCaption()
		{
			Text = GetCaption(_client);
		}

		/// <summary>
		/// The version shown is the last patch when patches exist, otherwise the base version: with
		/// three patches it is Patches[2]. A null VersionFile yields the no-connection caption.
		/// </summary>
		public static string GetCaption(RemoteControlHostClient client)
		{
			string result = String.Format("Сервер обновлений ({0}) Нет соединения", client.Uri);
			var vf = client.Environment.VersionFile;
			if (vf != null)
			{
				DatedVersionNumber2 lastVersion = vf.Patches.Length == 0 ? vf.Version : vf.Patches[vf.Patches.Length - 1];
				result = String.Format("Сервер обновлений ({0}) V{1}", client.Uri, lastVersion.VersionNumber);
			}
			return result;
		}

		/// <summary>
		/// The public constructor chains here, so the designer controls and the tree nodes exist
		/// before the client fields are assigned.
		/// </summary>
		private ServerForm()
		{
			InitializeComponent();
			CreateNodes();
		}

		public ServerForm(RemoteControlHostClient client, JobListMessageCache jobListMessageCache, ServerLogFormLogger logger)
			: this()
		{
			_client = client;
			_jobListMessageCache = jobListMessageCache;
			_logger = logger;

			// The busy state is applied last from the client's current value, so a status already
			// set before the subscription is still reflected.
			FormatCaption();
			SetControlsState();
			ApplySettings();

			_client.OnServerNotify += OnServerNotfy;
			_client.ConnectedChanged += OnClientConnectedChanged;

			_client.BusyStatusChanged += ClientOnBusyStatusChanged;
			busyStatusLabel.Text = "Ведется работа с обновлениями";
			busyStatusBar.Style = ProgressBarStyle.Marquee;
			HandleBusyStatus(_client.CurrentBusyStatus);
		}

		private void ClientOnBusyStatusChanged(object sender, BusyStatusEventArgs args)
		{
			HandleBusyStatus(args.BusyStatus);
		}

		private void OnClientConnectedChanged(EventArgs e)
		{
			Syncronized(this, FormatCaption);
			Syncronized(this, SetControlsState);
		}

		/// <summary>
		/// Returns silently for a disposed or disposing control. Off the UI thread it re-posts
		/// itself with BeginInvoke, so the disposal check is repeated on the UI thread before op
		/// runs. The call is asynchronous, and callers do not wait for op.
		/// </summary>
		public static void Syncronized(Control control, MethodInvoker op)
		{
			if (control.IsDisposed || control.Disposing)
			{
				return;
			}
			if (control.InvokeRequired)
			{
				control.BeginInvoke(new StaticSyncronizedDelegate(Syncronized), control, op);
				return;
			}
			op();
		}

		private void OnServerNotfy(EventArgs e)
		{
			var options = e as UpdateNotifyEventArgs;
			if (options == null)
			{
				return;
			}
			// Only these four success events re-evaluate the settings button; all other
			// notifications are ignored.
			var needToUpdate =
				options.EventType == UpdateNotifyEvent.UploadVersionSuccess
				||
				options.EventType == UpdateNotifyEvent.VersionDataChangedSuccess
				||
				options.EventType == UpdateNotifyEvent.OldVersionDeletedSuccess
				||
				options.EventType == UpdateNotifyEvent.DeleteOldSuccess;

			if (needToUpdate)
			{
				Syncronized(this, SetControlsState);
			}
		}

		private void SetControlsState()
		{
			// Settings are available only while connected and not updating.
			bSettings.Enabled = _client.Connected && !_client.IsUpdating;
		}

		/// <summary>
		/// Event handlers are removed first so the client's events stop calling into a form being
		/// disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			_client.OnServerNotify -= OnServerNotfy;
			_client.ConnectedChanged -= OnClientConnectedChanged;
			_client.BusyStatusChanged -= ClientOnBusyStatusChanged;
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private delegate void StaticSyncronizedDelegate(Control control, MethodInvoker op);

		public ServerCategory? CurrentCategory
		{
			get
			{
				var node = tvServer.SelectedNode;
				// Every node built by CreateNodes carries a ServerCategory tag, so the unboxing
				// matches them.
				return node == null ? null : (ServerCategory?)node.Tag;
			}
		}

		public event EventHandler CurrentCategoryChanged;

		private void OnCurrentCategoryChanged(EventArgs e)
		{
			var events = CurrentCategoryChanged;
			if (events != null)
			{
				events(this, e);
			}
		}

		/// <summary>
		/// A null category or the one already selected does nothing, and a category without a node
		/// throws ArgumentException. Setting SelectedNode raises AfterSelect, which swaps the
		/// hosted control and raises CurrentCategoryChanged.
		/// </summary>
		public void SetCurrentCategory(ServerCategory? serverCategory)
		{
			if (null == serverCategory)
			{
				return;
			}
			if (serverCategory == CurrentCategory)
			{
				return;
			}
			TreeNode node = null;
			foreach (TreeNode tn in tvServer.Nodes)
			{
				if (serverCategory == (ServerCategory)tn.Tag)
				{
					node = tn;
					break;
				}
			}
			if (node == null)
			{
				throw new ArgumentException("serverCategory");
			}
			tvServer.SelectedNode = node;
		}

		private void HandleBusyStatus(BusyStatus status)
		{
			Action<BusyStatus> action = st =>
				{
					// The lambda is always invoked with status, so st and status hold the same
					// value. AwaitExecution and InProgress get their own texts; any other non-None
					// status shows the bar with an empty label. While busy, the settings and
					// connections buttons, the tree and the window's control box are disabled, so
					// the user can neither navigate nor close the form.
					bool constructStatusIsVisible = st != BusyStatus.None;
					busyStatusLabel.Text = status == BusyStatus.AwaitExecution ? "Обновление: подготовка задачи" :
						status == BusyStatus.InProgress ? "Обновление: выполняется работа" : string.Empty;
					busyStatusLabel.Visible = constructStatusIsVisible;
					busyStatusBar.Visible = constructStatusIsVisible;
					bSettings.Enabled = !constructStatusIsVisible;
					bClients.Enabled = !constructStatusIsVisible;
					ControlBox = !constructStatusIsVisible;
					tvServer.Enabled = !constructStatusIsVisible;
				};
			// BeginInvoke queues the action without waiting, so the UI may update after this
			// method returns.
			if (bSettings.InvokeRequired)
			{
				BeginInvoke(action, status);
				return;
			}
			action(status);
		}

		/// <summary>
		/// Three top-level nodes in a fixed order, with the server node selected initially.
		/// </summary>
		private void CreateNodes()
		{
			TreeNode serverNode = new TreeNode("Сервер");
			serverNode.Name = "tnServer";
			serverNode.Tag = ServerCategory.Server;

			TreeNode updateNode = new TreeNode("Обновление");
			updateNode.Name = "tnUpdate";
			updateNode.Tag = ServerCategory.Update;

			TreeNode jobsNode = new TreeNode("Задания");
			jobsNode.Name= "tnJobs";
			jobsNode.Tag = ServerCategory.Jobs;

			tvServer.Nodes.AddRange(new TreeNode[] {serverNode, updateNode, jobsNode});
			tvServer.SelectedNode = serverNode;
		}

		/// <summary>
		/// Restoring a maximized window to Normal lets FormClosed see Normal and save the restored
		/// size; a minimized window stays minimized, so nothing is saved.
		/// </summary>
		private void ServerForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (WindowState == FormWindowState.Maximized)
			{
				WindowState = FormWindowState.Normal;
			}
		}

		public event EventHandler ShowSettings;

		private void OnShowSettings(EventArgs e)
		{
			var events = ShowSettings;
			if (events != null)
			{
				events(this, e);
			}
		}

		private void bSettings_Click(object sender, System.EventArgs e)
		{
			OnShowSettings(EventArgs.Empty);
		}

		/// <summary>
		/// A missing, non-numeric, zero or negative value keeps the designer default: 784×561 with
		/// the splitter at 234.
		/// </summary>
		private void ApplySettings()
		{
			string widthValue = MetaData.Core.Utils.RegistryLoad("UpdateServer$Form$Width", null);
			int width;
			if (int.TryParse(widthValue, out width) && (width > 0))
			{
				this.Width = width;
			}
			string heightValue = MetaData.Core.Utils.RegistryLoad("UpdateServer$Form$Height", null);
			int height;
			if (int.TryParse(heightValue, out height) && (height > 0))
			{
				this.Height = height;
			}
			string splitterValue = MetaData.Core.Utils.RegistryLoad("UpdateServer$Form$SplitterPos", null);
			int splitterDistance;
			if (int.TryParse(splitterValue, out splitterDistance) && (splitterDistance > 0))
			{
				this.scMain.SplitterDistance = splitterDistance;
			}
		}

		private void ServerForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (WindowState == FormWindowState.Normal) SaveSettings();
		}

		private void SaveSettings()
		{
            MetaData.Core.Utils.RegistrySave("UpdateServer$Form$Width", Width.ToString());
            MetaData.Core.Utils.RegistrySave("UpdateServer$Form$Height", Height.ToString());
            MetaData.Core.Utils.RegistrySave("UpdateServer$Form$SplitterPos", scMain.SplitterDistance.ToString());
		}

		/// <summary>
		/// When the hosted control already matches the node, nothing is rebuilt and no event is
		/// raised. Otherwise the old control is disposed and the label is cleared. A node without a
		/// ServerCategory tag leaves the panel empty and raises no event.
		/// </summary>
		private void tvServer_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (!NeedChangeControl())
			{
				return;
			}

			ClearControls();
			lSelectedNode.Text = string.Empty;
			if (tvServer.SelectedNode == null || tvServer.SelectedNode.Tag == null || !(tvServer.SelectedNode.Tag is ServerCategory))
			{
				return;
			}
			lSelectedNode.Text = tvServer.SelectedNode.Text;

			UserControl ctrl = null;
			switch ((ServerCategory)tvServer.SelectedNode.Tag)
			{
				case ServerCategory.Server:
					//detail
					ctrl = new ucUpdateServerControl(_client);
					break;
				case ServerCategory.Update:
					//update
					ctrl = new ucUpdate(_client);
					break;
				case ServerCategory.Jobs:
					//jobs
					ctrl = new ucJobList(_jobListMessageCache, _client);
					break;
                default:
					throw new ArgumentOutOfRangeException();
			}
			ctrl.Dock = DockStyle.Fill;
			scMain.Panel2.Controls.Add(ctrl);

			OnCurrentCategoryChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Only the first child of Panel2 counts as the current control. With no selection, the
		/// result is true only when there is a control to remove. With a selection, the result is
		/// false only when the current control's type matches the node's category.
		/// </summary>
		private bool NeedChangeControl()
		{
			TreeNode selectedNode = tvServer.SelectedNode;

			Control currentControl = null;
			foreach (Control c in scMain.Panel2.Controls)
			{
				currentControl = c;
				break;
			}

			if (selectedNode == null && currentControl != null)
			{
				return true;
			}

			if (selectedNode == null && currentControl == null)
			{
				return false;
			}

			var nodeTag = (ServerCategory)selectedNode.Tag;
			switch (nodeTag)
			{
				case ServerCategory.Server:
					if (currentControl is ucUpdateServerControl)
					{
						return false;
					}
					break;
				case ServerCategory.Update:
					if (currentControl is ucUpdate)
					{
						return false;
					}
					break;
				case ServerCategory.Jobs:
					//jobs
					if (currentControl is ucJobList)
					{
						return false;
					}
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
			return true;
		}

		/// <summary>
		/// Each hosted control is disposed, then the collection is emptied.
		/// </summary>
		private void ClearControls()
		{
			foreach (Control ctrl in scMain.Panel2.Controls)
			{
				ctrl.Dispose();
			}
			scMain.Panel2.Controls.Clear();
		}

		/// <summary>
		/// Collapsing is always cancelled.
		/// </summary>
		private void tvServer_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
		{
			e.Cancel = true;
		}

		/// <summary>
		/// The log window is reused while alive and recreated once disposed. It is shown owned by
		/// this form, brought to the front and scrolled to its end on every click.
		/// </summary>
		private ServerLogForm logForm;
		private void bLog_Click(object sender, EventArgs e)
		{
			if (logForm == null || logForm.IsDisposed)
			{
				logForm = new ServerLogForm(_logger);
			}

			if (!logForm.Visible)
			{
				logForm.Show(this);
			}
			logForm.Activate();
			logForm.Scroll2End();
		}

		/// <summary>
		/// Same reuse pattern as the log window; its data is refreshed on every click.
		/// </summary>
		private ServerClientsForm clientsForm;
		private void bClients_Click(object sender, System.EventArgs e)
		{
			if (clientsForm == null || clientsForm.IsDisposed)
			{
				clientsForm = new ServerClientsForm(_client);
			}

			if (!clientsForm.Visible)
			{
				clientsForm.Show(this);
			}
			clientsForm.Activate();
			clientsForm.RefreshData();
		}
	}
}
