/*
 * Runs queued steps one after another on a background thread while a modal window shows the latest
 * message. The Invoke overloads add steps to a blocking queue. Run consumes that queue until Wait
 * or Dispose closes it, records the first exception, sets the finished flag and closes the window.
 * Wait is meant for the UI thread after all steps are queued: it shows the window modally, joins
 * the worker and rethrows a step's error.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Долгая работа по шагам: шаги (сообщения и действия) выполняются по порядку в фоновом
    /// потоке, окно показывает текущее сообщение; Wait ждёт окончания всех шагов.
    /// </summary>
    public class ProgressTrace : IDisposable
    {
        /// <summary>
        /// Queue shared by callers and the worker; closing it with CompleteAdding is what lets the
        /// loop in Run end once the remaining steps are taken.
        /// </summary>
        private readonly BlockingCollection<Action> steps = new BlockingCollection<Action>();
        private readonly Form form = new Form();
        private readonly Label label = new Label();
        private readonly Thread worker;
        private Exception error;
        /// <summary>
        /// Volatile because the worker sets it while the UI thread reads it in Wait and in the
        /// Shown handler.
        /// </summary>
        private volatile bool finished;

        public ProgressTrace()
        {
            form.Text = "Выполнение";
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.ControlBox = false;
            form.ClientSize = new Size(360, 60);
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            form.Controls.Add(label);
            form.Shown += (s, e) =>
            {
                // Covers the case where the worker finished before the window had a handle, so Run
                // could not post Close to it.
                if (finished)
                    form.Close();
            };
            worker = new Thread(Run) { IsBackground = true, Name = "ProgressTrace" };
            worker.Start();
        }

        /// <summary>Показать сообщение, когда очередь дойдёт до него.</summary>
        public void Invoke(string message)
        {
            steps.Add(() => SetText(message));
        }

        /// <summary>Выполнить действие после предыдущих шагов.</summary>
        public void Invoke(Action action)
        {
            steps.Add(action);
        }

        /// <summary>
        /// Ждёт окончания всех шагов (окно выполнения показано). Ошибка шага - исключение здесь.
        /// </summary>
        public void Wait()
        {
            if (!steps.IsAddingCompleted)
                steps.CompleteAdding();
            if (!finished)
                form.ShowDialog();
            // Once the window has closed, Run has reached its finally block, so Join returns
            // promptly.
            worker.Join();
            // The step's exception is passed on as the inner exception, keeping its stack trace.
            if (error != null)
                throw new InvalidOperationException(error.Message, error);
        }

        private void Run()
        {
            try
            {
                // An exception in a step leaves the loop, so the steps queued after it never run.
                foreach (Action step in steps.GetConsumingEnumerable())
                    step();
            }
            catch (Exception ex)
            {
                error = ex;
                Logger.ErrorException(ex);
            }
            finally
            {
                finished = true;
                if (form.IsHandleCreated)
                {
                    try
                    {
                        form.BeginInvoke(new Action(form.Close));
                    }
                    catch (InvalidOperationException)
                    {
                        // Окно уже закрыто.
                    }
                }
            }
        }

        private void SetText(string message)
        {
            // Before the window has a handle the label is set directly; afterwards the change is
            // posted to the window's thread.
            if (form.IsHandleCreated)
                form.BeginInvoke(new Action(() => label.Text = message));
            else
                label.Text = message;
        }

        public void Dispose()
        {
            if (!steps.IsAddingCompleted)
                steps.CompleteAdding();
            // Without Wait the remaining steps still run to the end here, but no window is shown.
            worker.Join();
            form.Dispose();
            steps.Dispose();
        }
    }
}
