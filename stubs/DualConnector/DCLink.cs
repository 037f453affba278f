// Stand-in for DualConnector.DCLink, the link of the INPAS DualConnector COM library to the payment
// terminal. The library's resources load, but no terminal is attached on this machine: every
// exchange answers 13, "no connection to the payment terminal", and leaves the answer empty.
using System;

namespace DualConnector
{
    public class DCLink : IDisposable
    {
        /// <summary>Код обмена: нет подключения к платёжному терминалу.</summary>
        public const int NoConnection = 13;

        public string ErrorDescription { get; private set; }

        public int InitResources()
        {
            ErrorDescription = string.Empty;
            return 0;
        }

        public int Exchange(ref ISAPacket query, ref ISAPacket response, int timeout)
        {
            ErrorDescription = "Нет подключения к платёжному терминалу";
            return NoConnection;
        }

        public void Dispose()
        {
        }
    }
}
