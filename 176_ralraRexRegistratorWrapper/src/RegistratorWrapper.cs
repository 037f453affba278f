/*
 * Holds one process-wide registrator driver loaded by reflection. InitDriver loads an assembly by
 * name, creates an instance of the first type that implements IRegistratorDriver, copies the
 * connection settings onto it and calls Initialize; Driver then returns that instance.
 */
using System;
using System.Reflection;

namespace ralraRex.RegistratorWrapper
{
    public static class RegistratorWrapper
    {
        private static IRegistratorDriver _driver;

        public static IRegistratorDriver Driver
        {
            get
            {
                return _driver;
            }
        }

        public static IRegistratorDriver InitDriver(string registratorDriverDllName, string server, string port, string login, string password, string controlToken, string registratorId)
        {
            try
            {
                var dll = Assembly.Load(registratorDriverDllName);

                Type[] types = dll.GetTypes();

                foreach (Type type in types)
                {
                    // Matches on the interface's simple name, not its full type identity, and
                    // stops at the first match in GetTypes order; _driver is replaced only when a
                    // match is found.
                    if (type.GetInterface(typeof(IRegistratorDriver).Name) != null)
                    {
                        _driver = (IRegistratorDriver)Activator.CreateInstance(type);
                        break;
                    }
                }
            }
            catch (Exception)
            {
                // Any load, type scan or construction failure is replaced by one generic message,
                // and the original exception is not kept.
                throw new Exception("Ошибка при загрузке библиотеки драйвера.");
            }

            // Properties are set before Initialize so the driver already has its server and
            // credentials at that point; SetCredentials is not called here.
            _driver.Port = port;
            _driver.Server = server;
            _driver.Login = login;
            _driver.Password = password;
            _driver.ControlToken = controlToken;
            _driver.RegistratorId = registratorId;

            _driver.Initialize();

            return _driver;
        }

        public static void Dispose()
        {
            if (_driver != null)
            {
                _driver.Dispose();
            }
        }
    }
}
