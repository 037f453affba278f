/*
 * Reacts to server command events for a client main form. Disconnect commands close the host
 * connection and exit the application. Update-available commands are copied into parameters and
 * shown in a dialog through an asynchronous delegate call. Error-notify commands are wrapped in an
 * error message and raised through Notifier. A shared lock object lets only one update dialog run
 * at a time.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using ralraRex.Hosts;
using ralraRex.MetaData;
using ralraRex.MetaData.Client.Report;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaTest {
    class ServerCommandMessageController {
        private readonly ralraRex.MetaData.Client.ClientMainForm _parentForm;

        readonly object _locker = new object();

        public ServerCommandMessageController(ralraRex.MetaData.Client.ClientMainForm parentForm) {
            this._parentForm = parentForm;
        }
        private delegate void ShowUpdateAvailableWindowAsync(UpdateAvaibleParams updateParams);
        public void ShowUpdateAvailableWindow(UpdateAvaibleParams updateParams) {
            # region Monitor
            bool _locked = false;
            // TryEnter with no timeout returns at once, so if another call already holds the lock
            // and is showing the dialog, this request is dropped rather than queued.
            Monitor.TryEnter(_locker, ref _locked);
            if (!_locked) {
                return;
            }
            # endregion
            try {
                var _result = _parentForm.ShowUpdateAvailableDialog(updateParams);
                // On Yes the update is begun before the connection is dropped and the application
                // exits, and the finally block still releases the lock.
                if (_result == DialogResult.Yes) {
                    ralraRex.Hosts.prinoTo2LicensedUpdateHostClient2.Instance.BeginUpdate();
                    ralraRex.Hosts.prinoTo2LicensedUpdateHostClient2.Instance.Disconnect();
                    System.Windows.Forms.Application.Exit();
                }
            } finally {
                Monitor.Exit(_locker);
            }
        }
        public void OnServerCommand(EventArgs obj) {
            // Any event not of ServerCommandEventArgs type is ignored.
            if (!(obj is ServerCommandEventArgs))
                return;
            if (obj is ServerCommandKizErrNotifyEventArgs) {
                var evt = (ServerCommandKizErrNotifyEventArgs)obj;
                var error = new ralraRex.MetaData.Core.ErrorMessage(evt.Message);
                ralraRex.Kiz.ErrorNotify.MessageHandler.Init();
                Notifier.OnMessageInitEvent(null, new ralraRex.MetaData.MessageEventArgs(error));
            }
            if (obj is ServerCommandDisconnectSafeEventArgs) {
                ralraRex.Hosts.prinoTo2LicensedUpdateHostClient2.Instance.Disconnect();
                System.Windows.Forms.Application.Exit();
            } else if (obj is ServerCommandShowUpdateAvailableMessageEventArgs) {
                var args = obj as ServerCommandShowUpdateAvailableMessageEventArgs;
                ShowUpdateAvailableWindowAsync showUpdateAvailableWindowAsync = ShowUpdateAvailableWindow;
                var par = new UpdateAvaibleParams {
                    CriticalDate = args.CriticalDate,
                    UpdateDescription = args.UpdateDescription,
                    Version = args.UpdateVersion
                };
                // BeginInvoke with no callback means this handler does not wait for the dialog,
                // and its completion is never collected.
                showUpdateAvailableWindowAsync.BeginInvoke(par, null, null);
            } 
        }
    }
}
