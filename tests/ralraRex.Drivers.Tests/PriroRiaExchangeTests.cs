/*
 * Checks both halves of the driver exchange. ArmRequest.ToString nests the request data as pa
 * elements carrying number and type attributes. CompressedProtocol builds a packet that its own
 * ParseResponse accepts, and rejects once one character changes.
 */
using ralraRex.ARMCasher.VelvoNia._2;
using ralraRex.ARMCasher.VelvoNia._2.Data.Request;
using Xunit;

namespace ralraRex.Drivers.Tests
{
    /// <summary>
    /// The PriroRia drivers (033, 034) write each command as an ArmRequest whose data travel as a
    /// tree of fiscal tags, and send receipts compressed.
    /// </summary>
    public class PriroRiaExchangeTests
    {
        [Fact]
        public void RequestDataTravelAsFiscalTags()
        {
            // The barcode becomes a parent pa with its code as a child element. The fraction
            // becomes two sibling pa elements, numerator first, then denominator.
            var request = new ArmRequest<ArmCheckMarkingCodeRequestData>("76")
            {
                RequestDataObject = new ArmCheckMarkingCodeRequestData
                {
                    Barcode = new Barcode { Code_1302 = "34363031" },
                    FractionalQuantity = new FractionalQuantity { Nominator = 1, Denominator = 4 }
                }
            };

            string xml = request.ToString();

            Assert.Contains("<pa n=\"1163\" t=\"7\">", xml);
            Assert.Contains("<pa n=\"1302\" t=\"1\">34363031</pa></pa>", xml);
            Assert.Contains("<pa n=\"1293\" t=\"4\">1</pa><pa n=\"1294\" t=\"4\">4</pa>", xml);
        }

        [Fact]
        public void CompressedPacketIsReadBackAndChecked()
        {
            var protocol = new CompressedProtocol();
            const string document = "<ArmRequest><RequestBody /></ArmRequest>";
            // CreateRequest and ParseResponse use the same packet format, so a packet built here
            // can be parsed straight back.
            string packet = protocol.CreateRequest(document);
            string result;

            // the length the verifier waits for: header, payload, hash (hex digits)
            Assert.True(CompressedProtocol.HeaderRecieved(packet));
            // Each payload byte is counted as two hex digits. A payload size of 20, for example,
            // gives 70 + 40 + 32 = 142 characters.
            Assert.Equal(70 + CompressedProtocol.GetPayloadSize(packet) * 2 + 32, packet.Length);
            Assert.True(protocol.ParseResponse(packet, out result));
            Assert.Equal(document, result);

            // The last character lies in the trailing 32-digit hash, so swapping 0 and 1 there
            // breaks the check and ParseResponse returns false.
            string damaged = packet.Substring(0, packet.Length - 1) + (packet.EndsWith("0") ? "1" : "0");
            Assert.False(protocol.ParseResponse(damaged, out result));
        }
    }
}
