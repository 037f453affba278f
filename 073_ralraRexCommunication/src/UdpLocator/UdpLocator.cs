/*
 * Base for UDP locators that stores a port number and two fixed tokens. It checks whether received
 * data matches either token exactly, byte by byte.
 */
using System.Text;
using System.Net.Sockets;

namespace ralraRex.Communication.UdpLocator
{
    public abstract class UdpLocator
    {
        private int port;
        public int Port
        {
            get
            {
                return port;
            }
        }

        /// <summary>
        /// Encoding.Unicode is UTF-16, so each four-character token is 8 bytes.
        /// </summary>
        protected byte[] requestToken = Encoding.Unicode.GetBytes("!@#$");
        protected byte[] responceToken = Encoding.Unicode.GetBytes("$#@!");

        public UdpLocator(int port)
        {
            this.port = port;
        }

        protected bool IsResponceToken(byte[] data)
        {
            bool result = false;
            // A length mismatch fails at once; otherwise every byte is compared, with no early
            // exit.
            if (data.Length == responceToken.Length)
            {
                result = true;
                for (int i = 0; i < data.Length; i++)
                {
                    result &= data[i] == responceToken[i];
                }
            }
            return result;
        }

        protected bool IsRequestToken(byte[] data)
        {
            bool result = false;
            if (data.Length == requestToken.Length)
            {
                result = true;
                for (int i = 0; i < data.Length; i++)
                {
                    result &= data[i] == requestToken[i];
                }
            }
            return result;
        }
    }
}
