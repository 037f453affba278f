/*
 * A modal dialog that runs the DoWork subscribers on a BackgroundWorker and shows their progress.
 * Showing the form prepares the controls and starts the worker. Work code updates the bar from its
 * own thread through the public delegate fields; the constructor wires these to the Invoke*
 * methods, which marshal to the UI thread. When the worker ends, the form switches to a completed
 * or canceled display, or, if the work threw, closes with Abort so that ShowDialog rethrows the
 * error to the caller. Closing is refused while the worker is busy, and a stack of
 * ProgressBarState snapshots lets work code save and later restore the bar.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using ralraRex.Common;


namespace ralraRex.Controls.NewControls.Forms
{

    /// <summary>
    /// Immutable snapshot of the bar's minimum, maximum and value. InvokeProgressBarSave pushes it
    /// and InvokeProgressBarRestore pops it.
    /// </summary>
    internal class ProgressBarState
    {
        public int ProgressBarMin { get; private set; }
        public int ProgressBarMax { get; private set; }
        public int ProgressBarValue { get; private set; }

        public ProgressBarState(int min, int max, int value)
        {
            ProgressBarMin = min;
            ProgressBarMax = max;
            ProgressBarValue = value;
        }
    }

    /// <summary>
    /// Форма отображающая прогресс выполнения длительной работы.
    /// </summary>
    public class ProgressForm : Form
    {
        #region "Делегаты"
        /// <summary>
        /// Делегат ошибки
        /// </summary>
        /// <param name="ex">Exception</param>
        public delegate void ErrorDelegate(Exception ex);

        /// <summary>
        /// Делегат спроса
        /// </summary>
        /// <param name="message">Сообщение</param>
        /// <returns>ConfirmLevel</returns>
        public delegate ConfirmLevel AskDelegate(string message);

        /// <summary>
        /// Метод сброса для установки стартовых параметров ProgressBar
        /// </summary>
        /// <param name="maximum">Maximum для ProgressBar</param>
        public delegate void ProgressBarReset(int maximum);

        /// <summary>
        /// Процедура шага, для установки Value ProgressBar
        /// </summary>
        /// <param name="value">Value для ProgressBar</param>
        public delegate void ProgressBarStep(int value);

        /// <summary>
        /// Процедура сохранения состояния ProgressBar
        /// </summary>
        public delegate void ProgressBarSave();

        /// <summary>
        /// Процедура востановления состояния ProgressBar
        /// </summary>
        public delegate void ProgressBarRestore();

        #endregion

        // Static Fields
        private const string CANCEL_TEXT = "Отмена";
        /// <summary>
        /// Button caption after the work ends when NotifyComplete is true. CANCEL_TEXT is restored
        /// each time work starts.
        /// </summary>
        private const string OK_TEXT = "ОК";
        private const int margin = 10;

        // Instance Fields
        private readonly PictureBox pbProgressWork;
        /// <summary>
        /// Read only in UpdateControlsBeforeWork, so it must be set before the form is shown. It
        /// both enables the button and lets the worker accept cancellation.
        /// </summary>
        private bool allowCancel;
        private Exception error;
        /// <summary>
        /// Public multicast delegate fields, wired in the constructor to the Invoke* methods. Work
        /// code calls them from the worker thread, and those methods marshal onto the UI thread.
        /// Handlers added with += run after the built-in one.
        /// </summary>
        public ProgressBarRestore OnProgressBarRestore;
        public ProgressBarSave OnProgressBarSave;
        public ProgressBarStep OnProgressBarStep;
        public ProgressBarReset OnResetProgressBar;
        /// <summary>
        /// Last in, first out, so nested save and restore pairs unwind in reverse order.
        /// </summary>
        private readonly Stack<ProgressBarState> progressBarStates = new Stack<ProgressBarState>();
        private string cancelText = "Длительная операция отменена.";
        private string completeText = "Длительная работа завершена.";
        private bool notifyComplete = true;
        /// <summary>
        /// Set to Work before the worker starts, to Complete or Cancel afterwards, and to Error by
        /// ShowError. acRefresh picks the label text from it.
        /// </summary>
        private ProgressFormState progressState;
        private string waitingText = "Подождите пока выполняется длительная работа.";
        /// <summary>
        /// Milliseconds the UI thread sleeps before closing automatically when NotifyComplete is
        /// false. A value of 0 or less closes at once.
        /// </summary>
        private int waitBeforeClose = 0;

        private IContainer components;
        private Button btnButton;
        private PictureBox pbProgress;
        private Label lblStatus;
        private BackgroundWorker worker;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        private ProgressBar progressBar;

        // Constructors
        /// <summary>
        /// Конструктор формы ожидания длительной работы
        /// </summary>
        public ProgressForm()
        {
            InitializeComponent();

            worker.DoWork += OnDoWork;
            worker.RunWorkerCompleted += OnWorkCompleted;
            // Refers to the same designer picture box; it is shown during the work and hidden
            // afterwards.
            pbProgressWork = pbProgress;

            OnResetProgressBar += InvokeResetProgerssBar;
            OnProgressBarStep += InvokeProgressBarStep;
            OnProgressBarSave += InvokeProgressBarSave;
            OnProgressBarRestore += InvokeProgressBarRestore;
        }

        /// <summary>
        /// Видимость ProgressBar
        /// </summary>
        public bool ProgressBarVisible
        {
            get { return progressBar.Visible; }
            set { progressBar.Visible = value; }
        }

        /// <summary>
        /// Текст во время длительной работы.
        /// </summary>
        public virtual string WaitingText
        {
            get { return waitingText; }

            // Each text setter refreshes through SafeRefresh, so the label at once shows the text
            // of the current state, whichever text was changed.
            set
            {
                waitingText = value;
                SafeRefresh();
            }
        }

        /// <summary>
        /// Текст при завершении длительной работы.
        /// </summary>
        public virtual string CompleteText
        {
            get { return completeText; }

            set
            {
                completeText = value;
                SafeRefresh();
            }
        }

        /// <summary>
        /// Текст при отмене длительной работы.
        /// </summary>
        public virtual string CancelText
        {
            get { return cancelText; }

            set
            {
                cancelText = value;
                SafeRefresh();
            }
        }

        /// <summary>
        /// Позволяет отменить выполняющуюся длительную работу.
        /// </summary>
        public bool AllowCancel
        {
            get { return allowCancel; }
            set { allowCancel = value; }
        }

        /// <summary>
        /// Равно true, если работа выполняется и получен запрос ее отмены.
        /// </summary>
        public bool CancellationPending
        {
            // Becomes true after OnCancel calls CancelAsync. Work code reads it through
            // StatusEventArgs.CancelRequested and must stop on its own.
            get { return worker.CancellationPending; }
        }

        /// <summary>
        /// Говорит будет ли форма показана после завершения работы.
        /// </summary>
        public bool NotifyComplete
        {
            get { return notifyComplete; }
            set { notifyComplete = value; }
        }

        /// <summary>
        /// Задает, сколько ждать перед закрытием формы по завершении работы.
        /// </summary>
        public int WaitBeforeClose
        {
            get { return waitBeforeClose; }
            set { waitBeforeClose = value; }
        }

        /// <summary>
        /// Хранит объект ошибки, вызванной длительной работой.
        /// </summary>
        private Exception Error
        {
            get { return error; }
            set { error = value; }
        }

        /// <summary>
        /// Геттер состояния выполнения процедуры
        /// </summary>
        public ProgressFormState ProgressState
        {
            get { return progressState; }
        }

        /// <summary>
        /// Событие выполнения процедуры
        /// </summary>
        public event EventHandler<StatusEventArgs> DoWork;

        /// <summary>
        /// Показуем форму
        /// </summary>
        /// <returns>DialogResult</returns>
        public new DialogResult ShowDialog()
        {
            return ShowDialog(null);
        }

        /// <summary>
        /// Метод отображения формы
        /// </summary>
        /// <param name="owner">Форма - хозяин</param>
        /// <returns>DialogResult</returns>
        public new DialogResult ShowDialog(IWin32Window owner)
        {
            // Abort is set only by OnWorkCompleted when the work threw, so the stored exception is
            // rethrown on the caller's thread after the dialog closes. This method hides
            // Form.ShowDialog with new, so a call through a Form-typed reference runs the base
            // method and skips the rethrow.
            DialogResult result = base.ShowDialog(owner);
            if (result == DialogResult.Abort)
            {
                throw Error;
            }
            return result;
        }

        /// <summary>
        /// Вызывать внутри событий StatusEventArgs.DoWork.
        /// Настройка прогрессбара.
        /// Начальные значения которые можно установить.
        /// </summary>
        /// <param name="maximum">Максимальное значение ProgressBar</param>
        public void InvokeResetProgerssBar(int maximum)
        {
            // Invoke is synchronous, so the worker thread waits until the bar is updated. An
            // exception here, such as from a negative maximum, returns to the worker and ends the
            // work with an error. The value is cleared before the range is changed.
            if (this.InvokeRequired)
            {
                this.Invoke(new ProgressBarReset(InvokeResetProgerssBar), maximum);
                return;
            }
            progressBar.Value = 0;
            progressBar.Maximum = maximum;
            progressBar.Minimum = 0;
        }

        /// <summary>
        /// Вызывать внутри событий StatusEventArgs.DoWork
        /// Установка значения прогрессбара
        /// </summary>
        /// <param name="value">Значение</param>
        public void InvokeProgressBarStep(int value)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ProgressBarStep(InvokeProgressBarStep), value);
                return;
            }
            // The value must lie within Minimum..Maximum. With a maximum of 10, a step of 11
            // throws, and the exception travels back through Invoke to the worker.
            progressBar.Value = value;
        }

        /// <summary>
        /// Сохранить состояние прогрессбара
        /// </summary>
        public void InvokeProgressBarSave()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ProgressBarSave(InvokeProgressBarSave));
                return;
            }
            // Reads the range and value on the UI thread, so the snapshot matches what is
            // displayed.
            var state = new ProgressBarState(progressBar.Minimum, progressBar.Maximum, progressBar.Value);
            progressBarStates.Push(state);
        }

        /// <summary>
        /// Восстановление состояниия прогрессбара
        /// </summary>
        public void InvokeProgressBarRestore()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ProgressBarRestore(InvokeProgressBarRestore));
                return;
            }
            // A restore without a matching save does nothing. Minimum and Maximum are set before
            // Value, so the value is checked against the restored range.
            if (progressBarStates.Count > 0)
            {
                ProgressBarState state = progressBarStates.Pop();
                progressBar.Minimum = state.ProgressBarMin;
                progressBar.Maximum = state.ProgressBarMax;
                progressBar.Value = state.ProgressBarValue;
            }
        }

        /// <summary>
        /// Обновление состояания контролов внутри формы
        /// </summary>
        public void SafeRefresh()
        {
            // Can be called from any thread. On the UI thread it refreshes directly; otherwise it
            // blocks until Invoke has run acRefresh there.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(acRefresh));
            }
            else
            {
                acRefresh();
            }
        }

        /// <summary>
        /// Обновление состояния контролов при Invoke()
        /// </summary>
        private void acRefresh()
        {
            // The Error state has no case of its own and falls to the default text, so a refresh
            // after ShowError shows the unknown-state message.
            string status;
            switch (progressState)
            {
                case ProgressFormState.Work:
                    status = waitingText;
                    break;
                case ProgressFormState.Cancel:
                    status = cancelText;
                    break;
                case ProgressFormState.Complete:
                    status = completeText;
                    break;
                default:
                    status = "Состояние длительной работы неизвестно!";
                    break;
            }
            this.lblStatus.Text = status;

            CenterLabel();

            // Refresh repaints at once, so the new text appears even if the UI thread then stays
            // busy.
            Refresh();
        }

        private void UpdateControlsBeforeWork()
        {
            // Runs on the UI thread from the Shown handler, just before the worker starts.
            progressState = ProgressFormState.Work;
            pbProgressWork.Show();
            lblStatus.Text = WaitingText;
            CenterLabel();
            btnButton.Text = CANCEL_TEXT;
            btnButton.Enabled = AllowCancel;
            // Subscribed here and removed in UpdateControlsAfterWork, so the button cancels only
            // while the work runs. DialogResult None replaces the designer's Cancel, so a click
            // does not close the dialog.
            btnButton.Click += OnCancel;
            btnButton.DialogResult = DialogResult.None;
            // Follows AllowCancel, because CancelAsync throws when cancellation is not supported.
            // In that case the button is also disabled.
            worker.WorkerSupportsCancellation = AllowCancel;
        }

        /// <summary>
        /// Called on the UI thread from RunWorkerCompleted. canceled comes from
        /// RunWorkerCompletedEventArgs.Cancelled, which OnDoWork sets from the pending flag.
        /// </summary>
        private void UpdateControlsAfterWork(bool canceled)
        {
            if (!canceled)
            {
                progressState = ProgressFormState.Complete;
            }
            else
            {
                progressState = ProgressFormState.Cancel;
            }

            pbProgressWork.Hide();
            if (!canceled)
            {
                lblStatus.Text = CompleteText;
            }
            else
            {
                lblStatus.Text = CancelText;
            }

            CenterLabel();

            btnButton.Click -= OnCancel;
            if (btnButton.CanFocus)
                btnButton.Focus();
            // With NotifyComplete, the dialog stays open and the button becomes OK with
            // DialogResult.OK, so pressing it closes the form. Without it, setting DialogResult
            // closes the modal form at once. The worker no longer reports busy by the time this
            // runs, so the FormClosing check lets the close through.
            if (NotifyComplete)
            {
                btnButton.Text = OK_TEXT;
                btnButton.Enabled = true;
                btnButton.DialogResult = DialogResult.OK;
            }
            else
            {
                if (WaitBeforeClose > 0)
                {
                    // Update paints the completion text before Thread.Sleep blocks the UI thread.
                    // For example, a value of 1500 keeps the text on screen for 1.5 s.
                    Update();
                    Thread.Sleep(WaitBeforeClose);
                }
                DialogResult = DialogResult.OK;
            }
        }

        private void CenterLabel()
        {
        }

        /// <summary>
        /// Виртуальный метод, отображения ошибок в ходе выполнения процедуры
        /// </summary>
        /// <param name="ex">Exception</param>
        public virtual void ShowError(Exception ex)
        {
            // Marshals to the UI thread, and the worker waits until the Logger call returns; the
            // form is passed as owner. The state becomes Error, but the calling work then
            // continues.
            if (this.InvokeRequired)
            {
                this.Invoke(new ErrorDelegate(ShowError), ex);
                return;
            }

            this.progressState = ProgressFormState.Error;
            Logger.ShowDialog(ex, this);
        }

        /// <summary>
        /// Виртуальный метод, для определения действий в случае возникновения серьезных проблем в ходе выполнения процедуры
        /// Всегда можем свернуть процесс, сама форма шелтера будет закрыта, вместе с ошибкой
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public virtual ConfirmLevel Ask(string message)
        {
            // The default button set is Quit.
            return this.Ask(message, Common.ConfirmButtons.Quit);
        }

        /// <summary>
        /// Виртуальный метод, для определения действий в случае возникновения серьезных проблем в ходе выполнения процедуры
        /// Всегда можем свернуть процесс, сама форма шелтера будет закрыта, вместе с ошибкой
        /// </summary>
        /// <param name="message">Сообщение</param>
        /// <param name="confirmButtons">Возможный список кнопок</param>
        /// <returns>ConfirmLevel</returns>
        public virtual ConfirmLevel Ask(string message, ConfirmButtons confirmButtons)
        {
            if (this.InvokeRequired)
            {
                // From the worker thread, the call re-enters this overload on the UI thread. The
                // boxed ConfirmLevel returned by Invoke is then unboxed for the caller.
                return (ConfirmLevel) this.Invoke(new Func<string, ConfirmButtons, ConfirmLevel>(Ask), message, confirmButtons);
            }
            return Logger.Ask(message, confirmButtons, this);
        }

        /// <summary>
        /// Обработчик нажатия кнопки отмены
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Параметры</param>
        private void OnCancel(object sender, EventArgs e)
        {
            // Only sets the worker's pending flag. Nothing stops until the DoWork handler checks
            // StatusEventArgs.CancelRequested and returns.
            worker.CancelAsync();
        }

        /// <summary>
        /// Метод выполнения процедура
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Параметры</param>
        private void OnDoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread, and all subscribers share one StatusEventArgs. An
            // exception from any of them escapes to the BackgroundWorker and arrives in
            // OnWorkCompleted as e.Error.
            if (DoWork != null)
            {
                try
                {
                    DoWork(this, new StatusEventArgs(this));
                }
                catch (Exception)
                {
                    throw;
                }
            }
            // The result is reported as canceled whenever cancellation was requested, even if the
            // handlers finished all their work.
            e.Cancel = CancellationPending;
        }

        /// <summary>
        /// Процедура заверщения выполнения
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Параметры</param>
        private void OnWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Setting DialogResult to Abort closes the modal form; ShowDialog then throws the
            // stored exception.
            if (e.Error != null)
            {
                Error = e.Error;
                DialogResult = DialogResult.Abort;
            }
            else
            {
                UpdateControlsAfterWork(e.Cancelled);
            }
        }

        /// <summary>
        /// Событие закрытия формы
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Параметры</param>
        private void ProgressForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Refuses any close while the worker runs. ControlBox is off, so there is no title-bar
            // close button either.
            e.Cancel = worker.IsBusy;
        }

        /// <summary>
        /// Событие появления формы
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Параметры</param>
        private void ProgressForm_Shown(object sender, EventArgs e)
        {
            // Work starts each time the form is shown, after the controls are prepared.
            // RunWorkerAsync throws if the worker is still busy.
            ActiveControl = btnButton;
            UpdateControlsBeforeWork();
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Уничтожение формы
        /// </summary>
        /// <param name="disposing">Диспоузить?</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (ActiveControl != null))
            {
                ActiveControl = null;
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// btnButton starts with DialogResult.Cancel; UpdateControlsBeforeWork switches it to None
        /// before the work begins.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnButton = new System.Windows.Forms.Button();
            this.pbProgress = new System.Windows.Forms.PictureBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.worker = new System.ComponentModel.BackgroundWorker();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.pbProgress)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            // btnButton
            //
            this.btnButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnButton.Location = new System.Drawing.Point(159, 7);
            this.btnButton.Name = "btnButton";
            this.btnButton.Size = new System.Drawing.Size(80, 23);
            this.btnButton.TabIndex = 0;
            this.btnButton.Text = CANCEL_TEXT;
            this.btnButton.UseVisualStyleBackColor = true;
            //
            // pbProgress
            //
            this.pbProgress.Image = global::ralraRex.Controls.Properties.Resources.BusyIndicator;
            this.pbProgress.Location = new System.Drawing.Point(12, 12);
            this.pbProgress.Name = "pbProgress";
            this.pbProgress.Size = new System.Drawing.Size(64, 64);
            this.pbProgress.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbProgress.TabIndex = 0;
            this.pbProgress.TabStop = false;
            this.pbProgress.UseWaitCursor = true;
            //
            // lblStatus
            //
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStatus.Location = new System.Drawing.Point(88, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(311, 46);
            this.lblStatus.TabIndex = 1;
            this.lblStatus.Text = "Подождите пока продолжается длительная работа";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.btnButton, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 68);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(399, 37);
            this.tableLayoutPanel1.TabIndex = 3;
            //
            // panel1
            //
            this.panel1.Controls.Add(this.pbProgress);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(88, 68);
            this.panel1.TabIndex = 4;
            //
            // progressBar
            //
            this.progressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar.Location = new System.Drawing.Point(88, 46);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(311, 22);
            this.progressBar.Step = 1;
            this.progressBar.TabIndex = 5;
            //
            // ProgressForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(399, 105);
            this.ControlBox = false;
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(415, 144);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(415, 144);
            this.Name = "ProgressForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Выполнение процесса ...";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProgressForm_FormClosing);
            this.Shown += new System.EventHandler(this.ProgressForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pbProgress)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
