/*
 * Runs the UDP locator over loopback. One test pairs UdpLocatorServer with UdpLocatorClient and
 * waits for the found callback. The other uses a bare UdpClient as the server, which answers a
 * single request of UdpLocatorClientMultiple. Both bound their waits to five seconds, so a lost
 * datagram fails the test instead of hanging it.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ralraRex.Communication.UdpLocator;
using Xunit;

namespace ralraRex.Communication.Tests
{
	public class UdpLocatorTests
	{
		[Fact]
		public void ClientFindsTheServerThatAnswersItsBroadcast()
		{
			var server = new UdpLocatorServer(47811);
			server.Run();
			try
			{
				IPAddress found = null;
				var done = new ManualResetEvent(false);
				UdpLocatorClient.Start(47812, 47811, (sender, e) => { found = e.ServerIp; done.Set(); });

				Assert.True(done.WaitOne(5000));
				Assert.NotNull(found);
			}
			finally
			{
				server.Stop();
				// The server sees the stop after its next datagram.
				using (var wake = new UdpClient())
					wake.Send(new byte[1], 1, new IPEndPoint(IPAddress.Loopback, 47811));
			}
		}

		[Fact]
		public void MultipleClientReportsAServerThatStopsAnswering()
		{
			using (var server = new UdpClient(47814))
			{
				// Without this timeout, Receive would block for good if no request came.
				server.Client.ReceiveTimeout = 5000;
				var found = new ManualResetEvent(false);
				UdpLocatorClientMultiple.Start(IPAddress.Loopback, 47813, 47814, (sender, e) => found.Set());

				// Only the first request is answered; the next ones are lost.
				var client = new IPEndPoint(IPAddress.Any, 0);
				server.Receive(ref client);
				byte[] answer = Encoding.Unicode.GetBytes("$#@!");
				server.Send(answer, answer.Length, client);

				Assert.True(found.WaitOne(5000));
			}
		}
	}
}
