using System;
using System.Collections;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ralraRex.Communication
{
	public class TCPConnection : IDisposable
	{
		private static Encoding defaultEncoding = Encoding.GetEncoding(1251);

		private TcpClient socket;
		private StreamReader reader;
		private StreamWriter writer;

		private bool isDisposed;

		public TCPConnection(string host, int port) {
			try {
				// A host with exactly four dot-separated parts that parses as an IPv4 literal is
				// connected to directly. Any other host is resolved by name.
				System.Net.IPAddress address;
				if (host.Split('.').Length == 4 && System.Net.IPAddress.TryParse(host, out address)) {
					// используем IP адрес
					socket = new TcpClient();
					socket.Connect(address, port);
				}
				else {
					socket = new TcpClient(host, port);
				}

				// Control-channel socket operations time out after 30 seconds.
				socket.SendTimeout = 30 * 1000;
				socket.ReceiveTimeout = 30 * 1000;
				reader = new StreamReader(socket.GetStream(), defaultEncoding);
				writer = new StreamWriter(socket.GetStream(), defaultEncoding);
				writer.AutoFlush = true;
			}
			catch (Exception ex) {
				throw new Exception($"Не удалось установить соединение с {host}:{port} {ex.Message}", ex);
			}
		}

		public void WriteLine(string cmd) {
			writer.WriteLine(cmd);
		}

		public string ReadLine() {
			StringBuilder sb = new StringBuilder();
			// wait response
			for (int i = 0; i < 10; i++) {
				if (socket.Available > 0 || reader.Peek() >= 0) {
					string line = reader.ReadLine();
					sb.Append(line);
					break;
				}
				Thread.Sleep(100);
			}
			return sb.ToString();
		}

		public ArrayList ReadResponse() {
			int counter = 0;
			ArrayList response = new ArrayList();

			while (true) {
				Thread.Sleep(100);
				if (socket.Available > 0 || reader.Peek() >= 0) {
					break;
				}

				// The counter passes 10 on the 12th poll, so an empty list comes back after about
				// 1.2 seconds with no data.
				if (counter++ > 10) {
					return response;
				}
			}

			string line = reader.ReadLine();
			response.Add(line);
			// A reply like "220-..." spans several lines, and reading goes on until a line starts
			// with the same three characters followed by a space.
			if (line.Length > 4) {
				if (line[3] == '-') {
					string lineBegin = line.Substring(0, 3);

					do {
						line = reader.ReadLine();
						response.Add(line);
					}
					while (line.StartsWith(lineBegin) == false || (line.Length > 3 && line[3] != ' '));
				}
			}

			return response;
		}

		public void Dispose() {
			if (isDisposed == false) {
				reader.Close();
				writer.Close();
				socket.Close();
				isDisposed = true;
			}
		}
	}
}
