/*
 * Tracks the register's one open cash shift in static state and runs the steps to open it, report
 * on it and close it. The static constructor syncs cheques and hooks sync start and end events to
 * keep a running count. It arms timers that raise OnCashSessionBlock once the configured closing
 * time or a 24-hour shift age is reached. It then adopts the newest open shift found in the
 * database. Opening goes through OpenCashSession2, and closing goes through PrintZReport, which
 * prints the fiscal reports and then calls CloseCashSession. The shift is kept in
 * _currentCashSession and the drawer cash in _cash, and both are cleared together whenever the
 * shift ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Config;
using System.Timers;
using ralraRex.ARMCasher;
using ralraRex.CommonEx.StockFilter.New;
using ralraRex.Dictionary.Server;
using System.Xml;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Client;
using System.Windows.Forms;
using ralraRex.ARMPinpad;
using ralraRex.KKMWrapper;
using ralraRex.ARMUtils;
using DevExpress.XtraEditors;
using ralraRex.CommonEx;
using System.Threading;
using ralraRex.ARMCommon.Log;

namespace ralraRex.ARMCasherNew
{
	/// <summary>
	/// Every member is static. The static constructor, and so Init, runs before the first member is
	/// used, and that first use already reaches the business layer and the database.
	/// </summary>
	public class CashSessionManager
	{
		private static CASH_SESSION _currentCashSession = null;
		private static CASH_SESSION_BL _cashSessionBl;

		/// <summary>
		/// Наличность в кассовом аппарате
		/// </summary>
		private static decimal _cash = 0;
		
		/// <summary>
		/// Cached drawer cash. It is refreshed by RecalcCash and at start-up, set to the KKM amount
		/// after a cash-in cheque, and reset to 0 when the shift closes or is reset.
		/// </summary>
		public static decimal Cash
		{
			get { return CashSessionManager._cash; }
			set { CashSessionManager._cash = value; }
		}

		/// <summary>
		/// Null means no shift is open. CalculateCash, the report methods and
		/// SetCashSessionToCheque all branch on this.
		/// </summary>
		public static CASH_SESSION CurrentCashSession
		{
			get { return _currentCashSession; }
			set { _currentCashSession = value; }
		}

		/// <summary>
		/// Builds a fresh CASH_SESSION that carries only the global id and lets the business layer
		/// fill it, so the cached current object is never changed. With no open shift it returns 0
		/// and makes no query.
		/// </summary>
		public static decimal CalculateCash()
		{
            if (_currentCashSession == null) return 0;
			CASH_SESSION cashSession = new CASH_SESSION();
			cashSession.ID_CASH_SESSION_GLOBAL = _currentCashSession.ID_CASH_SESSION_GLOBAL;
			InitializeCashSession(cashSession);
			return cashSession.CASH;
		}

		/// <summary>
		/// Number of cheque syncs running now. It goes up on SyncStarted and down on SyncEnded, and
		/// CashCloseTimerOnTick waits while it is above zero.
		/// </summary>
		private static int SyncChequeToArmInProgressCount = 0;

		static CashSessionManager()
		{
			Init();
		}

		private static void Init()
		{
			// Cheques are synced once before the sync events are hooked, so this run is not
			// counted, and once more after the timers are armed.
			DataSyncBL.Instance.SyncChequeToArm(null);

			DataSyncBL.Instance.SyncStarted += InstanceSyncStarted;
			DataSyncBL.Instance.SyncEnded += InstanceSyncEnded;

			InitForcedCashClose();

			DataSyncBL.Instance.SyncChequeToArm(null);

			_cashSessionBl = (CASH_SESSION_BL)BLProviderEx.Instance.GetBL(typeof(CASH_SESSION_BL));

            // Only shifts with STATUS 0 and no close date for this register count as open. If
            // there are none, the current shift stays null and Init ends.
            var listCashSession = _cashSessionBl.List(string.Format("STATUS = 0 AND DATE_CLOSE IS NULL AND ID_CASH_REGISTER = {0}", AppConfigManager.IdCashRegister));
			if (listCashSession == null || listCashSession.Count == 0)
				return;

			CASH_SESSION session = (CASH_SESSION)listCashSession[0];
			// Picks the open shift with the highest ID_CASH_SESSION. For example, open rows with
			// ids 12 and 15 leave id 15 as the candidate.
			foreach (CASH_SESSION cashSession in listCashSession)
			{
				if (cashSession.ID_CASH_SESSION > session.ID_CASH_SESSION)
					session = cashSession;
				
			}

			{
				// A shift closed normally (STATUS 1) that opened after the candidate means the
				// candidate is stale. The cashier is told, and the shift is left unadopted with
				// _cash at 0.
				var sessionListUserError =
					_cashSessionBl.List(
						string.Format("STATUS = 1 AND DATE_CLOSE IS NOT NULL AND ID_CASH_REGISTER = {0} AND DATE_OPEN > '{1}'",
							AppConfigManager.IdCashRegister,
							Utils.SqlDate(session.DATE_OPEN)));
				if (sessionListUserError.Count > 0)
				{
					UtilsArm.ShowMessageInformationOK(string.Format("Найдена незакрытая кассовая смена от {0}", session.DATE_OPEN));
					return;
				}
				_currentCashSession = session;
				_cash = CalculateCash();
			}
		}

		private static void InstanceSyncEnded(object sender, EventArgs e)
		{
			SyncChequeToArmInProgressCount--;
		}

		private static void InstanceSyncStarted(object sender, EventArgs e)
		{
			SyncChequeToArmInProgressCount++;
		}

		/// <summary>
		/// True only when InitForcedCashClose finds the configured closing time already past today,
		/// so a block is due at once.
		/// </summary>
		public static bool IsCashSessionBlockNeeded { get; private set; }

		private static bool ForcedCashCloseStarted = false;

		/// <summary>
		/// Reads the ARM_CLOSE_SESSION_TIME system option as XML. If the option is missing or bad,
		/// the error is logged and a default TimeSettings is used. When the settings are disabled,
		/// neither timer is created.
		/// </summary>
		private static void InitForcedCashClose()
		{
			ForcedCashCloseStarted = true;

			CASH_REGISTER2_BL bl = new CASH_REGISTER2_BL();
			string value = bl.GetSysOptionValue("ARM_CLOSE_SESSION_TIME");

			TimeSettings timeSettings;

			XmlDocument xmlDocument = new XmlDocument();
			try
			{
				xmlDocument.LoadXml(value);
				timeSettings = (TimeSettings)ObjectXmlSerializer.FromXml(xmlDocument, typeof(TimeSettings));
			}
			catch (Exception ex)
			{
				ARMLogger.Error(ex.Message);
				ARMLogger.Error(ex.ToString());
				timeSettings = new TimeSettings();
			}

			if (!timeSettings.Enabled)
				return;

			// Both values are milliseconds since midnight, at most 86,400,000, so they fit in an
			// int. For example, closing at 23:00 is 82,800,000 and now at 22:00 is 79,200,000, so
			// the timer fires in 3,600,000 ms.
			int nowTime = (int)DateTime.Now.TimeOfDay.TotalMilliseconds;
			TimeSpan time = new TimeSpan(timeSettings.Hours, timeSettings.Minutes, timeSettings.Seconds);
			int closingTime = (int)time.TotalMilliseconds;

			System.Timers.Timer cashCloseTimer = new System.Timers.Timer();
			cashCloseTimer.AutoReset = false;
			cashCloseTimer.Elapsed += CashCloseTimerOnTick;
			// At or after the closing time, for example at 23:30 against 23:00, the difference is
			// not positive. The block flag is set and the timer fires after 1 ms. The timer does
			// not repeat, so it fires once per run of this method.
			if (closingTime - nowTime > 0)
			{
				cashCloseTimer.Interval = closingTime - nowTime;
				cashCloseTimer.Start();
			}
			else
			{
				IsCashSessionBlockNeeded = true;
				cashCloseTimer.Interval = 1;
				cashCloseTimer.Start();
			}

			// Polls every 5 seconds. Each tick restarts it once its handler has returned, so a shift
			// over 24 hours old keeps triggering the block, one waiting tick at a time.
			System.Timers.Timer timer24h = new System.Timers.Timer();
			timer24h.AutoReset = false;
			timer24h.Elapsed += Timer24hOnElapsed;
			timer24h.Interval = 5000;
			timer24h.Start();
		}

		/// <summary>
		/// Runs on a thread-pool thread, as System.Timers.Timer does when it has no synchronizing
		/// object. The age is measured from DATE_OPEN of whatever shift is current at each tick.
		/// </summary>
		private static void Timer24hOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
		{
			try
			{
				if (_currentCashSession == null)
					return;
				// The check is synchronous, so the poll does not restart while
				// CashCloseTimerOnTick waits for a sync to end or for the sale form to open.
				if ((DateTime.Now - _currentCashSession.DATE_OPEN).TotalHours >= 24)
					CashCloseTimerOnTick(sender, elapsedEventArgs);
			}
			finally
			{
				((System.Timers.Timer)sender).Start();
			}
		}

		/// <summary>
		/// Raised with a null sender from a timer thread, not the UI thread, so handlers that touch
		/// forms must marshal to the UI thread themselves.
		/// </summary>
		public static event EventHandler OnCashSessionBlock;

		private static void CashCloseTimerOnTick(object sender, ElapsedEventArgs elapsedEventArgs)
		{
			// Polls every 100 ms and blocks the timer thread until no cheque sync is counted as
			// running and the sale form is marked open. Only then is the block raised.
			while (SyncChequeToArmInProgressCount > 0 || !IsFrmSaleOpened)
			{
				Thread.Sleep(100);
			}
			OnCashSessionBlock?.Invoke(null, new EventArgs());
		}

		#region Methods

		/// <summary>
		/// Set from outside this class. CashCloseTimerOnTick will not raise the block while this is
		/// false.
		/// </summary>
		public static bool IsFrmSaleOpened = false;

		/// <summary>
		/// Reads the cash held in the fiscal register, and if it is not zero, offers to record it
		/// with a cash-in cheque of that amount.
		/// </summary>
		private static void VerifyKkmCash()
		{
			if (!AppConfigurator.KKMSettings.kkmEnable)
				return;
			decimal kkmcash = KkmWrapper.Driver.GetCashSumm();
			// The amount must be non-zero and below decimal.MaxValue before a cash-in cheque is
			// offered.
			if (kkmcash != 0 && kkmcash < decimal.MaxValue)
			{
				// When AskBeforeCashIn is set, the cashier must answer Yes; otherwise the cash-in is
				// made without asking.
				if (!AppConfigurator.AskBeforeCashIn || UtilsArm.ShowMessageQuestionYesNo("В кассе присутсвует неинкассированная наличность. Желаете оформить документ на внесение?") == DialogResult.Yes)
                {
                    BusinessEventsLogger.Instance.SaveMessage(string.Format("Оформление документа внесения неинкассированной наличности на сумму {0}", kkmcash));
					// Builds a cash-exchange cheque with one payment for the whole register amount
					// and prints it. _cash then takes that amount, so the drawer cash matches the
					// register.
					CHEQUE cheque = ChequeManager.CreateCheque(ChequeType.ExchangeCashNonmerch);
					cheque.AddChequePayment(new CHEQUE_PAYMENT(kkmcash));
					cheque.SUMM = kkmcash;
					ChequeManager.PrintChequeBasic(cheque, false);
					_cash = kkmcash;
					return;
				}
			}
            // Reached only when no cash-in cheque was printed. Any non-zero amount is then logged
            // as declined.
            if (kkmcash != 0)
            {
                BusinessEventsLogger.Instance.SaveMessage(string.Format("Отказ оформления документа внесения неинкассированной наличности на сумму {0}", kkmcash));
            }
		}

		/// <summary>
		/// Открытие новой кассовой смены
		/// </summary>
		public static CASH_SESSION OpenCashSession2(bool verifyCash)
		{
			// With a shift already open, none of the opening steps run and the existing shift is
			// returned.
			if (_currentCashSession == null)
			{
				if (!FrmKKMReplaceConfirmation.ReplaceKKM())
				{
					// Opening stops with an exception if the register replacement is not
					// confirmed, or if a full inventory is already open. Both checks run before
					// any sync or save.
					throw new Exception("Не подтверждена замена фискального регистратора. Открытие новой смены невозможно.");
				}

				ARMLogger.Trace("Открытие кассовой смены");
				if (_cashSessionBl.HasOpenFullInventory())
				{
					throw new Exception("Инвентаризация уже началась. Открытие новой смены невозможно.");
				}

				DataSyncBL.Instance.SyncSysOption(null);
				DataSyncBL.Instance.SyncSysMessages(null);

				// Options and messages are synced, cashier-side records are cleared and the open
				// permission is checked, in that order, before the start event is raised.
				ArmUtilsCareDB.DeleteRecOnARM();

				ArmSecurityManager.OperationPermitionValidation(ArmSecurityOperation.OpenCashSession);

				var openCashSessionStartEvent = BusinessLogicEvents.Instance.OnOpenCashSessionStart(
					new ralraRex.ARMCasher.BusinessLogic.Events.OpenCashSessionStartEvent());

				CASH_SESSION cashSession = new CASH_SESSION();
				cashSession.DATE_OPEN = DateTime.Now;
				cashSession.ID_CASH_REGISTER = AppConfigManager.IdCashRegister;
				cashSession.ID_FOLDER = AppConfigurator.KKMSettings.idFolder;
				// A new global GUID identifies the shift. Cheques reference this GUID through
				// ID_CASH_SESSION_GLOBAL.
				cashSession.ID_CASH_SESSION_GLOBAL = Guid.NewGuid();
				cashSession.ID_USER_DATA = ArmSecurityManager.CurrentUserId;

				var zReport = KKMUtils.ZReport;
				// Save returns the database id. The Z report's NotResetSum is passed when a Z
				// report is available, and 0 when it is not.
				cashSession.ID_CASH_SESSION =
					_cashSessionBl.Save(cashSession, zReport != null ? zReport.NotResetSum : 0);
				// The shift becomes current before the KKM cash check, so any cash-in cheque
				// printed there is created while a shift is open.
				_currentCashSession = cashSession;

				// Only runs when the caller asks for it, the KKM is enabled and the register
				// reports non-zero cash.
				if (verifyCash && AppConfigurator.KKMSettings.kkmEnable && KkmWrapper.Driver.GetCashSumm() != 0)
				{
					VerifyKkmCash();
				}

				// The complete event gets the start event's object, so handlers can pair the two.
				BusinessLogicEvents.Instance.OnOpenCashSessionComplete(
					new ralraRex.ARMCasher.BusinessLogic.Events.OpenCashSessionCompleteEvent(openCashSessionStartEvent));
			}

			if (!ForcedCashCloseStarted)
				InitForcedCashClose();

			return _currentCashSession;
		}

		public static void RecalcCash()
		{
			_cash = CalculateCash();
		}

		/// <summary>
		/// Fills the given object from the database by its ID_CASH_SESSION_GLOBAL. The totals such
		/// as CASH come from this call.
		/// </summary>
		private static void InitializeCashSession(CASH_SESSION cashSession)
		{
			_cashSessionBl.InitializeCashSession(cashSession);
		}

		/// <summary>
		/// Returns the closed shift with totals loaded, or null if no shift was open. The
		/// permission check runs before the try, so if it throws, nothing is closed.
		/// </summary>
		private static CASH_SESSION CloseCashSession()
		{
			ARMLogger.Trace("Закрытие смены в БД");
			CASH_SESSION cs = null;
			if (_currentCashSession != null)
			{
				ArmSecurityManager.OperationPermitionValidation(ArmSecurityOperation.CloseCashSession, true);
				try
				{
					var zReport = KKMUtils.ZReport;
					_cashSessionBl.CloseCashSession(_currentCashSession.ID_CASH_SESSION_GLOBAL,
						SecurityContextEx.USER_GUID, zReport);

					cs = _currentCashSession;
					// The shift is reloaded after closing, so the returned object carries the
					// final closed totals used by the report form.
					InitializeCashSession(cs);

					_currentCashSession = null;
					_cash = 0;
				}
				finally
				{
					// The security context is restored even if closing in the business layer
					// throws. In that case the current shift stays set.
					ArmSecurityManager.RestoreSecurityContext();
				}
			}
			return cs;
		}

		/// <summary>
		/// The shift close flow, in order: confirm the register, sync cheques and logs, compare
		/// counts and sums, print the KKM reports, close in the database, show the report and close
		/// the acquiring day.
		/// </summary>
		public static void PrintZReport()
		{
			ARMLogger.Trace("Печать Z-отчета");
			if (!FrmKKMReplaceConfirmation.ReplaceKKM())
			{
				throw new Exception("Не подтверждена замена фискального регистратора. Закрытие смены невозможно.");
			}
			CASH_SESSION cashSession = null;
			try
			{
				decimal cashSummArm = 0;
				if (_currentCashSession != null)
				{
					ARMLogger.Trace("Синхронизация чеков");
					DataSyncBL.Instance.SyncCheques(null);
					ARMLogger.Trace("Синхронизация USER_LOG");
					DataSyncBL.Instance.SyncUserLogData(null);
					ARMLogger.Trace("Синхронизация BUSINESS_LOG");
					DataSyncBL.Instance.SyncBusinessLogData(null);

					decimal cashSumKKM;
					// ChequeCompare returns the number of cheques not yet uploaded. For any value
					// other than 0, only a Yes answer lets closing go on. No or Cancel throw, and
					// nothing is printed or closed.
					var res = DataSyncBL.Instance.ChequeCompare(_currentCashSession.ID_CASH_SESSION_GLOBAL);
					if (res != 0)
					{
						if (MessageBox.Show(string.Format("В базе данных АРМ Кассира найдено {0} не выгруженных чеков.\r\nЖелаете продолжить операцию закрытия кассовой смены?", res), "Предупреждение", MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
						{
							throw new Exception("Операция закрытия кассовой смены прервана пользователем");
						}
						else
						{
                            BusinessEventsLogger.Instance.SaveMessage(string.Format("Закрытие смены при {0} невыгруженных чеках", res));
						}
					}

					// A sum mismatch needs a Yes to go on. A continued close is recorded in the
					// business log with both amounts.
					if (!ValidateCashSessionSum(out cashSummArm, out cashSumKKM))
					{
						if (MessageBox.Show(string.Format("Расхождение суммы кассовой смены фискального регистратора (Сумма: {0}) и АРМ Кассира (Сумма: {1}).\r\nЖелаете продолжить операцию закрытия кассовой смены?",
							cashSumKKM.ToString("#0.00"), cashSummArm.ToString("#0.00")), "Предупреждение", MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
						{
							throw new Exception("Операция закрытия кассовой смены прервана пользователем");
						}
                        BusinessEventsLogger.Instance.SaveMessage(string.Format("Закрытие смены при расхождении сумм по фискальнику (Сумма: {0}) и АРМ (Сумма: {1})", cashSumKKM, cashSummArm));
					}
				}

				if (AppConfigurator.KKMSettings.kkmEnable)
				{
					// The section report and tax report print before the Z report. A tax report
					// error is swallowed, but a section report error propagates and no Z report is
					// printed.
					PrintSectionReport();
					PrintTaxReport();

					KKM_CASH_SESSION reportCashSession = new KKM_CASH_SESSION();
					// In non-fiscal mode the register gets the shift totals from the database.
					// Otherwise an empty KKM_CASH_SESSION is passed.
					if (KkmWrapper.Driver.NonFiscalMode && _currentCashSession != null)
					{
						reportCashSession = GetReportCashSession();
					}
					ARMLogger.Trace("Формирование Z-отчета на ККМ");
					KkmWrapper.Driver.PrintZReport(reportCashSession);
				}

				// The database close happens only after the Z report has printed without throwing.
				cashSession = CloseCashSession();

				if (cashSession != null)
				{
					using (FrmReport frmReport = new FrmReport())
					{
						frmReport.InitForm(cashSession);
						// The Y report button is hidden because the shift is already closed.
						frmReport.btnYreport.Visible = false;
						frmReport.ShowDialog();
					}

					#region Корректно закрываем терминал

					// Each enabled acquiring terminal closes its day separately. A failure is
					// logged and shown but does not stop the other terminals.
					if (AppConfigurator.EnableAcquiringMKB)
					{
						try
						{
							CardTerminal.CloseDay(PinpadType.MKB);
						}
						catch (Exception ex)
						{
							ARMLogger.Trace("Не удалось выполнить сверку итогов для МКБ: " + ex.Message);
							UtilsArm.ShowExceptionFull(ex);
						}
					}

					if (AppConfigurator.EnableAcquiringIngenico)
					{
						try
						{
							CardTerminal.CloseDay(PinpadType.Ingenico);
						}
						catch (Exception ex)
						{
							ARMLogger.Trace("Не удалось выполнить сверку итогов для Ingenico: " + ex.Message);
							UtilsArm.ShowExceptionFull(ex);
						}
					}

					if (AppConfigurator.EnableAcquiringSber)
					{
						try
						{
							CardTerminalSber.CloseDay();
						}
						catch (Exception ex)
						{
							ARMLogger.Trace("Не удалось выполнить сверку итогов для Сбербанка: " + ex.Message);
							UtilsArm.ShowExceptionFull(ex);
						}
					}

					if (AppConfigurator.EnableAcquiringSberQR)
					{
						try
						{
							// The SberQR and internet-order day closes are tied to the closed
							// shift's global id.
							CardTerminal.CloseDay(PinpadType.SberQR, cashSession.ID_CASH_SESSION_GLOBAL);
						}
						catch (Exception ex)
						{
							ARMLogger.Trace("Не удалось выполнить сверку итогов для Сбербанка QR " + ex.Message);
							UtilsArm.ShowExceptionFull(ex);
						}
					}

                    if (AppConfigurator.EnableAcquiringInternet)
                    {
						try
						{
							CardTerminal.CloseDay(PinpadType.GardeliaInternetOrder, cashSession.ID_CASH_SESSION_GLOBAL);
						}
						catch (Exception ex)
						{
							ARMLogger.Trace("Не удалось выполнить сверку итогов для оплат картой онлайн " + ex.Message);
							UtilsArm.ShowExceptionFull(ex);
						}
                    }

					#endregion

				}
			}
			finally
			{
				ARMLogger.Trace("Полная синхронизация после успешного закрытия кассовой смены");
				// A full sync runs whether closing succeeded or was stopped by any exception
				// above.
				DataSyncBL.Instance.SyncInit();
			}
		}

	    private static void PrintTaxReport()
	    {
	        try
	        {
	            if (AppConfigurator.PrintTaxReportOnKKM)
	            {
	                ARMLogger.Trace("Формирование отчета о продажах по налогам на ККМ");
	                KkmWrapper.Driver.PrintTaxReport();
	            }
	        }
	        catch (Exception ex)
	        {
	            //В случае возникновения ошибки, следует выдавать соответствующее сообщение, Но продолжать закрытие смены и печать Z-отчета.
	            ARMLogger.Error(ex.ToString());
	            UtilsArm.ShowMessageExclamationOK(
	                "Произошла ошибка при печати отчета о продажах по налогам. Получить подробности можно в логе приложения. Для продолжения нажмите 'ОК'.",
	                "Отчет о продажах по налогам");
	        }
	    }

		/// <summary>
		/// Does nothing when no shift is open. Otherwise it prints the Y report for the current
		/// shift's global id.
		/// </summary>
		private static void PrintYReport()
		{
			ARMLogger.Trace("Печать Y-отчета за текущую смену");
			if (_currentCashSession == null)
				return;
			PrintYReport(_currentCashSession.ID_CASH_SESSION_GLOBAL);
		}

		public static void PrintYReport(Guid IdCashSessionGlobal)
		{
			ARMLogger.Trace("Печать Y-отчета");
			try
			{
				// Both period bounds are the current time. The business layer rows become tax-rate
				// and sum pairs for the register.
				var data = _cashSessionBl.GetYReportData(IdCashSessionGlobal, DateTime.Now, DateTime.Now);
				KkmWrapper.Driver.PrintYReport(ConvertToKKMYReportData(data));
			}
			catch (Exception e)
			{
				ARMLogger.Error(e.Message);
				ARMLogger.Error(e.ToString());
				throw e;
			}
		}

		/// <summary>
		/// Runs only when section reports are enabled and the database is online. With no open
		/// shift it returns without printing.
		/// </summary>
		public static void PrintSectionReport()
		{
            if (AppConfigurator.PrintSectionReport && DBUtils.IsOnline)
			{
				ARMLogger.Trace("Печать отчета по секциям");
				if (_currentCashSession == null)
					return;
				try
				{
					decimal summCanceledDocsOnSections;
					var data = _cashSessionBl.GetSectionReportData(_currentCashSession.ID_CASH_SESSION_GLOBAL, out summCanceledDocsOnSections);
					KkmWrapper.Driver.PrintSectionReport(ConvertToKKMSectionReportData(data), summCanceledDocsOnSections);
				}
				catch (Exception e)
				{
					ARMLogger.Error(e.Message);
					ARMLogger.Error(e.ToString());
					throw e;
				}
			}
		}

		/// <summary>
		/// Requires a current shift. Both callers check for one first. It uses a fresh object so
		/// the cached shift is left unchanged.
		/// </summary>
		private static KKM_CASH_SESSION GetReportCashSession()
		{
			var cs = new CASH_SESSION();
			cs.ID_CASH_SESSION_GLOBAL = _currentCashSession.ID_CASH_SESSION_GLOBAL;
			_cashSessionBl.InitializeCashSession(cs);
			return cs.ToKKMCashSession();
		}

		/// <summary>
		/// Prints an optional KKM X report, then shows the report form for the current shift, or
		/// for an empty one with no Y button if none is open.
		/// </summary>
		public static void PrintXReport(bool kkmReportPrint)
		{
			bool changeSession = false;
			try
			{
				using (FrmReport frmReport = new FrmReport())
				{
					if (kkmReportPrint && AppConfigurator.KKMSettings.kkmEnable)
					{
						PrintSectionReport();

						KKM_CASH_SESSION reportCashSession = new KKM_CASH_SESSION();
						if (KkmWrapper.Driver.NonFiscalMode && _currentCashSession != null)
						{
							reportCashSession = GetReportCashSession();
						}
						KkmWrapper.Driver.PrintXReport(false, reportCashSession);
					}

					CASH_SESSION cashSession = new CASH_SESSION();
					if (_currentCashSession != null)
					{
						cashSession.ID_CASH_SESSION_GLOBAL = _currentCashSession.ID_CASH_SESSION_GLOBAL;
						InitializeCashSession(cashSession);
					}
					else
						frmReport.btnYreport.Visible = false;
					frmReport.InitForm(cashSession);
					// A Retry result from the form asks for a Y report. It is printed after the
					// form is disposed, and only when the KKM is enabled.
					if (frmReport.ShowDialog() == DialogResult.Retry)
					{
						changeSession = true;
					}
				}

			}
			catch (Exception e)
			{
				ARMLogger.Error(e.Message);
				ARMLogger.Error(e.ToString());
				throw e;
			}
			if (changeSession && AppConfigurator.KKMSettings.kkmEnable)
			{
				PrintYReport();
			}
		}

		/// <summary>
		/// Печать состояния операций в текущей кассовой смене
		/// </summary>
		public static void PrintCurrentCalcStateReport()
		{
            if (!AppConfigurator.KKMSettings.kkmEnable)
            {
                UtilsArm.ShowMessageInformationOK("Касса не подключена.");
                return;
            }
			KkmWrapper.Driver.PrintCurrentCalcStateReport();
		}

		/// <summary>
		/// Clears the shift in memory only. Nothing is closed in the database.
		/// </summary>
		public static void ResetSession()
		{
			_currentCashSession = null;
			_cash = 0;
		}

		/// <summary>
		/// Throws when no shift is open. Otherwise it asks the business layer for the shift sum by
		/// global id.
		/// </summary>
		public static decimal GetCashSessionSum()
		{
			if (_currentCashSession == null)
			{
				throw new Exception("Кассовая смена не проинициализирована");
			}
			decimal cashSession = _cashSessionBl
				.GetCashSessionSum(_currentCashSession.ID_CASH_SESSION_GLOBAL);
			return cashSession;
		}

		/// <summary>
		/// Requires an open shift, because it reads the current shift's global id directly.
		/// </summary>
		public static void UpdateState()
		{
			_cashSessionBl.UpdateState(_currentCashSession.ID_CASH_SESSION_GLOBAL, ServerType.Arm);
		}
		#endregion

		#region Service methods
		/// <summary>
		/// Copies each row's tax rate and sum into a KKM row, keeping the list order.
		/// </summary>
		public static List<KKM_YReportData> ConvertToKKMYReportData(List<YReportData> list)
		{
			return list.Select(data => new KKM_YReportData(data.TAX_RATE, data.SUM)).ToList();
		}

		public static List<KKM_SectionReportData> ConvertToKKMSectionReportData(List<SectionReportData> list)
		{
			List<KKM_SectionReportData> reportData = new List<KKM_SectionReportData>();
			foreach (var data in list)
			{
				var kkmReportData = new KKM_SectionReportData();
				kkmReportData.SECTION_NUMBER = data.SECTION_NUMBER;
				kkmReportData.SUMM = data.SUMM;
				kkmReportData.SUMM_DISCOUNT = data.SUMM_DISCOUNT;
				kkmReportData.SUMM_RESULT = data.SUMM_RESULT;
				reportData.Add(kkmReportData);
			}
			return reportData;
		}

		/// <summary>
		/// Returns true with both outputs at 0 when no shift is open, the KKM is disabled or the
		/// driver cannot report shift sums. Only an exact mismatch returns false, for example
		/// 1500.00 in the ARM against 1499.50 in the KKM.
		/// </summary>
		public static bool ValidateCashSessionSum(out decimal cashSessionSummArm, out decimal cashSessionSumKKM)
		{
			cashSessionSummArm = 0;
			cashSessionSumKKM = 0;
			if (_currentCashSession == null)
				return true;

			if (AppConfigurator.KKMSettings.kkmEnable)
			{
				if (KkmWrapper.Driver.KkmDataValidateSupport == KkmDataValidateSupport.CashSessionSumSupport ||
					KkmWrapper.Driver.KkmDataValidateSupport == KkmDataValidateSupport.ValidateAllSupport)
				{
					cashSessionSummArm = GetCashSessionSum();
					cashSessionSumKKM = KkmWrapper.Driver.KKMCashSessionSum;
					if (cashSessionSummArm != cashSessionSumKKM)
						return false;
				}
			}
			return true;
		}

		#endregion

		public static void SetCashSessionToCheque(CHEQUE cheque)
		{
			// Online internet-acquiring cheques always go to the special shift and never open a
			// regular one.
			if (cheque.IS_ONLINE_INTERNET_AQUIRING)
			{
				SetSpesialCashSessionToCheque(cheque);
				return;
			}

			if (CashSessionManager.CurrentCashSession == null)
			{
				ARMLogger.Trace("Открываем кассовую смену.");
				// Opens a shift when none is open. The KKM cash check is asked for only when the
				// KKM is enabled and the driver does not allow cheques without an open shift.
				CashSessionManager.OpenCashSession2(AppConfigurator.KKMSettings.kkmEnable &&
					!KkmWrapper.Driver.AllowPrintChequeWithoutOpenCashSession);
			}

			if (CashSessionManager.CurrentCashSession != null)
			{
				cheque.ID_CASH_SESSION_GLOBAL = CashSessionManager.CurrentCashSession.ID_CASH_SESSION_GLOBAL;
			}
		}

		public static void SetSpesialCashSessionToCheque(CHEQUE cheque)
		{
			// Does nothing for ordinary cheques. Internet-acquiring cheques get a special shift
			// GUID, which the business layer creates or reuses.
			if (!cheque.IS_ONLINE_INTERNET_AQUIRING)
				return;

			var cashSessionGuid = _cashSessionBl.CreateOrGetSpecialSessionGuid();
			cheque.ID_CASH_SESSION_GLOBAL = cashSessionGuid;
		}

		public static int GetSpecialSessionCount()
		{
			return _cashSessionBl.OpenedSpecialSessionCount();
		}

		internal static void CloseSpecialSessions()
		{
			_cashSessionBl.ColseSpecialSessions();
		}

		public static bool HasSpecialRegister()
		{
			return _cashSessionBl.HasSpecialRegister();
		}
	}
}
