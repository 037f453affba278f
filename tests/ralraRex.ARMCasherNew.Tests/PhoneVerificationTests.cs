using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ralraRex.Asterisk;
using ralraRex.Asterisk.Domains.Cheque;
using Xunit;

namespace ralraRex.ARMCasherNew.Tests
{
    /// <summary>
    /// Confirming a discount card's phone by an SMS code (the sales screen's card adding): the code
    /// goes out through the Asterisk manager interface after a login, a refusal of the station is
    /// an error; without a configured station the check is off. Compensated discounts are offered
    /// only to a pharmacy working in ProApteka.
    /// </summary>
    public class PhoneVerificationTests
    {
        /// <summary>A manager interface on this machine: answers each packet, records what it got.</summary>
        private static Task<string> Station(TcpListener listener, params string[] answers)
        {
            return Task.Run(() =>
            {
                var received = new StringBuilder();
                using (TcpClient client = listener.AcceptTcpClient())
                using (var reader = new StreamReader(client.GetStream()))
                using (var writer = new StreamWriter(client.GetStream()) { NewLine = "\r\n", AutoFlush = true })
                {
                    writer.WriteLine("Asterisk Call Manager/5.0");
                    foreach (string answer in answers)
                    {
                        string line;
                        while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                            received.AppendLine(line);
                        writer.WriteLine(answer);
                        writer.WriteLine();
                    }
                }
                return received.ToString();
            });
        }

        [Fact]
        public void CodeIsSentAfterLogin()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                Task<string> station = Station(listener, "Response: Success", "Response: Follows");
                string code = Asterisk_Bl.GenerateCode(5);

                new AsteriskApi("127.0.0.1", port, "cashier", "secret").SendSMS("+79001234567", "Код подтверждения: " + code, 2);

                string received = station.Result;
                Assert.Matches("^[0-9]{5}$", code);
                Assert.Contains("Username: cashier", received);
                Assert.Contains("Secret: secret", received);
                Assert.Contains("gsm send sms 2 +79001234567 \"Код подтверждения: " + code + "\"", received);
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void RefusedLoginIsAnError()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                Station(listener, "Response: Error\r\nMessage: Authentication failed");

                var error = Assert.Throws<InvalidOperationException>(() =>
                    new AsteriskApi("127.0.0.1", port, "cashier", "wrong").SendSMS("+79001234567", "1234", 1));
                Assert.Contains("Authentication failed", error.Message);
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void NoStationMeansNoVerification()
        {
            Assert.False(new Asterisk_Bl().GetAsteriskSettings().IsVerifyingEnabled);
        }

        [Fact]
        public void CompensatedDiscountsNeedProApteka()
        {
            // No AptekaInProapteka setting: the compensated-discount cache is not even read.
            Assert.False(CompensatedDiscount.CanShow());
        }
    }
}
