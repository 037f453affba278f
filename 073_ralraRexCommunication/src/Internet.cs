/*
 * Decides whether the machine is online and, if not, opens a dial-up connection through
 * RasConnection. IsOnline first honours a registry override and otherwise asks WinINet's
 * InternetGetConnectedState. OpenInternet dials only when offline and records that it did, so
 * CloseInternet hangs up only a line this class opened. RegValue reads string settings from a
 * per-user registry key; the FTP client also uses it for its logging flag.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Security.Permissions;
using Microsoft.Win32;
using ralraRex.MetaData.Core;

namespace ralraRex.Communication {
	/// <summary>
	/// Управление соединением с сетью.
	/// </summary>
	public class Internet {
		//Parsing the return value. 
		[FlagsAttribute]
        public enum InternetConnectionState : int {
			INTERNET_CONNECTION_MODEM   = 0x01,
			INTERNET_CONNECTION_LAN     = 0x02,
			INTERNET_CONNECTION_PROXY   = 0x04,
			INTERNET_RAS_INSTALLED      = 0x10,
			INTERNET_CONNECTION_OFFLINE = 0x20,
			INTERNET_CONNECTION_CONFIGURED = 0x40
		}

		/// <summary>
		/// Set by OpenInternet when it shows the dial-up dialog; it is process-wide and nothing
		/// here resets it.
		/// </summary>
		private static bool useDialUp = false;

        [DllImport( "WININET", CharSet = CharSet.Auto )]
        static extern bool InternetGetConnectedState(ref InternetConnectionState lpdwFlags, int dwReserved);

		public static string Info() {
			InternetConnectionState connectState = (InternetConnectionState) 0;
				
			bool retVal = InternetGetConnectedState(ref connectState, 0 );
			String answer = String.Format("Интернет : {0} - {1}", (retVal ? "Включен" : "Выключен"), connectState);
			return answer;
		}

        private static bool IsOnlineRegistry() {
            String value = RegValue("IsOnline");
            return value == "1";
        }

        public static string RegValue(string code) {
            try {
                String internetKey = @"HKEY_CURRENT_USER\Software\Evvavo\Communication\";
                // A missing key or value yields null; a non-string value fails the cast, which is
                // caught, logged, and also yields null.
                String result = (String)Registry.GetValue(internetKey, code, null);
                return result;
            }
            catch (Exception e) {
                Logger.ErrorException(e);
            }
            return null;
        }

        
		public static bool IsOnline {
			get {
                // A registry value "1" for IsOnline reports online without asking WinINet.
                if (IsOnlineRegistry()) {
                    return true;
                }
				InternetConnectionState connectState = (InternetConnectionState) 0;
				
				bool retVal = InternetGetConnectedState(ref connectState, 0 );
				return retVal;
			}
		}


		public static void Start() {
			RasConnection.RasDial();
			Logger.Info("Соединение установлено");
		}


		public static void Stop() {
			RasConnection.RasHangUp();
			Logger.Info("Соединение разорвано");
		}




		public static void OpenInternet() {
			if ( !IsOnline ) {
				Internet.useDialUp = true;
				RasConnection.RasDialDlg();
			}
		}


		public static void CloseInternet() {
			if ( Internet.useDialUp ) {
  				RasConnection.RasHangUp();
  			}
		}


	}
}
