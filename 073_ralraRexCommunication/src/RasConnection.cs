/*
 * Manages dial-up connections through the Ras wrapper in three ways. It can hang up every active
 * connection. It can dial a configured entry with a bounded number of retries. It can pick an
 * entry (the only one, the registry default, or the user's choice) and dial it through the system
 * dialog or directly. All members are static; the hang-up path reports failures by logging, while
 * the dialing paths throw exceptions, and the interactive path ends by checking Internet.IsOnline.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using System.Threading;

namespace ralraRex.Communication
{
	public class RasConnection
	{
		/// <summary>
		/// Private constructor: the class is used only through its static methods.
		/// </summary>
		private RasConnection()
		{
		}

		/// <summary>
		/// Разорвать соединение
		/// </summary>
		public static void RasHangUp()
		{
			Ras.RASCONN[] rasconn = null;
			// If the list of connections cannot be read, the error is logged and nothing is hung
			// up.
			try
			{
				rasconn = Ras.GetConnections();
			}
			catch (Exception e)
			{
				Logger.Error("Ошибка при определении списка активных соединений");
				Logger.Error(e.Message);
				return;
			}
			if (rasconn != null && rasconn.Length > 0)
			{
				foreach (Ras.RASCONN rasC in rasconn)
				{
					Ras.RasHangUp(rasC.hrasconn);
				}
				// After hanging up, the caller is blocked for a fixed 2000 ms before the method
				// returns.
				System.Threading.Thread.Sleep(2000);
				return;
			}

			// Reached only when the list is null or empty.
			Logger.Info("Нет открытых соединений");
		}

		/// <summary>
		/// Диалог создания соединения
		/// </summary>
        public static void RasDial()
        {
            // Dials with the stored settings, including the retry count and the interval between
            // attempts.
            InternetSettings settings = InternetSettings.LoadSettings();
            RasDial(settings.EntityName, settings.UserName, settings.Password, settings.PhoneNumber, settings.RepeatAttempCount, settings.IntervalSeconds);
        }
		/// <summary>
		/// Диалог создания соединения.
		/// </summary>
		/// <param name="entryName">Имя подключения</param>
		/// <param name="userName">Имя для входа</param>
		/// <param name="password">Пароль для входа</param>
		public static void RasDial(string entryName, string userName, string password, string phoneNumber, int repeatAttempCount, int intervalSeconds)
		{
			Ras.RASDIALPARAMS dialParams = new Ras.RASDIALPARAMS();

			// The size field must hold the structure size before the struct is passed to the dial
			// call.
			dialParams.swSize = Marshal.SizeOf(typeof(Ras.RASDIALPARAMS));
			dialParams.szEntryName = entryName;
			dialParams.szUserName = userName;
			dialParams.szPassword = password;
			dialParams.szPhoneNumber = phoneNumber;
			IntPtr phoneBook = IntPtr.Zero;

			// With a repeat count of zero or less the loop never runs and the exception at the end
			// is thrown at once.
			for (int i = 0; i < repeatAttempCount; i++)
			{
				// выполнить вызов
				Ras.RASDIALPARAMS dialParams2 = dialParams;
				int int32 = Ras.RasDial(System.IntPtr.Zero, null, ref dialParams2, 0, null, ref phoneBook);

				// A zero return code means success, and the method returns without throwing.
				if (int32 == 0)
				{
					Logger.Info(String.Format("Соединение установлено. {0}, пользователь-{1}", entryName, userName));
					return;
				}

				// A failed dial can still return a handle; it is hung up and cleared before retrying.
				if (phoneBook != IntPtr.Zero)
				{
					Ras.RasHangUp(phoneBook);
					phoneBook = IntPtr.Zero;
				}

				Logger.Info(String.Format("Ошибка! RAS код ошибки = {0}", int32.ToString()));

				// No wait follows the last attempt. Example: with a count of 3, a failure at i = 0
				// logs 2 remaining attempts.
				if (i < repeatAttempCount - 1)
				{
					Logger.Info(String.Format("Осталось {0} попыток соединения. Следующая попытка через {1} секунд.", repeatAttempCount - i - 1, intervalSeconds));
					// The pause is split into intervalSeconds * 10 sleeps of 100 ms each; 5
					// seconds gives 50 sleeps.
					for (int j = 0; j < intervalSeconds * 10; j++)
					{
						System.Threading.Thread.Sleep(100);						
					}
				}
			}

			// Reached only when every attempt returned a nonzero code.
			throw new Exception("Все попытки автодозвона завершились неудачно. Проверьте правильность настроек или повторите дозвон позже.");
		}

		/// <summary>
		/// Диалог создания соединения.
		/// </summary>
		public static int RasDialDlg()
		{
			//Список настроенных соединений
			string[] aoEntries = Ras.GetEntries();

			if (aoEntries.Length == 0)
			{
				throw new Exception("Нет настроенных сетевых подключений\r\nСоздайте сетевое подключение (Панель управления - Сетевые Подключения)");
			}

			// Подключаемся
			string entryName = "";

			if (aoEntries.Length == 1)
			{
				entryName = aoEntries[0];
			}
			else
			{
				// With several entries, the default entry stored in the current user's registry is
				// used; a missing value yields null and the user is asked to choose.
				entryName = (string)Registry.GetValue(@"HKEY_CURRENT_USER\Software\Microsoft\RAS AutoDial\Default", "DefaultInternet", null);

				if (entryName == null)
				{
					using (SelectNetworkConnectionForm selectForm = new SelectNetworkConnectionForm(aoEntries))
					{
						selectForm.ShowDialog();
						// Any result other than OK aborts with an exception; the form is disposed
						// either way by the using block.
						if (selectForm.DialogResult == DialogResult.OK)
						{
							entryName = selectForm.SelectedConnection;
						}
						else
						{
							throw new Exception("Не выбрано сетевое подключение. Соединение не установлено");
						}
					}
				}
			}

			{
				Ras.RASDIALPARAMS dialParams = new Ras.RASDIALPARAMS();
				dialParams.swSize = Marshal.SizeOf(typeof(Ras.RASDIALPARAMS));
				dialParams.szEntryName = entryName;
				bool savedPassword = true;
				// Fills the stored dial data for the chosen entry, such as the user name; the
				// saved-password flag is not used afterwards.
				Ras.RasGetEntryDialParams(null, ref dialParams, out savedPassword);

				int ret = 0;
				// Major versions above 4 use the system dial dialog; older ones dial directly with
				// the stored parameters.
				if (System.Environment.OSVersion.Version.Major > 4)
				{
					Ras.RASDIALDLG info = new Ras.RASDIALDLG();
					info.dwSize = Marshal.SizeOf(info);
					ret = Ras.RasDialDlg(null, dialParams.szEntryName, null, ref info) ? 0 : 1;
					// A false dialog result with a zero error code does not throw: ret stays 1 and
					// execution continues.
					if (ret != 0 && info.dwError != 0)
					{
						throw new System.ComponentModel.Win32Exception(info.dwError);
					}
				}
				else
				{
					Logger.Info(String.Format("Устанавливаю соединение {0}..., пользователь-{1}", dialParams.szEntryName, dialParams.szUserName));
					// Pending window messages are processed so the UI can refresh before the
					// blocking dial.
					Application.DoEvents();
					Thread.Sleep(200);

					IntPtr phoneBook = IntPtr.Zero;
					ret = Ras.RasDial(System.IntPtr.Zero, null, ref dialParams, 0, null, ref phoneBook);

					if (ret != 0)
					{
						// A failed dial may still leave a handle, which is hung up before
						// throwing.
						if (phoneBook != IntPtr.Zero)
						{
							Ras.RasHangUp(phoneBook);
						}
						throw new Exception(String.Format("Ошибка установления соединения {0}", dialParams.szEntryName));
					}
				}

				// Сохраняем имя подключения в реестре
				Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\Evvavo\Communication", "LastUsedConnection", dialParams.szEntryName, RegistryValueKind.String);

				// ret can be 1 here only from the dialog path; in that case no success is logged,
				// but the entry name has already been saved.
				if (ret == 0)
				{
					Logger.Info(String.Format("Соединение установлено. {0}, пользователь-{1}", dialParams.szEntryName, dialParams.szUserName));
				}

				// Even after a successful dial, the method throws if Internet.IsOnline reports no
				// connection.
				if (Internet.IsOnline)
				{
					Application.DoEvents();
					Thread.Sleep(200);
				}
				else
				{
					throw new Exception("Соединение с интернетом не установлено, повторите операцию");
				}

				// Returns 0 on success, or 1 when the dialog returned false without an error code.
				return ret;
			}
		}

	}
}
