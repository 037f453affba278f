/*
 * Handed to each DoWork handler; it only reports whether the form's worker has a pending
 * cancellation request.
 */
using System;

namespace ralraRex.Controls.NewControls.Forms
{

    public class StatusEventArgs : EventArgs
    {
        private ProgressForm form;

        internal StatusEventArgs(ProgressForm f)
        {
            form = f;
        }

        public bool CancelRequested
        {
            get { return form.CancellationPending; }
        }
    }
}
