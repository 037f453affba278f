using System;
using System.IO;
using System.Linq;
using System.Reflection;
using ralraRex.ARMCommon.Log;

namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Фискальный регистратор рабочего места: загружает драйвер, выбранный в настройках кассы
    /// (сборка драйвера и модель ККМ), передаёт ему параметры подключения и подключает его.
    /// Программа обращается к устройству через Driver, который после напечатанных документов
    /// вызывает события EventKkmDriver; загруженный драйвер устройства — DeviceDriver.
    /// </summary>
    public static class KkmWrapper
    {
        /// <summary>Драйвер текущего фискального регистратора (null до InitComComponent).</summary>
        public static IKkmDriver Driver { get; private set; }

        /// <summary>Загруженный драйвер устройства (null до InitComComponent).</summary>
        public static IKkmDriver DeviceDriver
        {
            get
            {
                EventRaisingKkmDriver driver = Driver as EventRaisingKkmDriver;
                return driver != null ? driver.Device : Driver;
            }
        }

        /// <summary>Имя кассира, передаваемое драйвером в ККМ.</summary>
        public static string OperatorName { get; set; }

        /// <summary>ИНН кассира, передаваемый драйвером в ККМ.</summary>
        public static string OperatorInn { get; set; }

        /// <summary>
        /// Загружает драйвер и подключает ККМ.
        /// </summary>
        /// <param name="driverAssembly">Сборка драйвера: имя сборки ("ralraRex.ARMCasher.Pirit2F") или путь к dll
        /// относительно папки программы.</param>
        /// <param name="name">Модель ККМ; из сборки с несколькими драйверами берётся класс с этим именем.</param>
        public static void InitComComponent(string driverAssembly, string name, string password, long baudRate, int portNumber,
            string headerText, string endText, int ipPortNumber, string ipAddress, bool discountPrinting, bool writeLog,
            int sleepTime, int timeout, string connectionType)
        {
            Dispose();

            Type driverType = FindDriverType(LoadDriverAssembly(driverAssembly), name);
            ARMLogger.Info(string.Format("Драйвер ККМ: {0} ({1})", driverType.FullName, driverAssembly));
            IKkmDriver driver = (IKkmDriver)Activator.CreateInstance(driverType, true);

            DefaultKKMDriver settings = driver as DefaultKKMDriver;
            if (settings != null)
            {
                settings.Password = password;
                settings.PortBaudRate = baudRate;
                settings.PortNumber = portNumber;
                settings.IpPortNumber = ipPortNumber;
                settings.IpAddress = ipAddress;
                settings.WriteLog = writeLog;
                settings.SleepTime = sleepTime;
                settings.Timeout = timeout;
                settings.ConnectionType = connectionType;
            }
            if (!discountPrinting)
            {
                KkmWrapperSettings.PrintDiscountPercent = false;
                KkmWrapperSettings.PrintDiscountSumm = false;
            }
            driver.HeaderText = headerText;
            driver.EndText = endText;

            driver.Initialize();
            Driver = new EventRaisingKkmDriver(driver);
        }

        /// <summary>
        /// Текст в конце чека (например, о маркетинговой акции).
        /// </summary>
        public static void SetDriverEndText(string text)
        {
            if (Driver != null)
                Driver.EndText = text;
        }

        /// <summary>
        /// Отключает ККМ.
        /// </summary>
        public static void Dispose()
        {
            IKkmDriver driver = Driver;
            Driver = null;
            if (driver != null)
                driver.Dispose();
        }

        private static Assembly LoadDriverAssembly(string driverAssembly)
        {
            if (string.IsNullOrWhiteSpace(driverAssembly))
                throw new KKMException("В настройках кассы не задан драйвер ККМ");

            if (driverAssembly.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
            {
                string path = Path.IsPathRooted(driverAssembly)
                    ? driverAssembly
                    : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, driverAssembly);
                return Assembly.LoadFrom(path);
            }

            Assembly loaded = AppDomain.CurrentDomain.GetAssemblies()
                .FirstOrDefault(a => string.Equals(a.GetName().Name, driverAssembly, StringComparison.OrdinalIgnoreCase));
            return loaded ?? Assembly.Load(driverAssembly);
        }

        private static Type FindDriverType(Assembly assembly, string name)
        {
            Type[] drivers = assembly.GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && typeof(IKkmDriver).IsAssignableFrom(t))
                .ToArray();
            if (drivers.Length == 0)
                throw new KKMException(string.Format("В сборке {0} нет драйвера ККМ", assembly.GetName().Name));
            if (drivers.Length == 1)
                return drivers[0];

            Type named = drivers.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
            if (named == null)
                throw new KKMException(string.Format("В сборке {0} нет драйвера ККМ {1}", assembly.GetName().Name, name));
            return named;
        }
    }
}
