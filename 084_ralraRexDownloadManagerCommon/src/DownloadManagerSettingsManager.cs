/*
 * Acts as a client for the download manager's settings over .NET Remoting and also as an
 * update-host client. The constructor gets a remote proxy and starts a background loop that reads
 * the remote ConnectionState every 3 seconds, until disposal sets the stop event. Getters use
 * SafeServiceInvoke and return default values when disconnected or on failure. Setters and
 * settings operations use ServiceInvoke, which marks the connection lost on remoting or socket
 * errors and rethrows them wrapped. Event handler lists are updated with compare-exchange loops
 * instead of locks.
 */
using System;
using System.ComponentModel;
using System.Threading;
using ralraRex.Communication;
using ralraRex.CommonEx;
using ralraRex.Hosts;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.DownloadManager.Common {
  public class DownloadManagerSettingsManager
    : UpdateHostClient2, IDownloadManagerService, IDownloadManagerCachedSettings {
    #region Fields
    readonly Uri _serviceUri;
    readonly ManualResetEvent _evtStop;
    readonly IDownloadManagerService _service;
    #endregion
    #region ServiceUri
    public Uri ServiceUri {
      get { return _serviceUri; }
    }
    
    public static string GetServiceUri(string host, int port) {
      return string.Format("tcp://{0}:{1:0}/DownloadManagerService",
        host,
        port);
    }
    #endregion
    #region .ctor
    public DownloadManagerSettingsManager(string uri)
      : base("DownloadManagerSettingsManagerChannel") {
      _serviceUri = new Uri(uri);
      // Activator.GetObject only creates a transparent proxy and makes no network call, so an
      // unreachable service shows up later as remoting or socket exceptions.
      _service = (IDownloadManagerService) Activator.GetObject(
        typeof(IDownloadManagerService),
        uri);
      _evtStop = new ManualResetEvent(false);
      Disposing += OnDisposing;
      // Polling starts last, so _service and _evtStop are already assigned when the loop first
      // reads them.
      BeginPollConnectedState();
    }

    void OnDisposing(EventArgs e) {
      _evtStop.Set();
    }
    #endregion
    #region Connected
    /// <summary>
    /// Only RemotingException and SocketException are translated: each sets NotConnected and is
    /// rethrown as RemotingOperationException. Any other exception passes through and leaves the
    /// state unchanged.
    /// </summary>
    void ServiceInvoke(RemotingOperationDelegate op) {
      try {
        op();
      } catch(System.Runtime.Remoting.RemotingException e) {
        ConnectionState = DownloadManagerConnectionState.NotConnected;
        throw new RemotingOperationException(e);
      }catch(System.Net.Sockets.SocketException e) {
        ConnectionState = DownloadManagerConnectionState.NotConnected;
        throw new RemotingOperationException(e);
      }
    }

    /// <summary>
    /// Stores the result through a closure so the generic form reuses the same exception
    /// translation.
    /// </summary>
    T ServiceInvoke<T>(Func<T> op) {
      var res = default(T);
      ServiceInvoke(() => { res = op(); });
      return res;
    }

    /// <summary>
    /// While NotConnected, no remote call is made and default(T) is returned (0 for ports, null for
    /// strings). A failed call also returns default instead of throwing.
    /// </summary>
    T SafeServiceInvoke<T>(Func<T> op) {
      if(ConnectionState == DownloadManagerConnectionState.NotConnected) return default(T);
      
      try {
        return ServiceInvoke(op);
      } catch(RemotingOperationException) {
        return default(T);
      }
    }

    /// <summary>
    /// Written by the polling thread and by any failing call. Assigning it through ConnectionState
    /// raises the change event.
    /// </summary>
    private DownloadManagerConnectionState _connectionState;

    void BeginPollConnectedState() {
      RemotingOperationDelegate op = PollConnectedState;
      // BeginInvoke runs the polling loop on a thread-pool thread, and EndPollConnectedState is
      // its completion callback.
      op.BeginInvoke(EndPollConnectedState, null);
    }

    void PollConnectedState() {
      // The first poll runs at once. After that, WaitOne(3000) returns true once _evtStop is set,
      // which ends the loop; otherwise it returns false after 3 s and the loop polls again.
      do {
        try {
          var state = ServiceInvoke(() => _service.ConnectionState);
          ConnectionState = state;
        } catch(RemotingOperationException) {
          // Catching here keeps the loop alive after a failed read, so polling goes on and can
          // report reconnection.
          ConnectionState = DownloadManagerConnectionState.NotConnected;          
        }
      } while(!_evtStop.WaitOne(3000/*ms*/));
    }

    void EndPollConnectedState(IAsyncResult ar) {
      // EndInvoke must be called on the delegate that started the loop. That delegate is recovered
      // from the AsyncResult, and any exception the loop threw is discarded.
      var op = (RemotingOperationDelegate) ((System.Runtime.Remoting.Messaging.AsyncResult) ar).AsyncDelegate;
      try {
        op.EndInvoke(ar);
      } catch {
        
      }
    }

    #endregion
    #region OldVersion

    protected override string UpdaterExecutable {
      get { return "ralraRex.Updater.exe"; }
    }

    protected override string ConnectUri {
      // The address comes from the remote UpdateHost and UpdatePort, which read as null and 0
      // while disconnected.
      get { return GetUpdateHostUri(UpdateHost, UpdatePort); }
    }

    #region OldVersionError
    /// <summary>
    /// Backing delegate for OldVersionError; null while it has no handlers.
    /// </summary>
    Action<EventArgs> cb;
    public event Action<EventArgs> OldVersionError {
      add { 
        var x = cb;
        Action<EventArgs> tmp;
        // Combines the handler with a snapshot and publishes the result only if cb still equals
        // that snapshot. Otherwise it retries with the value another thread stored.
        do {
          tmp = x;
          var newx = (Action<EventArgs>) Delegate.Combine(tmp, value);
          x = Interlocked.CompareExchange<Action<EventArgs>>(ref cb, newx, tmp);
        } while(x != tmp);
      }
      remove { 
        var x = cb;
        Action<EventArgs> tmp;
        do {
          tmp = x;
          var newx = (Action<EventArgs>) Delegate.Remove(tmp, value);
          x = Interlocked.CompareExchange<Action<EventArgs>>(ref cb, newx, tmp);
        } while(x != tmp);
      }
    }

    void OnOldVersionError(EventArgs e) {
      if(cb != null) cb(e);
    }
    #endregion

    /// <summary>
    /// Calls the base with a zero timeout. OldVersionException raises OldVersionError and sets
    /// Cancel; UpdateInProgressException and any other exception end the call without setting
    /// Cancel.
    /// </summary>
    protected override void Connect(CancelEventArgs e, int aSecondTimeout) {
      try {
        base.Connect(e, 0);
      } catch(OldVersionException ex) {
        OnOldVersionError(EventArgs.Empty);
        e.Cancel = true;
      } catch(UpdateInProgressException) {
      } catch(Exception) {
      }
    }
    #endregion
    #region IDownloadManagerService Members
    
    public int UpdatePort {
      get {
        return SafeServiceInvoke(() => _service.UpdatePort);
      }
      set {
        // Reads the remote port first and writes only when the value differs, so an unchanged
        // value costs one remote read and no write.
        ServiceInvoke( () => {
          if(_service.UpdatePort == value) return false;
          _service.UpdatePort = value;
          return true;
        } );
      }
    }

    public string UpdateHost {
      get {
        return SafeServiceInvoke(() => _service.UpdateHost);
      }
      set {
        ServiceInvoke(() => {
        if(_service.UpdateHost == value) return false;
          _service.UpdateHost = value;
          return true;
        });
      }
    }
    #endregion

    public override ClientType2 ClientType {
      get { return ClientType2.DownloadManagerSettings; }
    }

    #region ConnectedChanged
    Action<EventArgs> cc;
    public event Action<EventArgs> ConnectionStateChanged {
      add {
        var x = cc;
        Action<EventArgs> tmp;
        do {
          tmp = x;
          var newx = (Action<EventArgs>) Delegate.Combine(tmp, value);
          x = Interlocked.CompareExchange<Action<EventArgs>>(ref cc, newx, tmp);
        } while(x != tmp);
      }
      remove {
        var x = cc;
        Action<EventArgs> tmp;
        do {
          tmp = x;
          var newx = (Action<EventArgs>) Delegate.Remove(tmp, value);
          x = Interlocked.CompareExchange<Action<EventArgs>>(ref cc, newx, tmp);
        } while(x != tmp);
      }
    }

    void OnConnectedStateChanged(EventArgs e) {
      if(cc != null) cc(e);
    }

    public DownloadManagerConnectionState ConnectionState {
      get {
        return _connectionState;
      }
      set {
        // The equality check means repeated polls that return the same state raise no event; only
        // a real change fires ConnectionStateChanged.
        if (_connectionState == value)
          return;

        _connectionState = value;
        OnConnectedStateChanged(EventArgs.Empty);
      }
    }
    #endregion
    #region ProxySettings

    public EProxyType ProxyType {
      get { return SafeServiceInvoke(() => _service.ProxyType); }
      // Setters throw RemotingOperationException on remoting or socket failure, unlike the
      // getters, which fall back to default values.
      set { ServiceInvoke(() => _service.ProxyType = value); }
    }

    public string ProxyHost {
      get { return SafeServiceInvoke(() => _service.ProxyHost); }
      set { ServiceInvoke(() => _service.ProxyHost = value); }
    }

    public int ProxyPort {
      get { return SafeServiceInvoke(() => _service.ProxyPort); }
      set { ServiceInvoke(() => _service.ProxyPort = value); }
    }

    public string ProxyUser {
      get { return SafeServiceInvoke(() => _service.ProxyUser); }
      set { ServiceInvoke(() => _service.ProxyUser = value); }
    }

    public string ProxyPass {
      get { return SafeServiceInvoke(() => _service.ProxyPass); }
      set { ServiceInvoke(() => _service.ProxyPass = value); }
    }

    public string ExcludeForUrls {
      get { return SafeServiceInvoke(() => _service.ExcludeForUrls); }
      set { ServiceInvoke(() => _service.ExcludeForUrls = value); }
    }

    public Uri FindProxy() {
      // Returns null when disconnected or when the remote lookup fails.
      return SafeServiceInvoke(_service.FindProxy);
    }

    #endregion
    #region Settings operations

    public void SaveSettings() {
      // Disconnect is reached only if the remote save did not throw.
      ServiceInvoke(_service.SaveSettings);
      Disconnect();
    }

    public void ResetSettings() {
      // Unlike SaveSettings, no Disconnect follows.
      ServiceInvoke(_service.ResetSettings);
    }

    #endregion
  }
}
