using System;
using System.Net;
using System.Runtime.ExceptionServices;

namespace ralraRex.Common.Ras
{
    /// <summary>
    /// Интернет соединение
    /// </summary>
    public class Internet
    {
        /// <summary>
        /// Flag values as defined by WinINet for InternetGetConnectedState; several can be set at
        /// once, so test bits rather than compare whole values.
        /// </summary>
        [System.Flags]
        public enum InternetConnectionState
        {
            INTERNET_CONNECTION_MODEM = 1,
            INTERNET_CONNECTION_LAN = 2,
            INTERNET_CONNECTION_PROXY = 4,
            INTERNET_RAS_INSTALLED = 16,
            INTERNET_CONNECTION_OFFLINE = 32,
            INTERNET_CONNECTION_CONFIGURED = 64
        }


        /// <summary>
        /// The Connected Function Is For Checking Internet Connection Either In Modem Or Lan.
        /// </summary>
        /// <param name="lpdwFlags"> Variable Type Integaer A 32-bit Variable That Receives A Set Of Bit Flags That Describe The Local System's Internet Connection. This Parameter Can Be One Or More Of The Following Values.</param>
        /// <param name="dwReserved">Unused Parameter.</param>
        /// <returns>If The Function Succeeds, The Return Value Is Nonzero. If The Function Fails, The Return Value Is Zero.</returns>
        [System.Runtime.InteropServices.DllImport("WININET", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern bool InternetGetConnectedState(ref int lpdwFlags, int dwReserved);



        /// <summary>
        /// Доступно ли соединение
        /// </summary>
        public static bool IsOnline
        {
            get
            {
                return InternetConnectionIsOnline();
            }
        }

        /// <summary>
        /// Lets the catch below receive corrupted-state exceptions raised inside the native WinINet
        /// call, which .NET 4.0 would otherwise not deliver to managed catch blocks.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        private static bool InternetConnectionIsOnline()
        {
            ralraRex.MetaData.Core.Logger.Trace("Проверка соединения методом IsOnline");
            try
            {
                // Receives the connection flags; it is only logged, the result depends solely on
                // the return value.
                int Desc = 0;
                // Reports the configured connection state, not actual reachability of a remote
                // host; use InternetConnectionExists for a real request.
                bool isOnline = InternetGetConnectedState(ref Desc, 0);

                ralraRex.MetaData.Core.Logger.Info(string.Format("InternetState : {0} - {1}", (!isOnline ? "OFFLINE" : "ONLINE"), Desc));

                return isOnline;
            }
            catch (Exception ex)
            {
                ralraRex.MetaData.Core.Logger.Trace(ex.ToString());
                // Any failure of the native call is treated as offline.
                return false;
            }
        }


        /// <summary>
        /// Старт соединения
        /// </summary>
        public static void Start()
        {
            // Passing null leaves the choice of connection parameters to RasConnection.
            RasConnection.RasDial(null);
            ralraRex.MetaData.Core.Logger.Info("Соединение установлено");
        }

        /// <summary>
        /// Остановить соединение
        /// </summary>
        public static void Stop()
        {
            RasConnection.RasHangUp(null);
            ralraRex.MetaData.Core.Logger.Info("Соединение разорвано");
        }

        /// <summary>
        /// Проверка сети по сервису Google
        /// </summary>
        public static bool InternetConnectionExists()
        {
            ralraRex.MetaData.Core.Logger.Trace("Проверка соединения методом InternetConnectionExists");
            try
            {
                // Opening the response stream is enough; success of the request alone counts as
                // online, and the body is never read.
                using (WebClient clnt = new WebClient())
                using (clnt.OpenRead("http://clients3.google.com/generate_204"))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                ralraRex.MetaData.Core.Logger.Trace(ex.ToString());
                // Timeouts, DNS errors and HTTP error statuses all end here and count as offline.
                return false;
            }
        }
    }
}
