/*
 * Keeps a remoting connection to an update host. Connect gets a proxy for ConnectUri, registers
 * this object with the host and sets Connected, whose setter keeps two wait handles and the
 * ConnectedChanged event in step. Remote calls go through Invoke, which turns transport failures
 * into a disconnect plus RemotingOperationException. AutoConnect polls the host every ten seconds
 * until disposal stops it, and GetClientUpdater feeds the host's update files to ClientUpdater2,
 * whose staged updater StartUpdater launches.
 */
using ralraRex.MetaData.Core;
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using System.ComponentModel;
using ralraRex.MetaData;

namespace ralraRex.Hosts
{
	public abstract class UpdateHostClient2 : RemoteClient, IUpdateHostClient2
	{
		/// <summary>
		/// A remoting proxy set by each connect attempt. It stays null before the first attempt,
		/// which Disconnect checks for.
		/// </summary>
		protected IUpdateHost Host;

		/// <summary>
		/// Calls GetUpdateFiles2 through the owning client's Invoke, so a transport failure marks
		/// the client disconnected before the exception reaches ClientUpdater2.
		/// </summary>
		class UpdateFilesSource : IUpdateFilesSource
		{
			private readonly IUpdateHost _host;
			private readonly UpdateHostClient2 _client;

			public UpdateFilesSource(IUpdateHost host, UpdateHostClient2 client)
			{
				_host = host;
				_client = client;
			}

			public string[] GetUpdateFiles()
			{
				if (_host == null) throw new Exception("Необходимо сначала подключиться");
				return _client.Invoke(() => _host.GetUpdateFiles2(_client));
			}
		}

		private bool _connected;
		/// <summary>
		/// _evtConnected and _evtDisconnected always hold opposite states that mirror _connected.
		/// _evtStop is set once on disposal to end the AutoConnect loop.
		/// </summary>
		private readonly ManualResetEvent _evtConnected;
		private readonly ManualResetEvent _evtDisconnected;
		private readonly ManualResetEvent _evtStop;
		private readonly VersionFileStore _store;

		protected abstract string ConnectUri { get; }
		protected abstract string UpdaterExecutable { get; }
		public abstract ClientType2 ClientType { get; }

		#region Events

		private Action<EventArgs> _onConnectedChanged;
		private Action<EventArgs> _onServerMessage;

		public static string GetUpdateHostUri(string host, int port)
		{
			return String.Format("tcp://{0}:{1:0}/UpdateHost", host, port);
		}

		/// <summary>
		/// Runs the host call on a thread-pool thread and returns at once; nothing waits for it to
		/// finish.
		/// </summary>
		public void BeginUpdate()
		{
			Action op = Host.BeginProcessUpdate;
			op.BeginInvoke(null, null);
		}

		public event Action<EventArgs> ConnectedChanged
		{
			add
			{
				Action<EventArgs> initialHandler = _onConnectedChanged;
				Action<EventArgs> assumedHandler;
				do
				{
					assumedHandler = initialHandler;
					Action<EventArgs> newHandler = (Action<EventArgs>)Delegate.Combine(assumedHandler, value);
					initialHandler = Interlocked.CompareExchange(ref _onConnectedChanged, newHandler, assumedHandler);
				} while (initialHandler != assumedHandler);
			}
			remove
			{
				Action<EventArgs> initialHandler = _onConnectedChanged;
				Action<EventArgs> assumedHandler;
				do
				{
					assumedHandler = initialHandler;
					Action<EventArgs> newHandler = (Action<EventArgs>)Delegate.Remove(assumedHandler, value);
					initialHandler = Interlocked.CompareExchange(ref _onConnectedChanged, newHandler, assumedHandler);
				} while (initialHandler != assumedHandler);
			}
		}

		#endregion

		#region Properties

		public virtual string ClientId
		{
			get { return Environment.MachineName; }
		}

		#endregion Properties

		protected UpdateHostClient2(string channelName) : base(channelName)
		{
			_connected = false;
			_evtConnected = new ManualResetEvent(false);
			_evtDisconnected = new ManualResetEvent(true);
			_evtStop = new ManualResetEvent(false);
			_store = new VersionFileStore(DirUtils.LocalDir);
			// Hooking the base Disposing event makes Dispose stop auto-connect and disconnect
			// before RemoteClient unregisters the channel.
			Disposing += OnDisposing;
		}

