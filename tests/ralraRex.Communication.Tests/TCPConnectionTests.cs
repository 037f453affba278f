/*
 * Drives TCPConnection against a loopback listener. Exchange connects a TCPConnection to a
 * listener, writes a canned reply from the server side and hands the connection to a read
 * callback. The tests check that reply lines arriving together are not lost between reads, and
 * that a multi-line reply is read through to its final line.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace ralraRex.Communication.Tests
{
	public class TCPConnectionTests
	{
		private static string Exchange(string reply, System.Func<TCPConnection, string> read)
		{
			// Port 0 lets the system pick a free port, which is then read back from LocalEndpoint.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			try
			{
				Task<TcpClient> accepted = listener.AcceptTcpClientAsync();
				using (var conn = new TCPConnection("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port))
				using (TcpClient server = accepted.Result)
				{
					byte[] bytes = Encoding.ASCII.GetBytes(reply);
					// One write, so the lines arrive together.
					server.GetStream().Write(bytes, 0, bytes.Length);
					return read(conn);
				}
			}
			finally
			{
				listener.Stop();
			}
		}

		[Fact]
		public void ReplySentWithThePreviousOneIsRead()
		{
			string second = Exchange("150 Opening\r\n226 Done\r\n", conn =>
			{
				Assert.Equal("150 Opening", conn.ReadResponse()[0]);
				return conn.ReadLine();
			});

			Assert.Equal("226 Done", second);
		}

		[Fact]
		public void MultiLineReplyIsReadToItsLastLine()
		{
			string last = Exchange("230-Welcome\r\n230-Rules apply\r\n230 Logged in\r\n", conn =>
			{
				var response = conn.ReadResponse();
				return (string)response[response.Count - 1];
			});

			Assert.Equal("230 Logged in", last);
		}
	}
}
