/*
 * Runs one pass of the active update plan for this contractor. It reports earlier failures, loads
 * the plan and compares the plan's target version with the versions recorded in the database. It
 * then closes the plan as complete, reuses updates already extracted on disk, or falls back to the
 * base QueryUpdateTask download-and-extract run and verifies its result. The overrides of
 * GetRemoteFiles, Download, CheckUpdateDir and ExtractLocal fit the plan's attachments into that
 * base run. _currentStep is shared state: each stage sets it before RegisterStep stores a status.
 * Once updates are ready, SendNotificationMessageOrBeginUpdate uses the plan's critical date to
 * choose between sending notices and starting the update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Runtime.Remoting.Messaging;
using ralraRex.CommonEx.UpdatePlan;
using ralraRex.Hosts;
using ralraRex.UpdateServer;
using ralraRex.UpdateServer.Common;
using ralraRex.CommonEx;
using ralraRex.CommonEx.AccessPoint;
using System.IO;
using ralraRex.MetaData.Extensions;

namespace ralraRex.UpdateServer
{
    /// <summary>
/// Задача сервиса обновления. Выполняет анализ плана обновления, загружает обновления. Уведомляет ответственное лицо
/// о предстоящем обновлении, если не работает интерфейс системы
/// </summary>
    internal class AutoUpdateTask : QueryUpdateTask
	{
		readonly AutoUpdateTaskSettings _taskSettings;
		readonly IJobContext _context;
		/// <summary>
		/// Stage stored with every RegisterStep call, so each stage assigns it before registering;
		/// otherwise a status would be saved under the previous stage.
		/// </summary>
		UpdateStepType _currentStep;
		/// <summary>
		/// Plan assignment for this contractor. Execute reloads it from the database, which
		/// replaces any value given to the three-argument constructor. RegisterStep, GetRemoteFiles
		/// and CheckUpdateDir all read it, so they need it loaded.
		/// </summary>
		UpdatePlanContractor _updatedContractor;

		public AutoUpdateTask(IJobContext context, AutoUpdateTaskSettings taskSettings)
			: base(context, taskSettings)
		{
			_context = context;
			_taskSettings = taskSettings;
		}

		public AutoUpdateTask(IJobContext context, AutoUpdateTaskSettings taskSettings, UpdatePlanContractor contractor)
			: this(context, taskSettings)
		{
			_updatedContractor = contractor;
		}

		#region Методы родительского класса

		/// <summary>
		/// Replaces the base listing of RemoteUrl. Each plan attachment is queued on the shared
		/// Downloader with its access point, stored name, local name and CRC. The downloader's file
		/// list is returned, and the base Download then filters it by version.
		/// </summary>
		protected override string[] GetRemoteFiles()
		{
			var attachments = _updatedContractor.Plan.Attachments;
			foreach (var file in attachments)
			{
				var ap = file.AccessPoint;
				var remoteFile = RemoteFile.Create(ap, file.STORED_NAME, file.LOCAL_NAME, file.CRC);
				this.Downloader.AddFile(remoteFile);
			}
			return this.Downloader.FileListString;
		}

		public override void Execute()
		{
			try
			{
				//Сообщаем администратору о всех ошибках прошлых обновлений
				this.NotifyFailure();

				// Reloaded on every run. Null means there is no active plan, and the run ends
				// after a progress message without storing any status.
				_updatedContractor = UpdatePlanContractor_BL.Instance.LoadUpdatedContractorSelf();
				if (_updatedContractor == null)
				{
					this.OnProgress(new TaskProgressEventArgs("Активный план обновления не найден."));
					return;
				}

				_currentStep = UpdateStepType.Query;

				// The status from before this run is kept. A RedayForUpdate plan is first
				// registered as Delivered, and lastStatus later picks the "no update needed"
				// message when the versions already match.
				var lastStatus = _updatedContractor.CurrentStatus;
				if (_updatedContractor.CurrentStatus == UpdateStatusType.RedayForUpdate)
					RegisterStep(UpdateStatusType.Delivered, "План успешно доставлен.");

				// The plan's CURRENT_VERSION string is parsed into version numbers and wrapped as
				// dated versions, so it can be compared with the database versions below.
				var targetVersion = VersionFile.CreateFrom( //Версия плана обновления
				_updatedContractor.Plan.CURRENT_VERSION.ParseVersionString().Select(v => new DatedVersionNumber2(new VersionNumber2(v))).ToArray());
				this.OnProgress(new TaskProgressEventArgs(string.Format("Версия плана обновления: {0}", targetVersion.ToString())));

				var currentVersion = VersionFile.CreateFrom(
					DbVersion_BL.Instance.LoadItems().Select(e => new DatedVersionNumber2Adapter(e)).ToArray()); //Версия локального проекта
				this.OnProgress(new TaskProgressEventArgs(string.Format("Текущая версия системы: {0}", currentVersion.ToString())));

				//Определяем, какие файлы отсутствуют
				var diffVersions = currentVersion.GetDiffVersions(targetVersion);

				// An empty diff means the local versions already cover the plan, so the plan is
				// closed as Complite without downloading anything.
				if (diffVersions.Count == 0) //Обновление не требуется
				{
					_currentStep = UpdateStepType.UpgradeProcess;
					string message = string.Format("Обновление до версии {0} произведено успешно", currentVersion);
					if (lastStatus == UpdateStatusType.RedayForUpdate)
						message = string.Format("Обновление не требуется. Версия ПО в АУ: {0}", currentVersion);
					this.RegisterStep(UpdateStatusType.Complite, message);
					return;
				}

				//Если обновления уже скачали. Определяем, к каким версии они относятся
				this.OnProgress(new TaskProgressEventArgs("Проверка наличия скачанных обновлений"));
				// Describes updates already extracted on disk. If its diff contains one of the
				// required versions, the download is skipped and control goes straight to
				// informing or updating.
				UpdateDescription ud = _taskSettings.GetUpdateDescription();
				this.OnProgress(new TaskProgressEventArgs(string.Format("Проверка скачанных обновлений завершена. Подробности: {0}",
					ud == null || ud.IsEmpty ? "обновления не готовы" : string.Format("Готовы обновления версии {0}", ud.Diff.ToString()))));
				VersionFileDiff diff = null;
				if (ud != null && !ud.IsEmpty)
				{
					diff = ud.Diff;
					if (diff.ContainsVersion(diffVersions))
					//Загруженные обновления содержат файлы одной из требуемых версий обновления, меняем этап и отправляем уведомление
					{
						this.OnProgress(new TaskProgressEventArgs("Обновления готовы к установке."));
						SendNotificationMessageOrBeginUpdate(_updatedContractor, ud);
						return;
					}
				}

				//Обновления отсутствуют
				_currentStep = UpdateStepType.Download;
				this.OnProgress(new TaskProgressEventArgs(string.Format("Подготовка к скачиванию обновлений")));
				// The base run downloads and extracts through the overrides in this class; any
				// failure inside it arrives as a DownloadException.
				base.Execute();
				this.OnProgress(new TaskProgressEventArgs(string.Format("Обновления скачаны. Начинается проверка")));

				_currentStep = UpdateStepType.Verification;
				//Проверяем, корректно ли загруженное обновление
				ud = _taskSettings.GetUpdateDescription();
				// The description is read again after extraction. If it is empty, or lacks every
				// required version, UpdatePlanException fails the plan through the general catch.
				if (ud == null || ud.IsEmpty)
					throw new UpdatePlanException(string.Format("Некорректный план обновления. Новых обновлений не обнаружено."));

				if (!ud.Diff.ContainsVersion(diffVersions))
					throw new UpdatePlanException(string.Format("Вложения не соответствуют плану. Версии согласно распакованным вложениям: {0}. Версия согласно плану: {1}",
							ud.Diff.ToString(), targetVersion.ToString()));

				//Обновления загружены успешно, меняем этап и отправляем уведомление
				SendNotificationMessageOrBeginUpdate(_updatedContractor, ud);
			}
			catch (DownloadException ex)
			{
				// Before the critical date, a download failure keeps the plan RedayForUpdate with
				// the error text; on or after it, the failure is recorded as Failure. Both catches
				// rethrow after registering.
				RegisterDownloadFailureStep(ex, _updatedContractor.Plan.CRITICAL_DATE);
				throw;
			}
			catch (Exception ex)
			{
				RegisterFailureStep(ex);
				throw;
			}
		}

		/// <summary>
		/// Sets the Download step first; the Delivered status is stored only if the base download
		/// returns without throwing.
		/// </summary>
		protected override void Download(VersionFile serverVersionFile, string updatesDir)
		{
			_currentStep = UpdateStepType.Download;
			base.Download(serverVersionFile, updatesDir);
			this.RegisterStep(UpdateStatusType.Delivered, "Файлы плана обновления успешно загружены");
		}

		/// <summary>
		/// Returning true makes ExtractLocal skip an existing prepared folder. A folder named after
		/// a plan attachment's local name without extension is deleted instead, and false is
		/// returned so that attachment is extracted again. Example: attachment "upd_5.rar" maps to
		/// folder "upd_5", which is removed and rebuilt. Any other existing folder is skipped.
		/// </summary>
		protected override bool CheckUpdateDir(string path)
		{
			bool result = false;
			var attachments = _updatedContractor.Plan.Attachments.Select(p => Path.GetFileNameWithoutExtension(p.LOCAL_NAME));
			if (Directory.Exists(path))
			{
				var dirName = Path.GetFileName(path);
				if (attachments.Any(n => n == dirName))
					ralraRex.Hosts.DirUtils.RemoveDir(path);
				else
					result = true;
			}
			return result;
		}

		//Извлекает архив с обновлениями из переданного каталога. Проверяет правильность обновлений.
		protected override void ExtractLocal(VersionFile serverVersionFile, string updatesDir, string preparedUpdatesDir,
			out Dictionary<string, Exception> errors)
		{
			// Set before the base extraction so that statuses stored during it carry the
			// Verification step.
			_currentStep = UpdateStepType.Verification;
			base.ExtractLocal(serverVersionFile, updatesDir, preparedUpdatesDir, out errors);
			if (errors.Count == 0)
			{
				this.RegisterStep(UpdateStatusType.Delivered, "Загруженные файлы плана обновления распакованы и проверены");
				return;
			}
			// Each failed archive gets its own Delivered status with its path and exception.
			// Nothing is thrown here; Execute's later check of the update description decides
			// whether the run fails.
			foreach (string vp in errors.Keys)
			{
				var description = new StringBuilder();
				description.AppendLine(string.Format("{0}: {1}", vp, errors[vp]));
				this.RegisterStep(UpdateStatusType.Delivered, string.Format("В процессе обработки файлов возникли следующие ошибки: {0}", description.ToString()));
			}
		}

		#endregion

		#region Вспомогательные методы

		//Проверяет необходимость выдачи уведомления. В случае его необходимости и наступления
		//интервала уведомлений, отправляет уведомление. В случае наступления критической даты - начинает обновление.
		private void SendNotificationMessageOrBeginUpdate(UpdatePlanContractor upContractor, UpdateDescription description)
		{
			// Informing is the step for notices; it becomes UpgradeProcess only when the critical
			// date has been reached.
			_currentStep = UpdateStepType.Informing;

			DateTime now = DateTime.Now;
			var settings = UpdateInformingSettings.GetFromDatabase();
			// TimeSpan.Days truncates, so a critical date 2.9 days away counts as 2 days. Notices
			// wait until that count is below InformingDaysCount; the update starts once the
			// critical date has passed, whether or not informing is enabled.
			if ((settings.IsInformingEnabled && (upContractor.Plan.CRITICAL_DATE - now).Days < settings.InformingDaysCount)
				|| upContractor.Plan.CRITICAL_DATE <= now)
			{
				//В случае если критическая дата уже наступила/закончилась, инициируем обновление
				if (upContractor.Plan.CRITICAL_DATE <= now)
				{
					this._currentStep = UpdateStepType.UpgradeProcess;
					// The delegate is invoked synchronously, so Execute returns only after the
					// one-minute warning delay and BeginProcessUpdate.
					var del = new Action(BeginUpdateAsync);
					del.Invoke();
					return;
				}

				// MinValue means no notice has been sent yet. The notify time is saved before
				// sending, so a failed administrator notice is registered but not retried on the
				// next run.
				if (upContractor.LAST_INFORM_DATETIME == DateTime.MinValue)
				{
					UpdatePlanContractor_BL.Instance.UpdateNotifyDatetime(upContractor);
					try
					{
						NotifyAdministrator(upContractor.Plan.CRITICAL_DATE, description.Diff.ToString(), description.Description);
						this.RegisterStep(UpdateStatusType.Delivered, "Отправлено уведомление ответственному лицу о предстоящем обновлении");
					}
					catch (Exception ex)
					{
						this.RegisterStep(UpdateStatusType.Delivered, string.Format("Не удалось произвести уведомление администратора о предстоящем обновлении. Подробности: {0}", ex.Message));
					}
				}
				else if ((now - upContractor.LAST_INFORM_DATETIME).TotalHours >= settings.IntervalLength)
				{
					//По интервалу уведомлений отправляем информ. сообщение на АРМы
					this.OnProgress(new AutoUpdateTaskProgressEventArgs("Начинается отправка уведомления подключенным клиентам о необхоидмости произвести обновление"));
					// Later notices go to connected clients once at least IntervalLength hours
					// have passed since the last one. Example: with IntervalLength 24 and the last
					// notice 20 hours ago, nothing is sent this run.
					SendInfomMessageToClients(upContractor.Plan.CRITICAL_DATE, description.Diff.ToString(), description.Description);
					UpdatePlanContractor_BL.Instance.UpdateNotifyDatetime(upContractor);
					this.RegisterStep(UpdateStatusType.Delivered, "Отправлено уведомление всем подключенным клиентам о необходимости произвести обновление");
				}
			}
		}

		private void NotifyFailure()
		{
			// Runs BeginNotifyFailure synchronously, before any plan work in Execute.
			Action del = new Action(BeginNotifyFailure);
			del.Invoke();
		}

		///<summary>
		///Уведомляет администратора о возникших ошибках в процессе обновления
		///</summary>
		private void BeginNotifyFailure()
		{
			// Only steps whose STEP equals Failure are reported. The finally block sets each
			// step's notify date whether or not sending succeeded.
			var loadFailureSteps = UpdateStep_BL.Instance.UpdateStepLoadFailureSelf();
			foreach (var updateStep in loadFailureSteps)
			{
				if (updateStep.STEP == (int)UpdateStepType.Failure)
				{
					DateTime cd = updateStep.UPContractor.Plan.CRITICAL_DATE;
					string version = updateStep.UPContractor.Plan.CURRENT_VERSION;
					string description = updateStep.DESCRIPTION;
					try
					{
						NotifyAdministratorError(cd, version, description);
					}
					catch (Exception ex)
					{
						this.OnProgress(new TaskProgressEventArgs(string.Format("Ошибка процесса уведомления об ошибках обновления. Подробно: {0}", ex.Message)));
					}
					finally
					{
						UpdateStep_BL.Instance.UpdateStepSetNotifyDate(updateStep);
					}
				}
			}
		}

		///<summary>
		///Окончание процесса выполнения обновления
		///</summary>
		private void EndUpdateAsync(IAsyncResult ar)
		{
			// Callback form for an asynchronous delegate call. It recovers the Action from the
			// remoting AsyncResult, and any exception that EndInvoke rethrows is registered as a
			// failure.
			AsyncResult asyncResult = (AsyncResult)ar;
			Action del = (Action)asyncResult.AsyncDelegate;
			try { del.EndInvoke(ar); }
			catch (Exception ex) { RegisterFailureStep(ex);	}
		}
		///<summary>
		///Начало процесса выполнения обновления
		///</summary>
		private void BeginUpdateAsync()
		{
			// Warning delay in minutes. With m = 1 the message shows 1 and the thread sleeps 1 *
			// 60 * 1000 = 60000 ms before BeginProcessUpdate.
			var m = 1;
			var mess = string.Format("Внимание! Начинается обновление системы через {0} минут(ы). АРМ будут переведены в автомномный режим.", m);
			this.OnProgress(new TaskProgressEventArgs(mess));
			_taskSettings.Notify(new ServerCommandShowUpdateProcessBeginEventArgs(mess));
			Thread.Sleep(m * 60 * 1000);
			_taskSettings.BeginProcessUpdate();
		}

		private void NotifyAdministrator(DateTime ciriticalDatetime, string version, string description)
		{
			_taskSettings.Notify(new ServerCommandNotifyAdministratorEventArgs(ciriticalDatetime, version, description));
		}

		private void NotifyAdministratorError(DateTime ciriticalDatetime, string version, string description)
		{
			_taskSettings.Notify(new ServerCommandNotifyUpdatePlanError(ciriticalDatetime, version, description));
		}

		private void SendInfomMessageToClients(DateTime ciriticalDatetime, string version, string description)
		{
			_taskSettings.Notify(new ServerCommandShowUpdateAvailableMessageEventArgs(ciriticalDatetime, version, description));
		}

		private void RegisterStep(UpdateStatusType status, string descriptionText)
		{
			// Placeholders {0} to {3} map to status, step, text and contractor id, in that order.
			this.OnProgress(new AutoUpdateTaskProgressEventArgs("Контрагент: {3}, Статус: {0}, Шаг: {1}, Детали: {2}", status,
				_currentStep, descriptionText, _updatedContractor.ID_CONTRACTOR_GLOBAL));
			UpdatePlanContractor_BL.Instance.AddUpdateStatus(_updatedContractor, status, _currentStep, descriptionText);
		}

		private void RegisterFailureStep(Exception ex)
		{
			string messageText = string.Empty;
			this._currentStep = UpdateStepType.Failure;
			// ApplicationException messages are stored alone; any other exception is stored
			// through ToString, which includes its type and stack trace.
			if (ex is ApplicationException)
				messageText = ex.Message;
			else
				messageText = ex.ToString();

			this.RegisterStep(UpdateStatusType.Failure, messageText);
		}

		private void RegisterDownloadFailureStep(Exception ex, DateTime criticalDate)
		{
			// Compares against the date part of the critical date, so any time on the critical day
			// already counts as reached.
			if (DateTime.Now >= criticalDate.Date)
				RegisterFailureStep(ex);
			else
			{
				string messageText = string.Format("Ошибка при загрузке обновления: {0}", ex.InnerException.Message);
				this.RegisterStep(UpdateStatusType.RedayForUpdate, messageText);
			}
		}
		#endregion
    }

	/// <summary>
	/// Turns a database version record into a DatedVersionNumber2 by reparsing its version's string
	/// form and keeping its date. This lets database versions and plan versions sit in one
	/// VersionFile for comparison.
	/// </summary>
	public class DatedVersionNumber2Adapter : DatedVersionNumber2
	{
		public DatedVersionNumber2Adapter(IDatedVersionNumber ver) 
			: base(new VersionNumber2(ver.Version.ToString()), ver.VersionDate)
		{ }
	}
}
