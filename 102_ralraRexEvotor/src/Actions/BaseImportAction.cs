/*
 * Base grid action that runs an import as a background task behind a busy form; subclasses supply
 * only the task by overriding CreateTask. Execute creates a cancellation source tied to the form's
 * cancel event, waits on the task, logs and shows any failure, then refreshes the grid. The
 * running task is kept in a field, and IsEnabled returns false while it is set, so the action
 * cannot start a second import while one is still running.
 */
using ralraRex.CommonEx;
using ralraRex.Controls;
using ralraRex.Evotor.Api;
using ralraRex.Evotor.Exchange;
using ralraRex.Evotor.Exchange.Interfaces;
using ralraRex.Evotor.Exchange.Managers;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Cheque.Server;
using NLog;
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ralraRex.Evotor.Actions
{
    public class BaseImportAction : IPluginGridAction
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private CancellationTokenSource cancellationTokenSource;

        private Task task;

        #region Protected members

        /// <summary>
        /// Shows the message box inside a task instead of directly, so a subclass can return this
        /// task from CreateTask in place of the import task.
        /// </summary>
        protected Task ShowErrorMessageBox(String text, String caption)
        {
            return Task.Factory.StartNew(() => MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error));
        }

        /// <summary>
        /// Loads the Evotor configuration from the database to get the base address and access
        /// token for the API client, then combines that client with the data managers into a single
        /// importer.
        /// </summary>
        protected IEvotorImporter CreateEvotorImporter()
        {
            var evotorConfiguration = new DatabaseEvotorConfiguration(new EvotorEnvironment(null));
            evotorConfiguration.Load();

            return new EvotorImporter(new EvotorApiV1(evotorConfiguration.BaseAddress, evotorConfiguration.AccessToken), new StoreDataManager(null), new DeviceDataManager(null), new EmployeeDataManager(null), new ProductDataManager(null), new DocumentDataManager(null), new SessionDataManager(null), new CASH_SESSION_BL(null), new CHEQUE2_BL());
        }

        #endregion

        /// <summary>
        /// By default this returns an empty task that finishes at once; subclasses return the real
        /// import task.
        /// </summary>
        public virtual Task CreateTask(CancellationToken token)
        {
            return Task.Factory.StartNew(() => { });
        }

        #region IPluginGridAction implementation

        public void Execute(IGridController gridController, DataRow row)
        {
            using (var form = BusyForm.BeginBusy(false, false))
            {
                // The handler reads the field when the event fires, so it uses the source created
                // on the next line.
                form.Canceling += busyForm => cancellationTokenSource.Cancel();
                cancellationTokenSource = new CancellationTokenSource();

                form.Caption = "Загрузка справочников";
                task = CreateTask(cancellationTokenSource.Token);
                try
                {
                    form.Wait(task, gridController.PluginForm as Form);
                    // Rethrows the exception of a faulted task so that it goes through the same
                    // logging and message box as errors raised while waiting.
                    if (task.IsFaulted && task.Exception != null)
                        throw task.Exception;
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                    MessageBox.Show(ex.Message, "Ошибка!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // This is cleared in finally so that IsEnabled returns true again after
                    // success, failure or cancel.
                    task = null;
                }
            }
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return task == null;
        }

        #endregion
    }
}
