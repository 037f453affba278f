/*
 * Asks for a store and checks that a stock robot serves it. It then runs RobotManager.GetArticles
 * in the background while a progress window is shown, and reports the result type in a message box
 * before refreshing the grid. Execute returns as soon as the tasks are scheduled; the outcome
 * arrives later through continuations on the UI scheduler. Both continuations share the progress
 * form and close it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.Dictionary.Client.DistributionMatrix;
using ralraRex.MetaData.Core;
using ralraRex.StockRobot;
using System.Threading.Tasks;
using ralraRex.StockRobot.Common.Enum;

namespace ralraRex.Dictionary.Client.Actions.Goods
{
    public class GoodsDistributionMatrixUnloadRobot : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var storeIdForm = new DistributionMatrixStoreIdForm();
            storeIdForm.ShowDialog();
            // The dialog is modal and its result is read from the form afterwards; any result
            // other than OK ends the action.
            if (storeIdForm.DialogResult != DialogResult.OK)
            {
                MessageBox.Show("Загрузка не выполнена", "Сообщение", MessageBoxButtons.OK);
                return;
            }
            var g = storeIdForm.StoreGuid;

            if (g == Guid.Empty)
            {
                MessageBox.Show("ID склада не должен быть пустым", "Сообщение", MessageBoxButtons.OK);
                return;
            }

            // The robot check uses StoreId, while the empty check above uses StoreGuid.
            var result = RobotManager.Instance.IsStockRobot(storeIdForm.StoreId);
            if (!result)
            {
                MessageBox.Show("Не найден робот или склад", "Ошибка", MessageBoxButtons.OK);
                return;
            }

            var progressForm = new DistributionMatrixRobotProgress();
            // Show is non-modal, so execution continues and the form stays open until a
            // continuation closes it.
            progressForm.Show();

            //Ждем немного, чтобы успело отобразиться окно прогресса (для больших матриц)
            TaskScheduler syncContext = TaskScheduler.FromCurrentSynchronizationContext();
            // The three-second delay and GetArticles run off the UI thread. The continuation runs
            // on the UI scheduler, so the MessageBox/form calls below run on the UI thread.
            Task.Factory.StartNew(() =>
                {
                    System.Threading.Thread.Sleep(3000);
                    return RobotManager.Instance.GetArticles(storeIdForm.StoreId);
                })
                .ContinueWith(p1 =>
                {
                    // If the background task faulted, reading Result rethrows its exception as an
                    // AggregateException. That faults this continuation and hands control to the
                    // next one.
                    var res = p1.Result;
                    progressForm.Close();

                    switch (res.ResultType)
                    {
                        case GetArticlesResultType.NotConnected:
                            MessageBox.Show("Робот не успел подключиться", "Ошибка", MessageBoxButtons.OK);
                            break;
                        case GetArticlesResultType.EmptyMatrix:
                            MessageBox.Show("Пустая матрица распределения", "Ошибка", MessageBoxButtons.OK);
                            break;
                        case GetArticlesResultType.NotExistArticles:
                            MessageBox.Show("Ничего не найдено по ШК", "Ошибка", MessageBoxButtons.OK);
                            break;
                        case GetArticlesResultType.Ok:
                            MessageBox.Show("Сканирование успешно завершено", "Сообщение", MessageBoxButtons.OK);
                            break;
                        case GetArticlesResultType.Aborted:
                            MessageBox.Show("Сканирование прервано", "Ошибка", MessageBoxButtons.OK);
                            break;
                        case GetArticlesResultType.Error:
                            MessageBox.Show("Робот не отвечает", "Ошибка", MessageBoxButtons.OK);
                            break;
                        case GetArticlesResultType.NotExistRobot:
                            MessageBox.Show("Не найден робот или склад", "Ошибка", MessageBoxButtons.OK);
                            break;
                        // The default branch covers any result type not listed above.
                        default:
                            MessageBox.Show("Ошибка", "Ошибка", MessageBoxButtons.OK);
                            break;
                    }

                    // The grid is refreshed after every handled result type, including the error
                    // ones.
                    gridController.RefreshData();
                }, syncContext)
                .ContinueWith(p2 =>
                {
                    // This continuation runs only when the previous continuation faulted, whether
                    // the fault came from GetArticles or from the code above. The form may already
                    // be closed and disposed by then, hence the check.
                    if (!progressForm.IsDisposed)
                        progressForm.Close();
                    // GetBaseException unwraps the nested AggregateExceptions down to the
                    // exception that caused the failure.
                    MessageBox.Show(p2.Exception.GetBaseException().Message, "Ошибка", MessageBoxButtons.OK);
                }, System.Threading.CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, syncContext);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}
