/*
 * Dialog that runs an export and/or import replication session with a web server on a background
 * thread while the UI thread pumps messages until it ends. Progress, label text and log lines
 * reach the controls through ConcurrentMethods.Sync. Stopping or closing the form goes through
 * Cancel, which confirms with the user, cancels the current session and aborts the worker thread.
 * Connection failures offer a retry that reruns the whole Shown sequence. Other failures are
 * logged through Trace with EsTypedMessage.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.UnifiedReferenceBook.EsReplication;
using ralraRex.UnifiedReferenceBook.Annotations;

namespace ralraRex.UnifiedReferenceBook.Forms
{
    public class WebExchangeForm : Form
    {
        private readonly ExchangeMode _exchangeMode;
        /// <summary>
        /// Session currently running, so Cancel can stop whichever of export or import is in
        /// progress.
        /// </summary>
        private EsReplicationSession _session;
        private bool _closeAfterExchange;
        private Thread _loadingThread;
        /// <summary>
        /// Set only after Cancel has aborted and waited out the worker; suppresses the auto-close
        /// at the end of the Shown handler.
        /// </summary>
        private bool _isCancel;

        private IContainer components;
        private Button buttonStop;
        private Label labelMsg;
        private ProgressBar progressLoading;
        private TextBox textLog;
        private Button buttonClose;

        /// <summary>
        /// Default mode runs both directions, export first.
        /// </summary>
        public WebExchangeForm() : this(ExchangeMode.Export | ExchangeMode.Import)
        { }
        public WebExchangeForm(ExchangeMode exchangeMode)
        {
            _exchangeMode = exchangeMode;
            InitializeComponent();
        }

        public bool IsCancel
        {
            get { return _isCancel; }
        }

        public bool CloseAfterExchange
        {
            get { return _closeAfterExchange; }
            set { _closeAfterExchange = value; }
        }

        private void WebExchangeForm_Load(object sender, EventArgs e)
        {
            Text = string.Format("Обмен данными: {0}", EsReplicationConfiguration.ServiceHostEs);
        }

        private void ButtonStopClick(object sender, EventArgs e)
        {
            Cancel();
        }

        private void WebExchangeForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is blocked when a worker is alive and the user does not confirm stopping it.
            e.Cancel = !Cancel();
        }

        private void ButtonCloseClick(object sender, EventArgs e)
        {
            Close();
        }

        private void WebExchangeForm_Shown(object sender, EventArgs e)
        {
            var msg = string.Format("Подключение к web-серверу: \"{0}\"", EsReplicationConfiguration.ServiceHostEs);
            ToLabel(msg);
            ToWindow(msg, true);
            ToProgress(0, 100);

            var animation = new TextAnimation(msg);
            // Updates the label only while it still shows the connection message, and returns true
            // once other text has replaced it.
            animation.Animating += x =>
            {
                lock (animation)
                {
                    var result = labelMsg.Text.StartsWith(msg);
                    if (result)
                        ToLabel(x);
                    return !result;
                }
            };

            _loadingThread = new Thread(LoadWebThreadProc) {IsBackground = true};
            _loadingThread.Start();
            // Blocks this handler but keeps the UI responsive until the worker finishes, so the
            // code below runs after the exchange, cancel or retry.
            while (_loadingThread.IsAlive)
                Application.DoEvents();

            // A cancelled exchange leaves the form open even when CloseAfterExchange is set.
            if (!_isCancel && CloseAfterExchange)
            {
                Close();
                Dispose();
            }
        }

        private void LoadWebThreadProc()
        {
            bool successful = false;

            try
            {
                // A rethrow from InvalidOperationExceptionHandler lands in the outer catch
                // (Exception) and is logged there.
                try
                {
                    successful = TryDoWork();
                }
                catch (InvalidOperationException ex)
                {
                    successful = InvalidOperationExceptionHandler(ex);
                }
            }
            catch (ThreadAbortException)
            { }
            catch (Exception ex)
            {
                CommonExceptionHadler(ex);
            }
            finally
            {
                // The Stop button is disabled after any outcome except a retry the user accepted.
                if (!successful)
                    ConcurrentMethods.Sync(this, () => { buttonStop.Enabled = false; });
            }
        }

        private bool TryDoWork()
        {
            try
            {
                DoWork();
                // Normal completion also returns false; only an accepted retry yields true.
                return false;
            }
            catch (WebException ex)
            {
                return WebConnectionErrorHandler(ex);
            }
            catch (ThreadAbortException)
            {
                LoggingExchangeCancel();
                return false;
            }
        }

        private void DoWork()
        {
            Trace.WriteLine(EsTypedMessage.ToFile(string.Format("Адрес web-сервера: \"{0}\"", EsReplicationConfiguration.ServiceHostEs)));

            // Both flags may be set, in which case the export session runs to completion before
            // the import session starts.
            var isExport = (_exchangeMode & ExchangeMode.Export) == ExchangeMode.Export;
            var isImport = (_exchangeMode & ExchangeMode.Import) == ExchangeMode.Import;

            var session = isExport ? EsReplicationSession.Export() : null;
            var importSession = isImport ? EsReplicationSession.Import() : null;

            if (session != null)
            {
                _session = session;
                session.Run();
            }

            if (importSession != null)
            {
                _session = importSession;
                importSession.Run();
            }
        }

        private bool Cancel()
        {
            // Nothing to stop, so closing may proceed.
            if (_loadingThread == null || !_loadingThread.IsAlive)
                return true;

            // Any answer other than Yes, including Cancel, keeps the exchange running and returns
            // false.
            if (MessageBox.Show("Вы уверены, что хотите прервать обмен данными ?", "Подтверждение",
                                 MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
                return false;

            if (_session != null && _session.IsRunning)
                _session.Cancel();
            
            ConcurrentMethods.Sync(this, () => { buttonStop.Enabled = false; });

            // The abort surfaces in the worker as ThreadAbortException, which TryDoWork and
            // LoadWebThreadProc catch.
            _loadingThread.Abort();

            if (_loadingThread.IsAlive)
                Trace.WriteLine(EsTypedMessage.ToLabel("Подождите, выполняется прерывание загрузки..."));

            // Polls every 333 ms, pumping messages so the worker's synchronized UI updates can
            // still complete.
            while (_loadingThread.IsAlive)
            {
                Thread.Sleep(333);
                Application.DoEvents();
            }

            _isCancel = true;

            return true;
        }

        private bool InvalidOperationExceptionHandler(InvalidOperationException ex)
        {
            // An InvalidOperationException during an abort is treated as a user cancel. If the
            // form handle no longer exists, the error is dropped and false is returned.
            if (IsThreadAbort())
                LoggingExchangeCancel();
            else if (IsWebConnectionError(ex))
                return WebConnectionErrorHandler(ex);
            else if (Created)
                throw ex;
            return false;
        }

        private bool WebConnectionErrorHandler(Exception ex)
        {
            var msg = string.Format("Ошибка соединения с web-сервером \"{0}\": {1}",
                EsReplicationConfiguration.ServiceHostEs, ex.Message);

            Trace.WriteLine(EsTypedMessage.ToFile(string.Format("{0}\r\n{1} {2}", msg, ex.GetType().FullName, ex.StackTrace)));
            Trace.WriteLine(EsTypedMessage.ToWindow(msg, false));

            // The question is shown through ConcurrentMethods.Sync on the form; both No and Cancel
            // count as declining.
            var result = ConcurrentMethods.Sync(this, () => MessageBox.Show(string.Format("{0}\r\nХотите повторить попытку ?", msg), "Ошибка",
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Error) == DialogResult.Yes);

            if (result)
            {
                Trace.WriteLine(EsTypedMessage.ToWindow("Повтор попытки обмена", false));
                Trace.WriteLine(EsTypedMessage.ToFile("Повтор попытки обмена"));
                // Reruns the Shown sequence from the current worker thread: a new worker is
                // started and waited for, so this call returns only after the retry ends.
                WebExchangeForm_Shown(this, EventArgs.Empty);
            }

            return result;
        }

        private void CommonExceptionHadler(Exception ex)
        {
            var msg = string.Format("В процессе обмена данными с \"{0}\" произошла ошибка: {1}",
                        EsReplicationConfiguration.ServiceHostEs, ex.Message);

            Trace.WriteLine(EsTypedMessage.ToWindow(msg, false));

            // Only one level of inner exception is added to the file log; the window gets just the
            // short message.
            var details = ex.GetType().FullName + ": " + ex.StackTrace;
            var inner = ex.InnerException;
            if (inner != null)
                details += string.Format("\r\n{0}\r\n{1} {2}", inner.Message, inner.GetType().FullName, inner.StackTrace);

            Trace.WriteLine(EsTypedMessage.ToFile(string.Format("{0}\r\n{1}", msg, details)));
        }

        private bool IsThreadAbort()
        {
            // Inspects the calling thread, so it is meaningful only on the worker.
            var state = Thread.CurrentThread.ThreadState;
            var requested = (state & System.Threading.ThreadState.AbortRequested) != 0;
            var aborted = (state & System.Threading.ThreadState.Aborted) != 0;
            return requested || aborted;
        }

        private bool IsWebConnectionError(InvalidOperationException ex)
        {
            // Matches the text of the XML-document error, in either its Russian or English
            // wording.
            return ex.Message.Contains("В документе XML") && ex.Message.Contains("присутствует ошибка") ||
                   ex.Message.Contains("There is an error in XML document");
        }

        private void LoggingExchangeCancel()
        {
            try
            {
                Trace.WriteLine(EsTypedMessage.ToWindow("Обмен данными с единым справочником прерван пользователем", false));
                Trace.WriteLine(EsTypedMessage.ToLabel("Обмен данными с единым справочником прерван пользователем"));
                Trace.WriteLine(EsTypedMessage.ToFile("Обмен данными с единым справочником прерван пользователем"));
            }
            catch (InvalidOperationException)
            {
                // After the form's handle is gone, the logging failure is ignored; while the form
                // exists it propagates.
                if (Created)
                    throw;
            }
        }

        
        public void ToLabel(string message)
        {
            ConcurrentMethods.Sync(labelMsg, () =>
            {
                labelMsg.Text = message;
                labelMsg.Refresh();
            });
        }

        
        public void ToProgress(long current, long max)
        {
            ConcurrentMethods.Sync(progressLoading, () =>
            {
                // Converts current out of max to the bar's value; the Shown handler starts at 0 of
                // 100.
                var progress = ProgressDialog.GetPercent(current, max);
                progressLoading.Value = progress;
                progressLoading.Refresh();
            });
        }

       
        public void ToWindow(string message, bool clear)
        {
            ConcurrentMethods.Sync(textLog, () =>
            {
                // Each message begins with a newline, so the log's first line is blank.
                var text = string.Format("{0}{1}", Environment.NewLine, message);

                textLog.AppendText(text);

                if (textLog.Text.Length < 1) 
                    return;

                // Moving the caret to the end before ScrollToCaret keeps the newest line visible.
                textLog.Select(textLog.Text.Length - 1, 0);
                textLog.ScrollToCaret();
                textLog.Refresh();
            });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// buttonClose is also the form's CancelButton, so Esc closes the form, and that close
        /// passes through FormClosing and Cancel like the Close button.
        /// </summary>
        private void InitializeComponent()
        {
            buttonStop = new Button();
            labelMsg = new Label();
            progressLoading = new ProgressBar();
            textLog = new TextBox();
            buttonClose = new Button();
            SuspendLayout();
            // 
            // buttonStop
            // 
            buttonStop.Location = new Point(421, 344);
            buttonStop.Name = "buttonStop";
            buttonStop.Size = new Size(105, 28);
            buttonStop.TabIndex = 1;
            buttonStop.Text = "Остановить";
            buttonStop.UseVisualStyleBackColor = true;
            buttonStop.Click += ButtonStopClick;
            // 
            // labelMsg
            // 
            labelMsg.AutoSize = true;
            labelMsg.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 204);
            labelMsg.ForeColor = Color.DarkGreen;
            labelMsg.Location = new Point(10, 23);
            labelMsg.Name = "labelMsg";
            labelMsg.Size = new Size(109, 13);
            labelMsg.TabIndex = 3;
            labelMsg.Text = "Загрузка данных";
            // 
            // progressLoading
            // 
            progressLoading.Location = new Point(12, 39);
            progressLoading.Name = "progressLoading";
            progressLoading.Size = new Size(625, 23);
            progressLoading.TabIndex = 4;
            // 
            // textLog
            // 
            textLog.Location = new Point(12, 68);
            textLog.Multiline = true;
            textLog.Name = "textLog";
            textLog.ReadOnly = true;
            textLog.ScrollBars = ScrollBars.Vertical;
            textLog.Size = new Size(625, 249);
            textLog.TabIndex = 5;
            // 
            // buttonClose
            // 
            buttonClose.DialogResult = DialogResult.Cancel;
            buttonClose.Location = new Point(532, 344);
            buttonClose.Name = "buttonClose";
            buttonClose.Size = new Size(105, 28);
            buttonClose.TabIndex = 6;
            buttonClose.Text = "Закрыть";
            buttonClose.UseVisualStyleBackColor = true;
            buttonClose.Click += ButtonCloseClick;
            // 
            // WebExchangeForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonClose;
            ClientSize = new Size(649, 384);
            Controls.Add(buttonClose);
            Controls.Add(textLog);
            Controls.Add(progressLoading);
            Controls.Add(labelMsg);
            Controls.Add(buttonStop);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "WebExchangeForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "WebExchangeForm";
            Load += WebExchangeForm_Load;
            Shown += WebExchangeForm_Shown;
            FormClosing += WebExchangeForm_FormClosing;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