		#region Public methods

		public VersionFile Version
		{
			get { return _store.Get(); }
		}

		public event Action<EventArgs> OnServerMessage
		{
			add
			{
				Action<EventArgs> initialHandler = _onServerMessage;
				Action<EventArgs> assumedHandler;
				do
				{
					assumedHandler = initialHandler;
					Action<EventArgs> newHandler = (Action<EventArgs>)Delegate.Combine(assumedHandler, value);
					initialHandler = Interlocked.CompareExchange(ref _onServerMessage, newHandler, assumedHandler);
				} while (initialHandler != assumedHandler);
			}
			remove
			{
				Action<EventArgs> initialHandler = _onServerMessage;
				Action<EventArgs> assumedHandler;
				do
				{
					assumedHandler = initialHandler;
					Action<EventArgs> newHandler = (Action<EventArgs>)Delegate.Remove(assumedHandler, value);
					initialHandler = Interlocked.CompareExchange(ref _onServerMessage, newHandler, assumedHandler);
				} while (initialHandler != assumedHandler);
			}
		}

		public virtual void ServerMessage(EventArgs e)
		{
			// The local copy keeps a concurrent unsubscribe from clearing the field between the
			// null test and the call.
			var serverMessage = _onServerMessage;
			if (serverMessage != null) serverMessage(e);
		}

		#endregion

		#region IHostClient Members

		public void Disconnected(Object sender, EventArgs e)
		{
			Connected = false;
		}

		#endregion

		void OnDisposing(EventArgs e)
		{
			_evtStop.Set();
			Disconnect();
		}

		void OnConnectedChanged(EventArgs e)
		{
			if (_onConnectedChanged!= null)
			{
				_onConnectedChanged(e);
			}
		}
		
		public bool Connected
		{
			get { return _connected; }
			protected set
			{
				// Setting the same value returns early, so the wait handles and ConnectedChanged
				// change only on a real transition. Handlers run on the thread that set the value.
				if (_connected == value) return;
				_connected = value;
				if (!_connected)
				{
					_evtConnected.Reset();
					_evtDisconnected.Set();
				}
				else
				{
					_evtConnected.Set();
					_evtDisconnected.Reset();
				}
				OnConnectedChanged(EventArgs.Empty);
			}
		}

		public bool WaitConnect(int timeout)
		{
			return _evtConnected.WaitOne(timeout);
		}

		public bool WaitDisconnect(int timeout)
		{
			return _evtDisconnected.WaitOne(timeout);
		}

		/// <summary>
		/// Only SocketException and RemotingException are translated, after the client is marked
		/// disconnected. Any other exception passes through unchanged.
		/// </summary>
		public void Invoke(RemotingOperationDelegate op)
		{
			try
			{
				op();
			}
			catch (SocketException e)
			{
				Connected = false;
				throw new RemotingOperationException(e);
			}
			catch (RemotingException e)
			{
				Connected = false;
				throw new RemotingOperationException(e);
			}
		}

		public T Invoke<T>(Func<T> op)
		{
			T t = default(T);
			Invoke(() => t = op());
			return t;
		}

		public T SafeInvoke<T>(Func<T> op)
		{
			// Returns default(T), such as null for string[], when the client is disconnected or
			// the call fails in transport. A failed call has already cleared Connected.
			if (!Connected) return default(T);
			try
			{
				return Invoke(op);
			}
			catch (RemotingOperationException)
			{
				return default(T);
			}
		}

		public void Connect()
		{
			Connect(new CancelEventArgs(), 0);
		}

		public void Connect(Int32 aSecondTimeOut)
		{
			Connect(new CancelEventArgs(), aSecondTimeOut);
		}

