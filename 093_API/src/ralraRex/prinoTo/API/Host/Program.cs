/*
 * Sets the main thread's culture and UI culture to ru-RU, which govern number and date formatting
 * and resource lookup on that thread. It then hands control to the service control manager with a
 * single PrinoToAPIService instance.
 */
using System.Globalization;
using System.ServiceProcess;
using System.Threading;

namespace ralraRex.prinoTo.API.Host
{
    class Program
    {
        /// <summary>
        /// Главная точка вхождения для приложения.
        /// </summary>
        static void Main()
        {
            var ci = CultureInfo.CreateSpecificCulture("ru-RU");
            Thread.CurrentThread.CurrentUICulture = ci;
            Thread.CurrentThread.CurrentCulture = ci;

            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new PrinoToAPIService() 
			};
            ServiceBase.Run(ServicesToRun);
        }
    }
}
