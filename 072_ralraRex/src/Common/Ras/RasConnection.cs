/*
 * Hangs up every active RAS connection, and dials a phonebook entry with a fixed number of
 * retries. Progress is reported to an optional IOutputWindow, and every output call is skipped
 * when that window is null. Dial settings come either from InternetSettings.LoadSettings or from
 * explicit arguments. All RAS work goes through the synchronous calls of the Ras wrapper.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ralraRex.Interfaces;

namespace ralraRex.Common.Ras
{
    public class RasConnection
    {
        private RasConnection()
        {
        }

        /// <summary>
        /// Same as RasHangUp(output) with nothing reported.
        /// </summary>
        public static void RasHangUp()
        {
            RasHangUp(null);
        }

        public static void RasHangUp(IOutputWindow output)
        {
            Ras.RASCONN[] connections = null;

            try
            {
                // If enumeration fails, the error and its message are written to output and the
                // method returns without throwing and without hanging anything up.
                connections = Ras.GetConnections();
            }
            catch (Exception e)
            {
                if (output != null)
                {
                    output.AppentLine("Ошибка при определении списка активных соединений");
                    output.AppentLine(e.Message);
                }
                return;
            }

            if (connections != null && connections.Length > 0)
            {
                foreach (Ras.RASCONN conn in connections)
                {
                    Ras.RasHangUp(conn.hrasconn);
                }
                // Blocks the calling thread for 2 seconds after all hang-up calls, and only when
                // at least one connection existed.
                System.Threading.Thread.Sleep(2000);
            }
            else
            {
                if (output != null)
                {
                    output.AppentLine("Нет открытых соединений");
                }
            }
        }

        public static void RasDial(IOutputWindow output)
        {
            InternetSettings settings = InternetSettings.LoadSettings();
            RasDial(settings.EntityName, settings.UserName, settings.Password,
                settings.PhoneNumber, settings.RepeatAttempCount,
                    settings.IntervalSeconds, output);
        }

        /// <summary>
        /// Tries up to repeatAttempCount dials and returns on the first success; otherwise it
        /// throws RasDialException after the last attempt. With repeatAttempCount 0 or less, it
        /// throws at once without dialing.
        /// </summary>
        public static void RasDial(string entryName, string userName, string password,
            string phoneNumber, int repeatAttempCount, int intervalSeconds, IOutputWindow output)
        {
            Ras.RASDIALPARAMS dialOptions = new Ras.RASDIALPARAMS();
            // swSize tells RAS which structure layout it is receiving.
            dialOptions.swSize = Marshal.SizeOf(typeof(Ras.RASDIALPARAMS));
            dialOptions.szEntryName = entryName;
            dialOptions.szUserName = userName;
            dialOptions.szPassword = password;
            dialOptions.szPhoneNumber = phoneNumber;

            IntPtr rasConn = IntPtr.Zero;

            for (int n = 0; n < repeatAttempCount; n++)
            {
                // Each attempt passes its own copy of the struct because RasDial takes it by ref,
                // so the values set above stay unchanged for later attempts.
                Ras.RASDIALPARAMS _dialOptions = dialOptions;
                // A null phonebook path selects the default phonebook, and a null notifier makes
                // the call synchronous.
                int result = Ras.RasDial(IntPtr.Zero, null, ref _dialOptions, 0, null, ref rasConn);

                if (result == 0)
                {
                    // CONNECTED
                    if (output != null)
                        output.AppentLine("Соединение установлено. {0}, пользователь-{1}", entryName, userName);
                    return;
                }
                else
                {
                    // NOT CONNECTED
                    if (rasConn != IntPtr.Zero)
                    {
                        // A failed dial can still return a handle. It is hung up and cleared so
                        // that the next attempt starts from IntPtr.Zero.
                        Ras.RasHangUp(rasConn);
                        rasConn = IntPtr.Zero;
                    }

                    if (output != null)
                        output.AppentLine("Ошибка! RAS код ошибки = {0}", result.ToString());

                    // если еще есть попытки - продолжаем
                    if (n < repeatAttempCount - 1)
                    {
                        // With repeatAttempCount 3, the first failure (n = 0) reports 3 - 0 - 1 =
                        // 2 attempts left. No wait follows the last attempt.
                        if (output != null)
                            output.AppentLine("Осталось {0} попыток соединения.\n" +
                                "Следующая попытка через {1} секунд.", new string[] { (repeatAttempCount - n - 1).ToString(), intervalSeconds.ToString() });

                        // пауза перед следующей попыткой

                        for (int i = 0; i < intervalSeconds * 10; i++)
                        {
                            // The wait is split into intervalSeconds * 10 slices of 100 ms; for
                            // example, 5 seconds gives 50 slices. Application.DoEvents runs
                            // between slices so window messages keep being processed.
                            System.Threading.Thread.Sleep(100);
                            Application.DoEvents();
                        }
                    }
                }
            }

            // ну все. Попыток нет. Последняя неудачная
            throw new RasDialException("Все попытки автодозвона завершились неудачно. Проверьте правильность настроек или повторите дозвон позже.");
        }
    }
}
