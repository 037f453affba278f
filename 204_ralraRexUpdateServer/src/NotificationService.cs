/*
 * Sends events to subscribers asynchronously. A subscriber whose call throws is logged and
 * unsubscribed, so later notifications skip it.
 */
using System;
using ralraRex.MetaData.Core;
using Remoting = System.Runtime.Remoting;

namespace ralraRex.UpdateServer {
	public class NotificationService : MarshalByRefObject {
		public event Action<EventArgs> Notify;

		public void AsyncNotify(EventArgs e) {
			Action<EventArgs> notify = Notify;
			if (notify == null) {
				return;
			}

			// Each handler gets its own BeginInvoke, so one slow subscriber does not hold up the
			// others.
			foreach (Action<EventArgs> d in notify.GetInvocationList()) {
				d.BeginInvoke(e, EndInvoke, null);
			}
		}

		private void EndInvoke(IAsyncResult ar) {
			var action = (Action<EventArgs>)((Remoting.Messaging.AsyncResult)ar).AsyncDelegate;
			try {
				action.EndInvoke(ar);
			} catch (Exception exc) {
				Logger.ErrorException(exc);
				Action<EventArgs> notify = Notify;
				if (notify == null) {
					return;
				}
				Notify -= action;
			}
		}
	}
}
