/*
 * Opens the data connection for a passive-mode FTP transfer. The constructor sends PASV over the
 * given control connection, parses the host and port from the reply, and connects a TcpClient that
 * callers use through the TcpClient property until Dispose closes it.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace ralraRex.Communication
{
	public class FtpListenerPassive : IDisposable
	{
		/// <summary>
		/// TcpClient объект
		/// </summary>
		public TcpClient TcpClient
		{
			get { return tcpClient; }
		}
		
		private TcpClient tcpClient;

        private bool isDisposed;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="conn">Соединение</param>
        public FtpListenerPassive(TCPConnection conn)
		{
			conn.WriteLine("PASV");
			var resp = conn.ReadResponse();
			
			string str = resp[0] as string;
			
			int ind = str.IndexOf("(");
			
			if (ind<0)
			{
					throw new Exception(
                        "Ошибка связи, повторите операцию");
			}
	
			int ind2 = str.IndexOf(")", ind);
			
			if (ind2<0)
			{
					throw new Exception(
                        "Ошибка связи, повторите операцию");
			}
			
			// The parenthesised part holds six comma-separated numbers: the first four form the
			// IPv4 address, and the last two give the port as high and low bytes. For example,
			// fields 19 and 137 give 19*256+137 = 5001.
			str = str.Substring(ind + 1, ind2 - ind - 1);
			
			string[] ss = str.Split(',');
			int port = int.Parse(ss[4]) * 256 + int.Parse(ss[5]);
			string ip = string.Format("{0}.{1}.{2}.{3}", ss[0], ss[1],
				ss[2], ss[3]);
			var address = IPAddress.Parse(ip);

			tcpClient = new TcpClient();
			
			tcpClient.Connect(address, port);
		}

                /// <summary>
                /// Освобождение ресурсов
                /// </summary>
                public void Dispose()
                {
                        // The flag makes repeated Dispose calls close the client only once.
                        if (!isDisposed && tcpClient != null)
                        {
                                tcpClient.Close();

                                isDisposed = true;
                        }
                }
	}
}
