using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using ralraRex.ARMCasher.ShtrihDriverUnified;
using ralraRex.ARMCommon.IO;
using Xunit;

namespace ralraRex.Drivers.Tests
{
    /// <summary>
    /// The Shtrih protocol of the unified Shtrih driver (035) over TCP: the frame the device gets and
    /// the answer the driver reads (result code, its description, the data after it).
    /// </summary>
    public class ShtrihProtocolTests
    {
        [Fact]
        public void CommandFrameAndAnswerWithResultCode()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var received = new List<byte[]>();
            // Answers: success with data 1E 08, then error 0x50.
            byte[][] answers = { Frame(0x10, 0x00, 0x1E, 0x08), Frame(0x10, 0x50) };
            Task device = Task.Run(() =>
            {
                foreach (byte[] answer in answers)
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        NetworkStream stream = client.GetStream();
                        Assert.Equal(0x05, stream.ReadByte()); // ENQ
                        stream.WriteByte(0x15); // NAK: no answer pending
                        var request = new byte[2];
                        stream.Read(request, 0, 2);
                        var rest = new byte[request[1] + 1];
                        stream.Read(rest, 0, rest.Length);
                        received.Add(request.Concat(rest).ToArray());
                        stream.Write(answer, 0, answer.Length);
                        Assert.Equal(0x06, stream.ReadByte()); // ACK
                    }
            });

            var protocol = new ShtrihProtocol(new TCPSettingsData
            {
                TransmitionType = DataTransmitionType.Tcp, IpAddress = "127.0.0.1",
                IpPortNumber = ((IPEndPoint)listener.LocalEndpoint).Port, Timeout = 5, SleepTime = 10
            });
            var password = new byte[] { 30, 0, 0, 0 };
            var ok = (ShtrihResponseData)protocol.SendMessage(new ShtrihRequestData { ActionCommand = ShtrihActionCommand.ShortStateRequest, Data = password });
            var failed = (ShtrihResponseData)protocol.SendMessage(new ShtrihRequestData { ActionCommand = ShtrihActionCommand.ShortStateRequest, Data = password });
            Assert.True(device.Wait(5000));
            listener.Stop();

            // STX, LEN 5, command 0x10, password, LRC = 5 ^ 0x10 ^ 30
            Assert.Equal(new byte[] { 0x02, 5, 0x10, 30, 0, 0, 0, 5 ^ 0x10 ^ 30 }, received[0]);
            Assert.Equal(0, ok.ErrorDescription.ResultCode);
            Assert.Equal(new byte[] { 0x1E, 0x08 }, ok.Data);
            Assert.Equal(0x50, failed.ErrorDescription.ResultCode);
            Assert.Equal("ККТ Идет печать предыдущей команды", failed.ErrorDescription.Description);
        }

        /// <summary>ACK, then STX, LEN, command, result code, data, LRC.</summary>
        private static byte[] Frame(byte command, byte resultCode, params byte[] data)
        {
            var body = new List<byte> { (byte)(data.Length + 2), command, resultCode };
            body.AddRange(data);
            byte lrc = body.Aggregate((byte)0, (a, b) => (byte)(a ^ b));
            return new byte[] { 0x06, 0x02 }.Concat(body).Concat(new[] { lrc }).ToArray();
        }
    }
}