		/// <summary>
		/// The timeout is in seconds, and 0 runs the attempt on the calling thread.
		/// OldVersionException and UpdateInProgressException still count as connected but are
		/// rethrown afterwards. Example: a value of 5 joins the worker for 5000 ms. If it has not
		/// connected by then, it is aborted, and with no captured exception a TimeoutException
		/// follows.
		/// </summary>
		protected virtual void Connect(CancelEventArgs e, Int32 aSecondTimeOut = 0)
		{
			Exception locEx = null;
			var act = new Action
			(
				() =>
				 {

					 try
					 {
						 Host = (IUpdateHost)Activator.GetObject(typeof(IUpdateHost), ConnectUri);
						 Host.Connect(this);
						 Connected = true;
					 }
					 catch (OldVersionException exception)
					 {
						 locEx = exception;
						 Connected = true;
					 }
					 catch (UpdateInProgressException ex)
					 {
						 locEx = ex;
						 Connected = true;
					 }
					 catch (Exception exception)
					 {
						 locEx = exception;
					 }
				 }
			);

			if ( aSecondTimeOut > 0 )
			{
				var thr = new Thread( act.Invoke );
				thr.Start();
				thr.Join(aSecondTimeOut * 1000);
				if ( !Connected )
				{
					thr.Abort();
				}
			}
			else act( );
			// A captured exception is thrown in preference to the timeout, so failures that
			// happened before the deadline keep their own type.
			if (locEx != null) throw locEx;
			if (!Connected) throw new TimeoutException("Время подключения превысило заданное.");

		}

		public void BeginAutoConnect()
		{
			// The loop runs on a thread-pool thread, and EndAutoConnect collects and discards
			// whatever ends it.
			RemotingOperationDelegate op = AutoConnect;
			op.BeginInvoke(EndAutoConnect, null);
		}

		/// <summary>
		/// Each pass reconnects when needed, then checks the link with CheckConnection and marks
		/// the client disconnected on failure. The loop ends when a connect attempt sets Cancel,
		/// when Connect throws, or when _evtStop is set during the ten-second wait.
		/// </summary>
		private void AutoConnect()
		{
			while (true)
			{
				if (!Connected)
				{
					var e = new CancelEventArgs(false);
					Connect(e);
					if (e.Cancel) return;
				}
				if (Connected)
				{
					try
					{
						RemotingOperationDelegate opCheck = () => Host.CheckConnection(this);
						Invoke(opCheck);
					}
					catch (RemotingOperationException)
					{
						Connected = false;
					}
					catch (ClientUnavailableException)
					{
						Connected = false;
					}
				}
				if (_evtStop.WaitOne(10000)) return;
			}
		}

		public string[] GetUpdateProgress()
		{
			// Once a host proxy exists, yields null when the client is disconnected or the call
			// fails in transport.
			return SafeInvoke(Host.UpdateProgress);
		}

		void EndAutoConnect(IAsyncResult ar)
		{
			RemotingOperationDelegate op = (RemotingOperationDelegate)((AsyncResult)ar).AsyncDelegate;
			try
			{
				op.EndInvoke(ar);
			}
			catch (Exception)
			{
			}
		}

		public ClientUpdater2 GetClientUpdater()
		{
			// The updater keeps the current Host, so a later reconnect does not change the proxy
			// it uses.
			Debug.Assert(Host != null);
			var src = new UpdateFilesSource(Host, this);
			return new ClientUpdater2(src, UpdaterExecutable);
		}

		/// <summary>
		/// Passes this process's id, its executable name and directory, and its command-line
		/// arguments after the first. Example: a program started as "app.exe /a /b" sends /args:"/a
		/// /b". The working directory is the local directory, where ClientUpdater2.Prepare places
		/// the updater.
		/// </summary>
		public virtual void StartUpdater()
		{
			String[] commandLineArgs = Environment.GetCommandLineArgs();
			ProcessStartInfo info = new ProcessStartInfo();
			info.Arguments = String.Format("/processId:{0} /run:\"{1}\" /localDir:\"{2}\" /args:\"{3}\"", Process.GetCurrentProcess().Id,
							 Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName), Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), String.Join(" ", commandLineArgs, 1, commandLineArgs.Length - 1));
			info.FileName = UpdaterExecutable;
			info.UseShellExecute = true;
			info.WorkingDirectory = DirUtils.LocalDir;
			Process.Start(info);
		}

		public void Disconnect()
		{
			// A client that never connected, or is already disconnected, does nothing here.
			if (Host == null) return;
			if (!Connected)
			{
				return;
			}
			try
			{
				try
				{
					// Any failure while notifying the host is ignored, and the finally still marks
					// the client disconnected.
					Host.Disconnect(this);
				}
				catch (Exception)
				{
				}
			}
			finally
			{
				Connected = false;
			}
		}
	}
}
