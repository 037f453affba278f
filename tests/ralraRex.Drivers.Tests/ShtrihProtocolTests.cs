using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using ralraRex.ARMCasher.ShtrihDriverUnified;
using ralraRex.ARMCommon.IO;
using ralraRex.KKMWrapper;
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

        /// <summary>
        /// A sale whose item the device refuses is annulled, not closed with the full payment and
        /// the item missing; the driver's error reaches the caller.
        /// </summary>
        [Fact]
        public void RefusedItemAnnulsTheOpenCheque()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var commands = new List<int>();
            Task device = Task.Run(() =>
            {
                // Every command succeeds with zeroed data (font 1: 512 px, 12 px a character),
                // except the item operation (FF46), refused with 0x50.
                while (!commands.Contains(0x88) && !commands.Contains(0xFF45))
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        NetworkStream stream = client.GetStream();
                        if (stream.ReadByte() != 0x05)
                            continue; // the driver's own connect, no exchange
                        stream.WriteByte(0x15);
                        var request = new byte[2];
                        stream.Read(request, 0, 2);
                        var body = new byte[request[1] + 1];
                        stream.Read(body, 0, body.Length);
                        int command = body[0] == 0xFF ? 0xFF00 | body[1] : body[0];
                        lock (commands)
                            commands.Add(command);
                        byte[] data = command == 38 ? new byte[] { 0x00, 0x02, 12 } : new byte[60];
                        byte[] answer = command == 0xFF46
                            ? Frame2(0xFF, 0x46, 0x50)
                            : command > 0xFF ? Frame2(0xFF, (byte)command, 0x00, data) : Frame((byte)command, 0x00, data);
                        stream.Write(answer, 0, answer.Length);
                        stream.ReadByte(); // ACK
                    }
            });

            var driver = new ShtrihDriver
            {
                ConnectionType = "TCP/IP", IpAddress = "127.0.0.1",
                IpPortNumber = ((IPEndPoint)listener.LocalEndpoint).Port, Timeout = 5, SleepTime = 10
            };
            driver.Initialize();
            var cheque = new KKM_CHEQUE(null, "Cash", true, 0, DateTime.Now, false, null, null) { SUMM = 100, SUM_CASH = 100 };
            cheque.CHEQUE_ITEMS.Add(new KKM_CHEQUE_ITEM { TITLE = "Аспирин", QUANTITY = 1, LOT_PRICE_VAT = 100, SUMM = 100, VAT_SAL = 10 });

            Assert.ThrowsAny<Exception>(() => driver.PrintCheque(cheque, null, null));
            device.Wait(5000);
            listener.Stop();

            Assert.Contains(0x88, commands); // annul
            Assert.DoesNotContain(0xFF45, commands); // close cheque
        }

        /// <summary>Answer to a two-byte command (FFxx).</summary>
        private static byte[] Frame2(byte command1, byte command2, byte resultCode, params byte[] data)
        {
            var body = new List<byte> { (byte)(data.Length + 3), command1, command2, resultCode };
            body.AddRange(data);
            byte lrc = body.Aggregate((byte)0, (a, b) => (byte)(a ^ b));
            return new byte[] { 0x06, 0x02 }.Concat(body).Concat(new[] { lrc }).ToArray();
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
