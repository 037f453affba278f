/*
 * Grid action that recalculates selling prices for the price list chosen in the filter and, if the
 * user agrees, for its non-deleted child lists. Execute asks for full or incremental mode and
 * takes a PriceUpdaterLock so the run cannot overlap an adapter-side recalculation; Recalc then
 * processes each list under a cancellable busy form. The fields _task and _tokenSource are shared
 * by the busy loop, the cancel handler and IsEnabled, which disables the action while a task is
 * running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ralraRex.Interfaces;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.PList.Components;
using ralraRex.PList.Data.Managers;
using ralraRex.PList.Data.Models;
using ralraRex.PList.Data.PriceUpdater;
using ralraRex.Controls;

namespace ralraRex.PList.Actions
{
	public class RecalcAction : IPluginGridAction
	{
		private Task _task;
		private CancellationTokenSource _tokenSource;

		/// <summary>
		/// Runs the lot count and the price update in parallel. The count only sets the busy form's
		/// MaxSteps, while progress comes from the updater's Updated event. The returned
		/// continuation rethrows faults from either task as one AggregateException, and otherwise
		/// ends cancelled if the token was cancelled.
		/// </summary>
		private Task RecalcAsync(PriceUpdater updater, IBusyForm busyForm,
			CancellationToken token, bool forceUpdate)
		{
			if (updater == null)
				throw new ArgumentNullException("updater");

			var countTask = Task.Factory.StartNew(() =>
			{
				int totalLots = updater.GetTotalLots(token);
				token.ThrowIfCancellationRequested();

				busyForm.MaxSteps = totalLots;
			}, token);

			var updateTask = Task.Factory.StartNew(() =>
			{
				updater.Update(token, forceUpdate);
				token.ThrowIfCancellationRequested();
			}, token);

			// LazyCancellation stops the continuation from completing as cancelled before both
			// tasks have finished, so Recalc cannot move on and dispose the updater while Update
			// is still running.
			return Task.Factory.ContinueWhenAll(new[] {countTask, updateTask},
				tasks =>
				{
					var exceptions = tasks.Where(t => t.IsFaulted)
						.Select(t => t.Exception).ToList();

					if (exceptions.Count > 0)
						throw new AggregateException(exceptions);

					token.ThrowIfCancellationRequested();
				}, token, TaskContinuationOptions.LazyCancellation, TaskScheduler.Current);
		}

		private void Recalc(Guid idPList, bool forceUpdate, Form ownerForm, string caption)
		{
			using (IBusyForm busy = BusyForm.BeginBusy(true, true))
			{
				busy.Canceling += OnCanceling;

				_tokenSource = new CancellationTokenSource();

				var mgr = new PListDataManager(null);

				List<P_LIST> childLists = null;
				P_LIST pList = mgr.GetById(idPList);
				busy.Caption = string.Format("Пересчет отпускных цен прайс-листа '{0}'", pList.NAME);
				// Index into childLists; -1 means the root list is being processed, and the first
				// increment selects child 0.
				int i = -1;

				do
				{
					// A fresh enumerator and updater are built for each list and disposed before
					// the next one starts.
					using (var enumerator = new PriceListLotEnumerator(ConnectionStringProvider.Current,
						TimeSpan.FromMinutes(600), pList.ID_P_LIST))
					using (var updater = new PriceUpdater(pList, SecurityContextEx.Context.User.Id_user,
						enumerator, 50))
					{
						updater.Updated += cnt =>
						{
							// The step is clamped so progress never passes MaxSteps; for example,
							// cnt 130 with MaxSteps 120 sets the step to 120.
							busy.CurrentStep = Math.Min(cnt, busy.MaxSteps);
						};

						_task = RecalcAsync(updater, busy, _tokenSource.Token, forceUpdate);
						busy.Wait(_task, ownerForm);

						// After Wait returns, a faulted task rethrows its AggregateException, and
						// a cancelled task ends the whole loop, including any remaining child
						// lists.
						try
						{
							if (_task.IsFaulted)
							{
								throw _task.Exception;
							}
							if (_task.IsCanceled)
								break;
						}
						finally
						{
							// Cleared in finally so IsEnabled enables the action again even when a
							// fault is rethrown.
							_task = null;
						}
					}

					// Child lists are fetched and confirmed only once, right after the root list;
					// answering No stops before any child is recalculated.
					if (childLists == null)
					{
						childLists = mgr.GetChildLists(pList.ID_P_LIST).Where(list => !list.IsDeleted).ToList();
						if (childLists.Count > 0)
						{
							string message = string.Format("Прайс-лист имеет {0} зависимых прайс-листов, пересчитать их?",
								childLists.Count);

							if (MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) !=
							    DialogResult.Yes)
							{
								break;
							}
						}
					}

					i++;
					// Trace with two children: after the root, i becomes 0 and selects child 0,
					// then 1 selects child 1, then 2 gives null and ends the loop. With no
					// children, the first increment already gives null.
					pList = i < childLists.Count ? childLists[i] : null;
					if (pList != null)
					{
						busy.Caption = string.Format("Пересчет отпускных цен прайс-листа '{0}' ({1} из {2})",
							pList.NAME, i + 1, childLists.Count);
					}
				} while (pList != null);
			}
		}

		/// <summary>
		/// Raised by the busy form's cancel request; it cancels the token shared by both tasks and
		/// the continuation.
		/// </summary>
		private void OnCanceling(IBusyForm busyForm)
		{
			_tokenSource.Cancel();
		}

		public void Execute(IGridController gridController, System.Data.DataRow row)
		{
			if (gridController == null)
				throw new ArgumentNullException("gridController");

			string caption = "Пересчет отпускных цен";

			DialogResult result = MessageBox.Show(
				"Запустить принудительный полный пересчет (это может занять много времени)?\r\n" +
				"Нажмите 'Нет', чтобы запустить пересчет только изменившихся позиций.",
				caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if (result == DialogResult.Cancel)
				return;

			// Yes forces a full recalculation, and No updates only the changed positions.
			bool forceUpdate = result == DialogResult.Yes;

			var filter = gridController.PluginForm.ComponentList
				.SingleOrDefault(component => component is PListItemsFilter) as PListItemsFilter;

			using (var lck = new PriceUpdaterLock(ConnectionStringProvider.Current))
			{
				// Waits at most one second for the lock; if it is held elsewhere, the user is told
				// to retry later and nothing runs.
				if (lck.TryLock(TimeSpan.FromSeconds(1)))
				{
					Recalc(filter.SelectedList.ID_P_LIST, forceUpdate, gridController.PluginForm as Form, caption);
					gridController.RefreshData();
				}
				else
				{
					MessageBox.Show(
						"Ручной пересчет прайс-листа в данный момент невозможен, так как производится пересчет " +
						"на стороне адаптера. Попробуйте запустить позже.",
						caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}

		public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
		{
			if (gridController == null)
				throw new ArgumentNullException("gridController");

			var filter = gridController.PluginForm.ComponentList
				.SingleOrDefault(component => component is PListItemsFilter) as PListItemsFilter;

			// _task is non-null during a recalculation, so the action is disabled then; a form
			// without the filter component, or with no list selected, also disables it.
			return _task == null && filter != null && filter.SelectedList != null;
		}
	}
}
