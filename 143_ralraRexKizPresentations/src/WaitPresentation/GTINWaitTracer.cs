/*
 * Turns object messages sent to this trace listener into a modal wait window. String writes are
 * ignored, and object writes are handled on a thread-pool task, moved to the invoker's thread when
 * one is set. A finish message closes the window, while a wait message opens it once and passes
 * its text to it. The form sits in a one-slot array that is also the lock around it, so showing,
 * closing and text updates all read and clear the same slot.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ralraRex.Kiz.Presentations.WaitPresentation
{
    public class GTINWaitTracer : TraceListener
    {
        private static readonly GTINWaitTracer[] TracerHolder = new GTINWaitTracer[1];

        private readonly ISynchronizeInvoke _synchronizeInvoker;

        /// <summary>
        /// One-slot holder whose array is also the lock object; a null slot means no wait window is
        /// open.
        /// </summary>
        private readonly GTINWaitForm[] _waitFormHolder = new GTINWaitForm[1];

        private GTINWaitTracer() : this(null)
        {
        }

        private GTINWaitTracer(ISynchronizeInvoke synchronizeInvoker)
        {
            _synchronizeInvoker = synchronizeInvoker;
        }

        public static bool IsStarted
        {
            get
            {
                lock (TracerHolder)
                {
                    // Reports true when no tracer is held or the held tracer has no form;
                    // otherwise the form's own IsStarted decides.
                    if (TracerHolder[0] == null) { return true; }
                    lock (TracerHolder[0]._waitFormHolder)
                    {
                        return TracerHolder[0]._waitFormHolder[0] == null || TracerHolder[0]._waitFormHolder[0].IsStarted;
                    }
                }
            }
        }

        public override void Write(string message)
        {
        }

        public override void WriteLine(string message)
        {
        }

        public override void Write(object message)
        {
            WriteLine(message);
        }

        public override void WriteLine(object message)
        {
            // Returns at once; the message is handled later on a pool task, not on the caller's
            // thread.
            Task.Factory.StartNew(() => { WriteLineInternal(message); });
        }

        private void WriteLineInternal(object message)
        {
            if (_synchronizeInvoker != null && _synchronizeInvoker.InvokeRequired)
            {
                // Runs this method again on the invoker's thread and blocks until it finishes
                // there.
                _synchronizeInvoker.Invoke(new Action<object>(WriteLineInternal), new object[] { message });
                return;
            }

            var waitMessageFinish = message as GTINWaitMessageFinish;
            if (waitMessageFinish != null)
            {
                CloseWait();
            }
            else
            {
                var waitMessage = message as GTINWaitMessage;
                if (waitMessage != null)
                {
                    ShowWait();
                    // The text goes out from a separate task so this thread is not held while the
                    // form updates.
                    Task.Factory.StartNew(() => { WaitFormWriteLine(waitMessage.Message); });
                }
            }
        }

        private void ShowWait()
        {
            lock (_waitFormHolder)
            {
                // Only the first wait message creates a form; later ones only add text to it.
                if (_waitFormHolder[0] != null)
                {
                    return;
                }
                _waitFormHolder[0] = new GTINWaitForm();
                // Showing and then hiding creates the form's window handle, which the later Invoke
                // calls need.
                _waitFormHolder[0].Show();
                _waitFormHolder[0].Hide();
                // The modal dialog is started from another task, so ShowWait returns without
                // entering the dialog's message loop.
                Task.Factory.StartNew(WaitFormShowDialog);
            }
        }

        private void CloseWait()
        {
            if (_synchronizeInvoker != null && _synchronizeInvoker.InvokeRequired)
            {
                _synchronizeInvoker.Invoke(new Action(CloseWait), new object[] { });
                return;
            }

            GTINWaitForm waitForm = null;
            lock (_waitFormHolder)
            {
                if (_waitFormHolder[0] == null)
                {
                    return;
                }
                waitForm = _waitFormHolder[0];
                // The slot is cleared under the lock so the next wait message builds a new form;
                // Close runs after the lock is released.
                _waitFormHolder[0] = null;
            }

            if (waitForm != null)
            {
                waitForm.Close();
            }

            // Processes pending window messages so the close takes effect now.
            Application.DoEvents();
        }

        private void WaitFormShowDialog()
        {
            // If CloseWait has already cleared the slot, no dialog is shown.
            if (_waitFormHolder[0] != null)
            {
                _waitFormHolder[0].Invoke(new Func<DialogResult>(_waitFormHolder[0].ShowDialog));
            }
        }

        private void WaitFormWriteLine(string message)
        {
            GTINWaitForm waitForm;
            lock (_waitFormHolder)
            {
                waitForm = _waitFormHolder[0];
            }
            if (waitForm != null)
            {
                // Runs WriteLine on the form's thread and waits for it.
                waitForm.Invoke(new Action<string>(waitForm.WriteLine), message);
            }
        }
    }
}
