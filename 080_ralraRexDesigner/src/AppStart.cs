/*
 * Entry point of the designer. It configures logging and crash handlers, builds a security context
 * from the SecurityContextType app setting and logs in, and lets only admin users continue. It
 * then sets the Russian culture, applies the default skin and runs MainForm on the STA thread. Any
 * exception escaping this startup path ends the process with exit code -1.
 */
using System;
using System.Threading;
using System.Globalization;
using System.Windows.Forms;
using System.Security;
using System.Configuration;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Security;
using ralraRex.Designer.MetaTest;

namespace ralraRex.Designer
{
    /// <summary>
    ///  Класс для старта приложения
    /// </summary>
    public class AppStart
    {
        /// <summary>
        ///   Начало работы программы
        /// </summary>
        [STAThread]
        private static void Main()
        {
            try
            {
                #region Инициализация окружения
                // использовать файл конфигурации для NLog
                Logger.CheckLogConfig("NLog.config");
                // Both handlers only log. They are attached before login, so unhandled errors on
                // the UI thread or any other thread are recorded from here on.
                Application.ThreadException += ApplicationException;
                AppDomain.CurrentDomain.UnhandledException += ApplicationException;

                // вход в систему
                SecurityContextEx.Context = InitNewSecurityContext();
                SecurityContextEx.Context.Login();
                #endregion

                // A non-admin user sees a notice and Main returns normally, so MainForm is never
                // created.
                if (!SecurityContextEx.Context.User.Is_admin)
                {
                    Logger.ShowInfo("Для доступа к дизайнеру\nнеобходимы права администратора");
                    return;
                };

                // Установка текущей культуры
                CultureInfo ci = CultureInfo.CreateSpecificCulture("ru-RU");
                Thread.CurrentThread.CurrentUICulture = ci;
                Thread.CurrentThread.CurrentCulture = ci;

                SkinManagerEx skin = new SkinManagerEx();
                skin.ApplyDefaultSkinForUIThread();

                Application.Run(new MainForm());
            }
            catch (SecurityExceptionCancelLogin)
            {
                // A cancelled login exits silently. It is caught ahead of the general
                // SecurityException branch, which shows the message before exiting.
                Environment.Exit(-1);
            }
            catch (System.Security.SecurityException ex)
            {
				Logger.ShowInfo(ex.Message);
                Environment.Exit(-1);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                Environment.Exit(-1);
            }
        }

        private static void ApplicationException(object sender, System.Threading.ThreadExceptionEventArgs ex)
        {
            Logger.Exception(ex.Exception);
        }
        private static void ApplicationException(object sender, UnhandledExceptionEventArgs ex)
        {
            // ExceptionObject need not be an Exception; in that case null is passed to the logger.
            Logger.Exception(ex.ExceptionObject as Exception);
        }

        /// <summary>   Инициализация контекста безопасности. </summary>
        /// <returns>   Контекст безопасности. </returns>
        public static ISecurityContext InitNewSecurityContext()
        {
            string securityClassName = ConfigurationManager.AppSettings["SecurityContextType"];
			// A missing setting is only logged, and the code still goes on to create an instance
			// from the empty name.
			if (string.IsNullOrEmpty(securityClassName)) {
				Logger.Error(@"Не задан параметр [SecurityContextType] в конфигурационном файле");
			}

			ISecurityContext ssc = Utils.CreateInstance(securityClassName) as ISecurityContext;

			// A created object that is null or does not implement ISecurityContext falls back to
			// SqlSecurityContext.
			if (ssc == null) {
				ssc = new SqlSecurityContext();
			}

            return ssc;
        }
    }
}
