/*
 * A modal busy dialog that blocks its caller while a Task runs and closes itself once the task has
 * completed. Wait stores the task, resets the counters and shows the form. A 300 ms timer polls
 * the task and posts WM_CLOSE when it is done, while a 1 s timer refreshes the elapsed and
 * estimated times. A close attempt before the task completes is refused and raises Canceling,
 * leaving the actual cancellation to subscribers. Property setters go through SafeInvoke, so other
 * threads can update the text and progress.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;
using ralraRex.Interfaces;

namespace ralraRex.Controls
{
    public partial class BusyForm : Form, IBusyForm
    {
        #region Поля
        readonly string _elapsedStr;
        readonly string _estimatedStr;
        readonly Timer _estimateTimer;
        readonly Timer _waitTimer;
        bool _disposed;
        bool _showEstimatedTime;
        bool _showProgress;
        DateTime _started;
        Task _task;
        #endregion

        #region Конструкторы
        protected BusyForm()
        {
            InitializeComponent();
            // The designer label text becomes a prefix. The escaped colons are literal separators
            // in the TimeSpan custom format, so 75 seconds prints as 00:01:15.
            _estimatedStr = lblEstimated.Text + "{0:hh\\:mm\\:ss}";
            _elapsedStr = lblElapsed.Text + "{0:hh\\:mm\\:ss}";
            // WinForms timers tick on the UI thread, so both tick handlers can touch controls
            // directly.
            _estimateTimer = new Timer {Interval = 1000, Enabled = false};
            _estimateTimer.Tick += EstimateTimerOnTick;
            _waitTimer = new Timer {Interval = 300, Enabled = false};
            _waitTimer.Tick += WaitTimerOnTick;
        }
        #endregion

        public string Caption
        {
            get { return Text; }
            // SafeInvoke uses Invoke, which blocks the calling thread until the UI thread has
            // applied the value.
            set { SafeInvoke(() => Text = value); }
        }
        public string Message
        {
            get { return lblText.Text; }
            set { SafeInvoke(() => lblText.Text = value); }
        }
        public bool ShowEstimatedTime
        {
            get { return _showEstimatedTime; }
            set
            {
                SafeInvoke(() =>
                {
                    _showEstimatedTime = value;
                    lblEstimated.Visible = value;
                    lblElapsed.Visible = value;
                    // The refresh timer runs only while the time labels are visible. Wait enables
                    // it again from this flag.
                    _estimateTimer.Enabled = value;
                });
            }
        }
        public bool ShowProgress
        {
            get { return _showProgress; }
            set { SafeInvoke(() =>
            {
                _showProgress = value;
                progressBar.Visible = value;
            }); }
        }
        public int MaxSteps
        {
            get { return progressBar.Maximum; }
            set { SafeInvoke(() => progressBar.Maximum = value); }
        }
        public int CurrentStep
        {
            get { return progressBar.Value; }
            // While Maximum is int.MaxValue, which is the marker Wait sets, any value is replaced
            // by 0, so the bar stays empty.
            set { SafeInvoke(() => progressBar.Value = progressBar.Maximum == int.MaxValue ? 0 : value); }
        }

        #region События
        public event Action<IBusyForm> Canceling;
        #endregion

        #region Методы
        /// <summary>
        /// The constructor is protected, so this factory is how outside code gets an instance. It
        /// returns the form without showing it.
        /// </summary>
        public static IBusyForm BeginBusy(bool showProgressBar = true, bool showEstimated = true)
        {
            var form = new BusyForm {ShowProgress = showProgressBar, ShowEstimatedTime = showEstimated};
            return form;
        }
        protected override void OnClosed(EventArgs e)
        {
            // Stopping both timers prevents further ticks on the closed form. Clearing _task makes
            // any later closing check see no running task.
            _waitTimer.Enabled = false;
            _estimateTimer.Enabled = false;
            _task = null;
            base.OnClosed(e);
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            // The button is disabled on every close attempt, so it cannot be pressed again while
            // the task is still finishing.
            btnCancel.Enabled = false;
            // Closing is allowed only when there is no task or the task has completed. Otherwise
            // the close is refused, the message changes, and Canceling asks subscribers to stop
            // the work. The form later closes when the wait timer sees the task completed.
            var canCancel = _task == null || _task.IsCompleted;
            if (!canCancel)
            {
                Message = "Дождитесь отмены операции";
                // The handler is copied to a local first, so an unsubscribe between the null check
                // and the call cannot leave a null delegate.
                var handler = Canceling;
                if (handler != null)
                    handler(this);
            }
            e.Cancel = !canCancel;
            base.OnClosing(e);
        }
        void WaitTimerOnTick(object sender, EventArgs eventArgs)
        {
            if (_task != null && _task.IsCompleted)
            {
                // Posting the message instead of calling Close lets the close run later through
                // the message loop. It then takes the normal OnClosing path, where the completed
                // task now permits it.
                SafeInvoke(() => Utils.PostMessage(Handle, (uint) WindowsMessages.WM_CLOSE, 0, IntPtr.Zero));
            }
        }
        /// <summary>
        /// Projects the total duration by scaling elapsed time by MaxSteps/CurrentStep. For
        /// example, 10 s elapsed at step 25 of 100 gives 10000 × 4 = 40000 ms, shown as 00:00:40.
        /// Returns zero when no step is done, the maximum is not positive, or the int.MaxValue
        /// marker is set.
        /// </summary>
        TimeSpan Estimate()
        {
            if (CurrentStep <= 0 || MaxSteps <= 0 || MaxSteps == int.MaxValue)
                return TimeSpan.Zero;
            var elapsedMilliseconds = (DateTime.Now - _started).TotalMilliseconds;
            var estimatedMilliseconds = elapsedMilliseconds*((double) MaxSteps/CurrentStep);
            return TimeSpan.FromMilliseconds(estimatedMilliseconds);
        }
        void EstimateTimerOnTick(object sender, EventArgs eventArgs)
        {
            lblEstimated.Text = String.Format(_estimatedStr, Estimate());
            lblElapsed.Text = String.Format(_elapsedStr, DateTime.Now - _started);
        }
        /// <summary>
        /// Runs the action on the UI thread: directly when already there, otherwise synchronously
        /// through Invoke.
        /// </summary>
        void SafeInvoke(Action action)
        {
            if (action == null)
                throw new ArgumentNullException("action");
            if (InvokeRequired)
                Invoke(action);
            else
                action();
        }
        protected override void Dispose(bool disposing)
        {
            // The flag blocks a second call, so the timers are disposed only once. Clearing
            // Canceling drops the references to subscribers.
            if (_disposed)
                return;
            _disposed = true;
            if (disposing)
            {
                Canceling = null;
                if (_estimateTimer != null)
                    _estimateTimer.Dispose();
                if (_waitTimer != null)
                    _waitTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Must be called on the UI thread, because ShowDialog blocks here until the form closes.
        /// Before the form appears, the step range is set to the int.MaxValue marker, the clock
        /// restarts and both labels show zero. The wait timer is enabled before showing, so polling
        /// starts together with the dialog.
        /// </summary>
        public void Wait(Task task, IWin32Window ownerForm)
        {
            if (task == null)
                throw new ArgumentNullException("task");
            _task = task;
            MaxSteps = int.MaxValue;
            CurrentStep = 0;
            _started = DateTime.Now;
            lblEstimated.Text = String.Format(_estimatedStr, TimeSpan.Zero);
            lblElapsed.Text = String.Format(_elapsedStr, TimeSpan.Zero);
            _waitTimer.Enabled = true;
            _estimateTimer.Enabled = ShowEstimatedTime;
            btnCancel.Enabled = true;
            ShowDialog(ownerForm);
        }
        #endregion
    }
}
