/*
 * Console entry point for a replication run. It parses switches into a shared
 * ReplicationManagerArg, then stops early for help, an RDWH application lock, or another instance
 * working on the same database, and then requires a network license. The parsed argument object
 * sits in a static field that ReplicationManager.Execute and the lazily built transport wrapper
 * both read, so parsing must finish before either runs. In synchronous mode, transport import runs
 * before the manager, and export and delete run after it. In asynchronous mode these transport
 * calls are skipped here. Update-in-progress and unexpected errors are logged and exit with code
 * -1.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using ralraRex.Hosts;
using ralraRex.MetaData;
using ralraRex.MetaData.TracePanel;
using ralraRex.Replication;
using ReplicationLib;
using ReplicationTransportLib;

namespace ReplicationApp
{
	internal static class Program
    {
    	#region types

        #endregion

        #region Параметры командной строки
        /// <summary>
        /// ArgExists compares these switches whole and case-insensitively. For each action, the
        /// bare switch (/i, /c, /e, /iresp) selects all models and each suffixed switch selects a
        /// single model.
        /// </summary>
        private const string loadArg = "/i";
        private const string loadDocArg = "/idoc";
        private const string loadDctArg = "/idct";
        private const string loadDctNotForAllArg = "/idctfall";
        private const string loadRestsArg = "/irests";

        private const string crateArg = "/c";
        private const string crateDocArg = "/cdoc";
        private const string crateDctArg = "/cdct";
        private const string crateDctNotForAllArg = "/cdctfall";
        private const string crateRestsArg = "/crests";

        private const string sendArg = "/e";
        private const string sendDocArg = "/edoc";
        private const string sendDctArg = "/edct";
        private const string sendDctNotForAllArg = "/edctfall";
        private const string sendRestsArg = "/erests";

        private const string loadRespArg = "/iresp";
        private const string loadRespDocArg = "/irespdoc";
        private const string loadRespDctArg = "/irespdct";
        private const string loadRespDctNotForAllArg = "/irespdctfall";

        /// <summary>
        /// When /ClearLocalStorageALL is present, parsing ignores the three specific cleanup
        /// switches.
        /// </summary>
        private const string clearLSAll = "/ClearLocalStorageALL";
        private const string clearLSResp = "/ClearLocalStorageRESP";
        private const string clearLSRespDct = "/ClearLocalStorageRESPDCT";
        private const string clearLSRests = "/ClearLocalStorageRESTS";

        private const string closeOldSession = "/CloseOldSession";
        private const string closeHoleInSession = "/CloseHoleInSession";

        /// <summary>
        /// As with cleanup, the Any form causes the Import and Export forms to be ignored during
        /// parsing.
        /// </summary>
        private const string noRunTransportAny = "/NoRunTransportAny";
        private const string noRunTransportImport = "/NoRunTransportImport";
        private const string noRunTransportExport = "/NoRunTransportExport";

        /// <summary>
        /// These two switches carry a value, which ArgValueByName reads either from the next
        /// argument or from text glued onto the switch.
        /// </summary>
        private const string globCode = "/glcode";
        private const string priorsArg = "/cobjcode";
        #endregion

        #region private properties
        /// <summary>
        /// Single-instance mutex, kept in a static field so the handle IsSingleApp acquires stays
        /// referenced while the process runs.
        /// </summary>
        private static volatile System.Threading.Mutex global;
        #endregion

        #region other file params
        /// <summary>
        /// Update and licensing host client. CheckLicense assigns it, and Main's
        /// OldVersionException handler reuses it to start the updater.
        /// </summary>
        private static ReplicationAppLicensedUpdateHostClient2 m_ClientReplApp;
        #endregion


		#region Entry point
		static void Main(string[] arg)
        {
        	try
        	{
        		// Logging config and exception hooks are set up first so that everything after
        		// them, including argument parsing, can be logged.
        		InitializeApp();
        		// Fills mRmArg. A missing or non-integer /cobjcode value throws here and ends in
        		// the generic catch below with exit code -1.
        		ParceCommandLine(arg);
                // ShowHelpMessage returns false only after printing help, so false here means
                // stop.
                if (!ShowHelpMessage(arg))
        		{
        			System.Threading.Thread.Sleep(5 * 1000);
        			return;
                }
                //проверяем существование блокировки перед локом приложения.
				if (IsRDWHAppLockExists())
				{
					System.Threading.Thread.Sleep(5 * 1000);
					return;
				}
				// проверяем только один запуск и защита от повторного
				if (LicenseChecker.TryModuleLicensed(LicensedModules.NextGenerationSignedLicense))
        		{
        			if (!IsSingleAppWithWait(600))
        			{
        				System.Threading.Thread.Sleep(5 * 1000);
        				return;
        			}
        		}
        		else if (!IsSingleApp())
        		{
        			System.Threading.Thread.Sleep(5 * 1000);
        			return;
                }


                //проверки лицензии.
				if (!CheckLicense())
				{
					return;
				}
        	    //В асинхронном режиме настройки передаются не в Rtw.Import()
				if (false == mRmArg.IsExecuteTransportAsynchronousWithCore)
				{
					Rtw.Import();
				}
				ReplicationManager lrp = new ReplicationManager();

                lrp.Execute(mRmArg);

				//Когда Core у нас запущен в синхронном режиме - mRmArg.IsExecuteTransportAsynchronousWithCore == false - транспорт отрабатывает синхронно
				if (false == mRmArg.IsExecuteTransportAsynchronousWithCore)
				{
					Rtw.Export();
                    Rtw.Delete();
				}
	            // The completion banner is written only when every step above returned without
	            // throwing.
	            ReplicationUtils.WriteLog(""); 
	            ReplicationUtils.WriteLog(String.Format("Обмен завершен {0}", DateTime.Now)); 
	            ReplicationUtils.WriteLog("-----------------------------------------------"); 

        	}
        	catch (AbortReplicationException ex)
        	{
        		// An RDWH lock detected during the run is logged, and Main then returns normally,
        		// so the exit code stays 0.
        		ReplicationUtils.WriteLog("Обмен приостановлен. Обнаружена [RDWH] блокировка", ex.ToString());
        	}
        	catch (OldVersionException)
        	{
        		//Если при проверке обновления определили что версия старая - обнавляемся, без выбора.
        		var cl = m_ClientReplApp.GetClientUpdater();
        		// An outdated version forces an update: the client stored by CheckLicense prepares
        		// and starts the updater, and no replication follows.
        		cl.Prepare();
        		m_ClientReplApp.StartUpdater();
        	}
        	catch (UpdateInProgressException)
        	{
        		ReplicationUtils.WriteLog("Обмен невозможен. Происходит обновление");
        		// Environment.Exit ends the process at once with code -1, unlike the plain returns
        		// used elsewhere in Main.
        		Environment.Exit(-1);
        	}
        	catch (Exception ex)
        	{
        		ReplicationUtils.WriteLog(ex.ToString());
        		Environment.Exit(-1);
        	}
        }

		private static void InitializeApp()
		{
			// Runs before anything else logs, so the log configuration is checked before the first
			// write.
			ReplLog.CheckLogConfig();
			#region Обработка ошибок в приложение
            // Both handlers only write to the log. An AppDomain unhandled exception still
            // terminates the process after its handler runs.
            Application.ThreadException += ApplicationException;
            AppDomain.CurrentDomain.UnhandledException += ApplicationException;
            #endregion

            #region Настройка TracePanel
            // Trace output is mirrored to the console, and TraceController is given an in-memory
            // multiline TextBox as its target.
            System.Diagnostics.Trace.Listeners.Add(new System.Diagnostics.TextWriterTraceListener(Console.Out));
            var tbx = new System.Windows.Forms.TextBox {Multiline = true};
            TraceController.Initialize(tbx);
			#endregion
		}

		private static bool CheckLicense()
		{
			//HostClient instance
			m_ClientReplApp = ReplicationAppLicensedUpdateHostClient2.Instance;
			// The connection timeout comes from ConnectToUpdateTimeOutSecond, which is 15 seconds
			// unless configured.
			m_ClientReplApp.Connect(ConnectToUpdateTimeOutSecond);
		    LicenseChecker.ReloadLicenseFile();
		    // A non-network license prints a message and blocks on Console.ReadKey, so an
		    // unattended run waits here until a key is pressed.
		    if (!LicenseChecker.License.IsNetwork)
		    {
		        Console.WriteLine("Лицензия программы несетевая, продолжение невозможно.");
		        Console.ReadKey();
		        return false;
		    }
		    return true;
		}

        /// <summary>
        /// Matches a whole argument, ignoring case: '/i' does not match '/idoc', but '/IDOC'
        /// matches '/idoc'.
        /// </summary>
        private static bool ArgExists(String[] arg, String val)
        {
            return arg.Where(s => String.Equals(val, s, StringComparison.OrdinalIgnoreCase)).Any();
        }


        /// <summary>
        /// Returns a switch's value in one of two forms. Separate form: for
        /// ["/c","/glcode","ap150"] the match is at index 1, and 'ap150' is returned with its case
        /// intact; the result is null if the switch is the last argument, and if the next argument
        /// contains '/' the search resumes after it. Glued form: '/glcodeAP150' contains '/glcode',
        /// so the lowercased remainder 'ap150' is returned. The result is null when nothing
        /// matches.
        /// </summary>
        private static string ArgValueByName(string[] arg, string argName)
        {
            argName = argName.ToLower();
            for (var i = arg.GetLowerBound(0); i <= arg.GetUpperBound(0); i++)
            {
                var val = arg[i].ToLower();
                if (val == argName)
                {
                    i++;
                    if (i > arg.GetUpperBound(0)) return null;
                    if (arg[i].IndexOf("/",StringComparison.Ordinal) == -1) 
                        return arg[i];
                }
                else
                if (val.Contains(argName))
                {
                    var ind = val.IndexOf(argName, StringComparison.Ordinal) + argName.Length;
                    return val.Substring(ind);
                }
            }

            return null;
        }

		/// <summary>
		/// Reads /cobjcode as an int. If the switch is absent, the result is 0. If it is present
		/// with a missing or non-integer value, such as '/cobjcode abc' or '/cobjcode' given last,
		/// TryParse fails and an exception is thrown.
		/// </summary>
		private static int GetArgValueForIdTable(string[] arg)
        {
        	int idTable = 0;
        	if (ArgExists(arg, priorsArg))
        	{
        		var priorsRefCodesStr = ArgValueByName(arg, priorsArg);
				if (!int.TryParse(priorsRefCodesStr, out idTable))
				{
					var msg = string.Format("Неверно заданно значение параметра /cobjcode: {0}. Должно быть целое число.", priorsRefCodesStr);
					throw new Exception(msg);
				}
			}
        	return idTable;
        }
		
		/// <summary>
		/// Translates switches into mRmArg entries. For each action, the all-models switch wins
		/// over per-model switches: '/i /idoc' adds only Load/All. With no arguments at all, Load,
		/// Crate and Send are each added for all models.
		/// </summary>
		private static void ParceCommandLine(string[] aArg)
		{
			//Если программа запущена без параметров, все параметры выполняются штатно
			if (aArg.Length == 0)
			{
				mRmArg.Add(EReplicationAction.Load, EReplicationModel.All);
				mRmArg.Add(EReplicationAction.Crate, EReplicationModel.All);
				mRmArg.Add(EReplicationAction.Send, EReplicationModel.All);
				return;
			}

			//Если параметры есть - выполняем те, которые указаны.
			if (ArgExists(aArg, loadArg))
            {
            	mRmArg.Add(EReplicationAction.Load, EReplicationModel.All);
            }
			else
			{
				if (ArgExists(aArg, loadDocArg)) { mRmArg.Add(EReplicationAction.Load, EReplicationModel.Doc); }
				if (ArgExists(aArg, loadDctArg)) { mRmArg.Add(EReplicationAction.Load, EReplicationModel.Dict); }
				if (ArgExists(aArg, loadDctNotForAllArg)) { mRmArg.Add(EReplicationAction.Load, EReplicationModel.DictNotForAll); }
				if (ArgExists(aArg, loadRestsArg)) { mRmArg.Add(EReplicationAction.Load, EReplicationModel.Rests); }
			}

			if (ArgExists(aArg, crateArg))
            {
            	mRmArg.Add(EReplicationAction.Crate, EReplicationModel.All);
            }
			else
			{
				if (ArgExists(aArg, crateDocArg)) { mRmArg.Add(EReplicationAction.Crate, EReplicationModel.Doc); }
				if (ArgExists(aArg, crateDctArg)) { mRmArg.Add(EReplicationAction.Crate, EReplicationModel.Dict); }
				if (ArgExists(aArg, crateDctNotForAllArg)) { mRmArg.Add(EReplicationAction.Crate, EReplicationModel.DictNotForAll); }
				if (ArgExists(aArg, crateRestsArg)) { mRmArg.Add(EReplicationAction.Crate, EReplicationModel.Rests); }
			}


			if (ArgExists(aArg, sendArg))
            {
            	mRmArg.Add(EReplicationAction.Send, EReplicationModel.All);
            }
			else
			{
				if (ArgExists(aArg, sendDocArg)) { mRmArg.Add(EReplicationAction.Send, EReplicationModel.Doc); }
				if (ArgExists(aArg, sendDctArg)) { mRmArg.Add(EReplicationAction.Send, EReplicationModel.Dict); }
				if (ArgExists(aArg, sendDctNotForAllArg)) { mRmArg.Add(EReplicationAction.Send, EReplicationModel.DictNotForAll); }
				if (ArgExists(aArg, sendRestsArg)) { mRmArg.Add(EReplicationAction.Send, EReplicationModel.Rests); }
			}

			// Response loading is added only by explicit switches: it is not part of the
			// no-argument default and has no rests variant.
			if (ArgExists(aArg, loadRespArg))
            {
            	mRmArg.Add(EReplicationAction.LoadResp, EReplicationModel.All);
            }
			else
			{
				if (ArgExists(aArg, loadRespDocArg)) { mRmArg.Add(EReplicationAction.LoadResp, EReplicationModel.Doc); }
				if (ArgExists(aArg, loadRespDctArg)) { mRmArg.Add(EReplicationAction.LoadResp, EReplicationModel.Dict); }
				if (ArgExists(aArg, loadRespDctNotForAllArg)) { mRmArg.Add(EReplicationAction.LoadResp, EReplicationModel.DictNotForAll); }
			}

			// The specific cleanup switches can be combined with one another, but any of them is
			// ignored when ClearAll is given.
			if (ArgExists(aArg, clearLSAll)) { mRmArg.AddClearLocalStorage(EReplicationClearLocalStorage.ClearAll); } 
			else
            {
			if (ArgExists(aArg, clearLSResp)) { mRmArg.AddClearLocalStorage(EReplicationClearLocalStorage.ClearResp); }
			if (ArgExists(aArg, clearLSRespDct)) { mRmArg.AddClearLocalStorage(EReplicationClearLocalStorage.ClearRespDct); }
			if (ArgExists(aArg, clearLSRests)) { mRmArg.AddClearLocalStorage(EReplicationClearLocalStorage.ClearRests); }

            }

			// The two session-closing switches are independent and may be given together.
			if (ArgExists(aArg, closeOldSession)) { mRmArg.AddCloseSession(EReplicationCloseSession.CloseOldSession); }
			if (ArgExists(aArg, closeHoleInSession)) { mRmArg.AddCloseSession(EReplicationCloseSession.CloseHoleInSession); }

			if (ArgExists(aArg, noRunTransportAny)) { mRmArg.AddTransport(EReplicationTransport.Any); }
			else
            {
				if (ArgExists(aArg, noRunTransportImport)) { mRmArg.AddTransport(EReplicationTransport.Import); }
				if (ArgExists(aArg, noRunTransportExport)) { mRmArg.AddTransport(EReplicationTransport.Export); }
            }
			
			// The partner code is null when /glcode is absent, and the id table is 0 when
			// /cobjcode is absent. Both are passed on either way.
			mRmArg.AddPartners(ArgValueByName(aArg, globCode));
            mRmArg.AddIdTables(GetArgValueForIdTable(aArg));
		}
		#endregion
		#region Обработка ошибок в приложение
		/// <summary>
		/// Logs an exception reported through the Windows Forms thread-exception event.
		/// </summary>
		private static void ApplicationException(object sender, System.Threading.ThreadExceptionEventArgs args)
		{
            ReplicationUtils.WriteLog("Информация о ThreadExceptionEventArgs");
            ReplicationUtils.WriteLog(args.Exception.ToString());
        }

		/// <summary>
		/// Logs an exception that no code caught, taken from the event's ExceptionObject.
		/// </summary>
		private static void ApplicationException(object sender, UnhandledExceptionEventArgs args)
		{
            ReplicationUtils.WriteLog("Информация об UnhandledExceptionEventArgs");
            var exception = (Exception)args.ExceptionObject;
            ReplicationUtils.WriteLog(exception.ToString());
		}
		#endregion
		
		#region Среда запуска
		#region Таймаут подключения к серверу проверки обновлений
		/// <summary>
		/// Seconds to wait when connecting to the update host, read from the
		/// ConnectToUpdateTimeOutSecond app setting. A missing or non-numeric value gives 15 (0xf):
		/// 'abc' gives 15, and '30' gives 30.
		/// </summary>
		private static int ConnectToUpdateTimeOutSecond
        {
        	get
        	{
	            String sVal = String.Empty;
	            var objValue = ConfigurationManager.AppSettings["ConnectToUpdateTimeOutSecond"];
	            sVal = (!(objValue == null)) ? objValue : (0xf).ToString();
	            int i = 0xf;
	            if (!int.TryParse(sVal, out i)) { i = 0xf; }
	            return i;
        	}
        }
        #endregion
		
		/// <summary>
		/// Returns false only when the sole argument is exactly '/?' or '-?' (a case-sensitive
		/// compare, unlike ArgExists), after logging the usage text and waiting for a key. Any
		/// other input returns true.
		/// </summary>
		private static bool ShowHelpMessage(string[] arg)
		{
			if (arg.Length == 1)
			{if (arg[0] == "/?" || arg[0] == "-?")
				{
					ReplicationUtils.WriteLog("Список опций программы:");
					ReplicationUtils.WriteLog("    /? – вызов справки по использованию программы");
					ReplicationUtils.WriteLog("    /i - загрузить сессии по всем моделям");
					ReplicationUtils.WriteLog("    /c - создать сессии по всем моделям");
					ReplicationUtils.WriteLog("    /e - выгрузить сессии по всем моделям");
					ReplicationUtils.WriteLog("");
					ReplicationUtils.WriteLog("    /idoc - загрузить сессии по модели 'документ'");
					ReplicationUtils.WriteLog("    /idct - загрузить сессии по модели 'справочник'");
					ReplicationUtils.WriteLog("    /idctfall - загрузить сессии по модели 'справочник для всех'");
					ReplicationUtils.WriteLog("    /irests - загрузить сессии по модели 'остатки'");
					ReplicationUtils.WriteLog("");
					ReplicationUtils.WriteLog("    /cdoc - создать сессии по модели 'документ'");
					ReplicationUtils.WriteLog("    /cdct - создать сессии по модели 'справочник'");
					ReplicationUtils.WriteLog("    /cdctfall - создать сессии по модели 'справочник для всех'");
					ReplicationUtils.WriteLog("    /сrests - создать сессии по модели 'остатки'");
					ReplicationUtils.WriteLog("");
					ReplicationUtils.WriteLog("    /edoc - выгрузить сессии по модели 'документ'");
					ReplicationUtils.WriteLog("    /edct - выгрузить сессии по модели 'справочник'");
					ReplicationUtils.WriteLog("    /edctfall - выгрузить сессии по модели 'справочник для всех'");
					ReplicationUtils.WriteLog("    /erests - выгрузить сессии по модели 'остатки'");
					ReplicationUtils.WriteLog("");
					ReplicationUtils.WriteLog("    /glcode ГлКодБД - глобальный код БД участника репликации (GLOBAL_CODE), с которым будет производится обмен.");
					ReplicationUtils.WriteLog("");
					ReplicationUtils.WriteLog("");
					ReplicationUtils.WriteLog("Глобальный код БД нужно указывать через пробел после /glcode без кавычек.");
					ReplicationUtils.WriteLog("Глобальный код БД можно указывать только один раз.");
					ReplicationUtils.WriteLog("");
					ReplicationUtils.WriteLog("    /cobjcode КодОбъекта - код класса объекта репликации (ID_TABLE), объекты которого должны попасть в создаваемые сессии репликации.");
					ReplicationUtils.WriteLog("Код класса объекта нужно указывать через пробел после /cobjcode без кавычек.");
					ReplicationUtils.WriteLog("Можно указать только один код класса объекта.");
					ReplicationUtils.WriteLog("Код класса объекта можно узнать из запроса: ");
					ReplicationUtils.WriteLog("  SELECT ID_TABLE, TABLE_NAME, DOC_NAME FROM MV_REPLICATION_DOCUMENT_TYPE ORDER BY ID_TABLE.");
					ReplicationUtils.WriteLog("");
					ReplicationUtils.WriteLog("Закрытие старых сессий и \"дыр\" в сессия:");
					ReplicationUtils.WriteLog("    /CloseOldSession");
					ReplicationUtils.WriteLog("    /CloseHoleInSession");
					ReplicationUtils.WriteLog("");
					ReplicationUtils.WriteLog("Удаление мусора в локальном хранилище:");
					ReplicationUtils.WriteLog("    /ClearLocalStorageALL");
					ReplicationUtils.WriteLog("    /ClearLocalStorageRESP");
					ReplicationUtils.WriteLog("    /ClearLocalStorageRESPDCT");
					ReplicationUtils.WriteLog("    /ClearLocalStorageRESTS");
					ReplicationUtils.WriteLog("");
					ReplicationUtils.WriteLog("");

					ReplicationUtils.WriteLog("Исключить запуск транспорта:");
					ReplicationUtils.WriteLog("    /NoRunTransportAny");
					ReplicationUtils.WriteLog("    /NoRunTransportImport");
					ReplicationUtils.WriteLog("    /NoRunTransportExport");
					ReplicationUtils.WriteLog("");
					ReplicationUtils.WriteLog("");
					ReplicationUtils.WriteLog("Пример запуска программы:");
					ReplicationUtils.WriteLog("ReplicationApp.exe /c /e /i /glcode ap150 /cobjcode 7");
					ReplicationUtils.WriteLog("");
					ReplicationUtils.WriteLog("Вне зависимости от порядка задания опций программа сначала импортирует сессии, затем создает новые сессии и затем отправляет их.");
					ReplicationUtils.WriteLog("");
					ReplicationUtils.WriteLog("Если указан глобальный код БД, все операции будут производиться только для этого участника репликации.");
					Console.ReadKey();
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Builds a machine-wide mutex name per target database. The connection string is
		/// uppercased and parsed, and 'ReplicationApp_&lt;DataSource&gt;_&lt;InitialCatalog&gt;' is
		/// MD5-hashed into 32 lowercase hex digits behind the 'Global\' prefix. Hashing keeps a
		/// server name such as 'srv\inst' from putting a backslash into the name. Uppercasing lets
		/// differently cased spellings of the same database share one mutex. A missing
		/// ConnectionString setting throws.
		/// </summary>
		private static string GetMutextName()
		{
		    var con = ConfigurationManager.AppSettings["ConnectionString"].ToUpper();
		    var scsb = new SqlConnectionStringBuilder(con);
		    var mutName = "ReplicationApp_" + scsb.DataSource + "_" + scsb.InitialCatalog;

		    using (MD5 md5Hash = new MD5CryptoServiceProvider())
		    {
		    	byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(mutName.ToUpper()));
		    	// The {0:x2} format writes each byte as two lowercase hex digits; for example, the
		    	// byte 10 becomes '0a'.
		    	StringBuilder sb = data.Aggregate(new StringBuilder(), (s, bi) => s.Append(String.Format("{0:x2}", bi)));
		        return "Global\\" + sb; 
		    }
		    
		}
		
		/// <summary>
		/// When the RDWH application lock is held, logs it and waits 5 seconds before returning
		/// true.
		/// </summary>
		private static bool IsRDWHAppLockExists()
		{
			//проверка на RDWH лок. 
			var res = ReplicationConnection.CheckAppLock(EReplicationLockResource.RDWH);
			if (res)
			{
				ReplLog.Info("Обнаружена RDWH блокировка - прекращение работы");
				System.Threading.Thread.Sleep(5 * 1000);
			}
			
			return res;
		}
		
		/// <summary>
		/// Claims the per-database mutex. If it already exists, waits up to 5 seconds for it. If
		/// not, creates it already owned, and the result is createdNew, so losing a creation race
		/// to another process yields false. An abandoned mutex also yields false, and other
		/// exceptions from opening or waiting are logged and yield false.
		/// </summary>
		private static bool IsSingleApp()
		{
			bool aIsSingle = false;
			
			string mutName = GetMutextName();
			
			try
			{
				aIsSingle = false;
				
				global = System.Threading.Mutex.OpenExisting(mutName);
				aIsSingle = global.WaitOne(5*1000);
				
			}
			catch (System.Threading.WaitHandleCannotBeOpenedException)
			{
				global = new System.Threading.Mutex(true, mutName, out aIsSingle);
			}
			catch (System.Threading.AbandonedMutexException)
			{
				aIsSingle = false;
			}
			catch (Exception aEx)
			{
				aIsSingle = false;
				ReplicationUtils.WriteLog(aEx.ToString());
			}
			
			if (aIsSingle)
			{
				ReplicationUtils.WriteLog("\n Mutext: {0}\n Захвачен - приложение продолжает выполнение.", mutName);
			}
			else
			{
				ReplicationUtils.WriteLog("\n Mutext: {0}\n Занят.", mutName);
			}			
			
			return aIsSingle;
		}
		
		/// <summary>
		/// Retries IsSingleApp until it succeeds or the deadline passes. The deadline is checked
		/// after each attempt, so at least one attempt is always made. While the mutex exists, each
		/// failed attempt already blocks about 5 seconds, so 600 seconds allows roughly 120
		/// attempts.
		/// </summary>
		private static bool IsSingleAppWithWait(int aMaxSecWait = 600)
		{
			DateTime dtNow = DateTime.Now;
			DateTime dtWaitEnd = dtNow.AddSeconds(aMaxSecWait);
			
			bool aIsSingle = false;
			
			do
			{
				aIsSingle = IsSingleApp();
				if (aIsSingle)
				{
					ReplLog.Trace("IsSingleApp() return true");
					break;
				}
				
			} while (DateTime.Now <= dtWaitEnd);
			
			if (!aIsSingle)
			{
				ReplLog.Trace("IsSingleApp() return false but timeout expired");
			}
			
			return aIsSingle;
		}
#endregion

        /// <summary>
        /// Shared run configuration: ParceCommandLine fills it, and ReplicationManager.Execute and
        /// the transport wrapper read it.
        /// </summary>
        private static ReplicationManagerArg mRmArg = new ReplicationManagerArg();
		#region Основной обработчик
        #region Свойства
        private static ReplicationTransportWrapper mRtw;
        /// <summary>
        /// Lazily created on first use from mRmArg. The setter discards any value assigned to it.
        /// </summary>
        private static ReplicationTransportWrapper Rtw
        {
            get
            {
                if (mRtw == null)
                {
                    mRtw = new ReplicationTransportWrapper(mRmArg);
                }

                return mRtw;
            }
            set {}
        }
        #endregion
		#endregion
        }
}
