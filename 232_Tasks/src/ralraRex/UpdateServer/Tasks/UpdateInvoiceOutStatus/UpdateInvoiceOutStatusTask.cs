/*
 * Performs a two-stage task. First it asks SbisBl for documents whose SBIS state needs refreshing,
 * fetches each one's current state from SBIS and writes it back. Then it runs the AutoExportBl
 * stored procedure that marks ready-to-ship runs, outbound invoices and customer return acts by
 * time. Progress messages and errors both reach subscribers through the single Progress delegate,
 * with errors sent as TaskErrorEventArgs. A first-stage failure is reported and the second stage
 * still runs; a second-stage failure is reported and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Text;
using ralraRex.MetaData.Core;
using ralraRex.Sbis;
using ralraRex.UpdateServer.Common;

namespace ralraRex.UpdateServer.Tasks.UpdateInvoiceOutStatus
{
	/// <summary>
	/// Класс для обновления статуса выгруженных РН в системе СБИС
	/// </summary>
	public class UpdateInvoiceOutStatusTask : MarshalByRefObject, ITask, IDisposable
	{
		/// <summary>
		/// Backing delegate for the Progress event; OnProgress and OnError both invoke it.
		/// </summary>
		private Action<TaskProgressEventArgs> _ProgressAction;

		private readonly AutoExportBl _bl = new AutoExportBl();
		private readonly SbisBl _sbisBl = new SbisBl();

		public UpdateInvoiceOutStatusTask()
		{
			// SBIS logging goes to a SbisLog folder beside the executing assembly; a failure is
			// reported but does not stop construction.
			try
			{
				Assembly asm = Assembly.GetExecutingAssembly();
				string dir = System.IO.Path.GetDirectoryName(asm.Location);

				_sbisBl.EnableSbisLog(dir + @"\SbisLog");
			}
			catch (Exception ex)
			{
				OnError(
					string.Format("Не удалось включить логирование СБИС. Ошибка: {0}",
						GetExceptionMessage(ex)),
					ex);
			}

		}
		/// <summary>
		/// Oбновление статуса выгруженных накладных на расход и актуализация статусов готовых к отправке рейсов по времени
		/// </summary>
		public void Execute()
		{
			// First-stage errors are reported and swallowed so that the status procedure below
			// still runs.
			try
			{
				UpdateSbisStateForDocumentList();
			}
			catch (Exception ex)
			{
				OnError(
					string.Format("Обновление статуса СБИС для списка документов завершилось с ошибкой: {0}",
						GetExceptionMessage(ex)),
					ex);
			}

			OnProgress(@"Обновление статусов готовых к отправке рейсов, расходных накладных и актов возврата от покупателя.");

			try
			{
				_bl.SetStatusReadyByDatetime();
			}
			catch (Exception ex)
			{
				OnError(
					string.Format(
						@"Ошибка обновления статусов готовых к отправке рейсов, расходных накладных и актов возврата от покупателя: {0}. Повторная попытка будет предпринята при следующем запуске задачи.",
						GetExceptionMessage(ex)), ex);
				// Rethrowing lets the caller see that this run failed.
				throw;
			}
		}

		/// <summary>
		/// Событие Progress
		/// </summary>
		public event Action<TaskProgressEventArgs> Progress
		{
			// Lock-free add: combine the handler with a snapshot, and store the result only if the
			// field still holds that snapshot; otherwise retry with the newer value.
			add
			{
				Action<TaskProgressEventArgs> original;
				Action<TaskProgressEventArgs> comparand;
				original = this._ProgressAction;
				do
				{
					comparand = original;
					Action<TaskProgressEventArgs> value2 = (Action<TaskProgressEventArgs>)Delegate.Combine(comparand,
						value);
					original =
						System.Threading.Interlocked.CompareExchange<Action<TaskProgressEventArgs>>(
							ref this._ProgressAction, value2, comparand);
				}
				while (original != comparand);
			}
			// Same compare-and-retry loop as add, using Delegate.Remove.
			remove
			{
				Action<TaskProgressEventArgs> original;
				Action<TaskProgressEventArgs> comparand;
				original = this._ProgressAction;
				do
				{
					comparand = original;
					Action<TaskProgressEventArgs> value2 = (Action<TaskProgressEventArgs>)Delegate.Remove(comparand,
						value);
					original =
						System.Threading.Interlocked.CompareExchange<Action<TaskProgressEventArgs>>(
							ref this._ProgressAction, value2, comparand);
				}
				while (original != comparand);
			}
		}

		/// <summary>
		/// Dispose
		/// </summary>
		public void Dispose()
		{

		}

		/// <summary>
		/// InitializeLifetimeService
		/// </summary>
		/// <returns>InitializeLifetimeService</returns>
		public override object InitializeLifetimeService()
		{
			// так будет живым вечно
			return null;
		}

		private void UpdateSbisStateForDocumentList()
		{
			OnProgress("Обновление статуса СБИС для списка документов");
			// Materialized once so the count can be reported and the list is not enumerated again.
			SbisDocumentInfo[] documentList = _sbisBl.GetDocumentListToUpdateSbisState().ToArray();
			OnProgress(string.Format("Получено {0} документов для обновления статуса", documentList.Length));

			foreach (SbisDocumentInfo document in documentList)
			{
				// Each document has its own try block, so one failure is reported and the loop
				// moves on to the next document.
				try
				{
					SbisDocumentInfo sbisDocumentInfo = _sbisBl.GetSbisDocumentInfo(document.SbisDocumentId);
					// The state is fetched by SbisDocumentId but stored against the local
					// DocumentId.
					_sbisBl.UpdateSbisDocumentState(document.DocumentId, sbisDocumentInfo.DocumentStateId,
						sbisDocumentInfo.DocumentStateTitle);
				}
				catch (Exception ex)
				{
					OnError(
						string.Format("Ошибка обновления статуса СБИС для документа {0}: {1}", document.SbisDocumentId,
							GetExceptionMessage(ex)), ex);
				}
			}
			OnProgress("Обновление статуса документов завершено");
		}
		/// <summary>
		/// Joins the whole inner-exception chain with newlines, e.g. outer "A" wrapping inner "B"
		/// gives "A", newline, "B".
		/// </summary>
		private static string GetExceptionMessage(Exception exception)
		{
			var message = new StringBuilder(exception.Message);
			while (exception.InnerException != null)
			{
				exception = exception.InnerException;
				message.AppendFormat("{0}{1}",
					Environment.NewLine,
					exception.Message);
			}
			return message.ToString();
		}

		private void OnProgress(string message)
		{
			if (_ProgressAction != null)
				_ProgressAction(new TaskProgressEventArgs(message));
		}

		private void OnError(string message, Exception ex)
		{
			// Handler exceptions are caught here so reporting an error never throws out of a
			// caller's catch block.
			try
			{
				// Copied to a local so that the null check and the call use the same delegate.
				Action<TaskProgressEventArgs> action = _ProgressAction;
				if (action != null)
					action(new TaskErrorEventArgs(message, ex));
			}
			catch (Exception exInner)
			{
				// Logs both the original error and the handler's exception.
				Logger.Error(ex.ToString());
				Logger.Error(exInner.ToString());
			}
		}
	}
}
