using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ralraRex.StockRobot.Common;
using ralraRex.StockRobot.Utils;
using Xunit;

namespace ralraRex.StockRobot.Tests
{
    public class AsyncTcpClientTests
    {
        [Fact]
        public void RequestReachesTheRobotAndItsAnswerAndHangUpAreReported()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                var port = ((IPEndPoint)listener.LocalEndpoint).Port;
                var client = new AsyncTcpClient(IPAddress.Loopback, port, Encoding.UTF8, 1024);
                var answered = new ManualResetEvent(false);
                var disconnected = new ManualResetEvent(false);
                string answer = null;
                client.DataReaded += (s, e) => { answer = e.Data; answered.Set(); };
                client.Disconnected += (s, e) => disconnected.Set();
                client.Connected += (s, e) => client.Write("<WaWi><SCmd RequesterNumber=\"1\" /></WaWi>");
                client.Connect();

                using (var robot = listener.AcceptTcpClient())
                {
                    var stream = robot.GetStream();
                    var buffer = new byte[1024];
                    var length = stream.Read(buffer, 0, buffer.Length);
                    Assert.Equal("<WaWi><SCmd RequesterNumber=\"1\" /></WaWi>", Encoding.UTF8.GetString(buffer, 0, length));

                    var reply = Encoding.UTF8.GetBytes("<WaWi><SMsg RequesterNumber=\"1\" State=\"0\" /></WaWi>");
                    stream.Write(reply, 0, reply.Length);
                    Assert.True(answered.WaitOne(5000));
                    Assert.Equal("<WaWi><SMsg RequesterNumber=\"1\" State=\"0\" /></WaWi>", answer);
                }

                Assert.True(disconnected.WaitOne(5000));
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void NoRobotListeningIsAConnectFailure()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var client = new AsyncTcpClient(IPAddress.Loopback, port, Encoding.UTF8, 1024);
            var failed = new ManualResetEvent(false);
            Exception error = null;
            client.ClientConnectException += (s, e) => { error = e.Exception; failed.Set(); };
            client.Connect();

            Assert.True(failed.WaitOne(5000));
            Assert.IsType<SocketException>(error);

            var writeFailed = false;
            client.ClientWriteException += (s, e) => writeFailed = true;
            client.Write("<WaWi />");
            Assert.True(writeFailed);
        }
    }
}
