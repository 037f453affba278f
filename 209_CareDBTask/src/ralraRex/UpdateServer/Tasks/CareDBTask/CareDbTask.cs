/*
 * Runs a series of database maintenance stored procedures over one connection, each switched on by
 * a flag in the settings object given to the constructor. The steps always run in a fixed order:
 * replication session cleanup, cleanup of deleted-item logs in documents, reindex, shrink,
 * discount card accumulation recalculation, scaling ratio correction, tombstone clear, then the
 * update that sets IS_READY=1. Each enabled step raises Progress with a start message before its
 * call and a finish message after it. An exception from any procedure ends Execute and skips the
 * later steps, while the using block still disposes the data service.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ralraRex.UpdateServer.Common;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.UpdateServer.Tasks.CareDBTask
{
	public class CareDbTask : ITask, IDisposable
	{
		/// <summary>
		/// Only the reference is kept, so Execute reads the flags at run time and sees any changes
		/// made to this settings object before it is called.
		/// </summary>
		public CareDbTask(CareDbTaskSettings careDbTaskSettings)
		{
			m_CareDbTaskSettings = careDbTaskSettings;
		}

		#region Члены ITask

		/// <summary>
		/// The task holds no resources of its own; the connection is created and disposed inside
		/// Execute.
		/// </summary>
		public void Dispose()
		{
		}

		public void Execute()
		{
			// A new data service is created on each Execute call, so connections are never shared
			// between runs; OpenConnection must come before any ExecuteNonQuery below.
			using (var customDataService = new CustomDataService())
			{
				// Открываем соединение
				customDataService.OpenConnection();

				// Удаление старых репликационных сессий
				if (m_CareDbTaskSettings.IsDeleteReplicationSession)
				{
					OnProgress(new TaskProgressEventArgs("Удаление старых сессий репликации..."));
					using (var command = new SqlCommand("USP_REPL_SESSION_DELETE_TASK"))
					{
						// A timeout of 0 means SqlCommand waits indefinitely, so long maintenance
						// on large tables is not cut off at the default 30 seconds.
						command.CommandTimeout = 0;
						command.CommandType = CommandType.StoredProcedure;
						// The month threshold is passed unchecked, so zero or negative values
						// reach the procedure as they are.
						command.Parameters.Add("@OlderThenMonth", SqlDbType.Int).Value = m_CareDbTaskSettings.OlderThenMonth;
						customDataService.ExecuteNonQuery(command);
					}
					OnProgress(new TaskProgressEventArgs("Удаление старых сессий репликации - Выполнено."));
				}
				
				// Удаление удаленных item в документах
				if (m_CareDbTaskSettings.IsMonthExpiriedOfDeletedDocItem)
				{
					OnProgress(new TaskProgressEventArgs("Удалить устаревших log записей удаленных item из документов..."));
					using (var command = new SqlCommand("USP_ALL_DOCUMENT_TOMBSTONE_CLEAR_TASK"))
					{
						command.CommandTimeout = 0;
						command.CommandType = CommandType.StoredProcedure;
						// Uses the same parameter name as the replication step but a separate
						// setting, so the two retention periods can differ.
						command.Parameters.Add("@OlderThenMonth", SqlDbType.Int).Value =
							m_CareDbTaskSettings.MonthExpiriedOfDeletedDocItem;
						customDataService.ExecuteNonQuery(command);
					}
					OnProgress(new TaskProgressEventArgs("Удалить устаревших log записей удаленных item из документов - Выполнено."));
				}

				// Переиндексация 
				if (m_CareDbTaskSettings.IsReindex)
				{
					OnProgress(new TaskProgressEventArgs("Выполнение переиндексации таблиц БД..."));
					// Reindex and shrink take no parameters, and their order matters: shrink runs
					// after reindex in this sequence.
					using (var command = new SqlCommand("USP_UTILS_CareDB_Reindex"))
					{
						command.CommandTimeout = 0;
						command.CommandType = CommandType.StoredProcedure;
						customDataService.ExecuteNonQuery(command);
					}
					OnProgress(new TaskProgressEventArgs("Переиндексация таблиц БД - Выполнена."));
				}
				
				// Сжатие БД
				if (m_CareDbTaskSettings.IsShrinkDatabase)
				{
					OnProgress(new TaskProgressEventArgs("Выполнение Уменьшения размера БД..."));
					using (var command = new SqlCommand("USP_UTILS_CareDB_ShrinkDatabase"))
					{
						command.CommandTimeout = 0;
						command.CommandType = CommandType.StoredProcedure;
						customDataService.ExecuteNonQuery(command);
					}
					OnProgress(new TaskProgressEventArgs("Уменьшение размера БДВ - Выполнено."));
				}

				// Unlike the steps above, this flag and the next three carry no Is prefix, but
				// they gate their steps the same way.
				if (m_CareDbTaskSettings.Discount2CardLocalAccumulateSumRecalc)
				{
					OnProgress(new TaskProgressEventArgs("Кэширование данных по накоплениям дисконтных карт..."));
					using (var command = new SqlCommand("DISCOUNT2_CARD_LOCAL_ACCUMULATE_SUM_RECALC"))
					{
						command.CommandTimeout = 0;
						command.CommandType = CommandType.StoredProcedure;
						customDataService.ExecuteNonQuery(command);
					}
					OnProgress(new TaskProgressEventArgs("Кэширование данных по накоплениям дисконтных карт - Выполнено."));
				}

				if (m_CareDbTaskSettings.CorrectionUsedScalingRatio)
				{
					OnProgress(new TaskProgressEventArgs("Корректировка единиц изменения..."));
					using (var command = new SqlCommand("USP_CORRECTION_USED_SCALING_RATIO"))
					{
						command.CommandTimeout = 0;
						command.CommandType = CommandType.StoredProcedure;
						// The literal FORCE is always sent; no setting changes it.
						command.Parameters.Add("@PARAMS", SqlDbType.NVarChar).Value = "FORCE";
						customDataService.ExecuteNonQuery(command);
					}
					OnProgress(new TaskProgressEventArgs("Корректировка единиц изменения - Выполнено."));
				}
				
				if (m_CareDbTaskSettings.TombstoneClear)
				{
					OnProgress(new TaskProgressEventArgs("Очистка удаленных данных..."));
					using (var command = new SqlCommand("usp_tombstone_clear"))
					{
						command.CommandTimeout = 0;
						command.CommandType = CommandType.StoredProcedure;
						customDataService.ExecuteNonQuery(command);
					}
					OnProgress(new TaskProgressEventArgs("Очистка удаленных данных - Выполнено."));
				}
				
				if (m_CareDbTaskSettings.ISetIsReadyTo1)
				{
					OnProgress(new TaskProgressEventArgs("Выставление IS_READY=1..."));
					using (var command = new SqlCommand("USP_KIZ_UPDATE_STATE_BY_DATE_EXPIRED"))
					{
						command.CommandTimeout = 0;
						command.CommandType = CommandType.StoredProcedure;
						// OldesDays is 30 unless configured, because both the settings constructor
						// and ReadXml turn a zero into 30.
						command.Parameters.Add("@DAY_EXPIRED", SqlDbType.Int).Value = m_CareDbTaskSettings.OldesDays;
						customDataService.ExecuteNonQuery(command);
					}
					OnProgress(new TaskProgressEventArgs("Выставление IS_READY=1 - Выполнена."));
				}
			}
		}

		/// <summary>
		/// Listeners receive messages synchronously on the thread running Execute, so a slow
		/// handler delays the next maintenance step.
		/// </summary>
		public event Action<TaskProgressEventArgs> Progress;

		private void OnProgress(TaskProgressEventArgs e)
		{
			// With no subscribers, progress messages are simply dropped and the task still runs.
			if (Progress != null)
			{
				Progress(e);
			}
		}

		#endregion

		#region Поля

		private readonly CareDbTaskSettings m_CareDbTaskSettings;

		#endregion
	}
}
