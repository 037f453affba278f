/*
 * Runs a service once per host connection. Start waits for the host to connect, calls the
 * subclass's StartService, then waits for the disconnect, and repeats until the host reports
 * Stopping. CancelRun lets running work notice a lost connection or a stop request.
 */
using System;
using ralraRex.CommonEx;
using ralraRex.MetaData.Core;

namespace ralraRex.DownloadManager.Common {
  public abstract class BaseDownloadManagerService {
    #region Fields

    private readonly IDownloadManagerServiceHost _serviceHost;

    #endregion
    #region abstract void StartService()

    protected abstract void StartService();

    #endregion
    #region .ctor

    protected BaseDownloadManagerService(IDownloadManagerServiceHost serviceHost) {
      _serviceHost = serviceHost;
    }

    #endregion
    #region Start()

    public void Start() {
      do {
        _serviceHost.WaitConnect(-1);
        try {
          StartService();
          _serviceHost.WaitDisconnect(-1);
        }catch(Exception) {
          _serviceHost.WaitDisconnect(-1);
        }
      } while(!_serviceHost.Stopping);
    }

    #endregion

    public bool CancelRun { get { return !_serviceHost.Connected || _serviceHost.Stopping; } }
  }
}
