/*
 * Reads and writes messages of three device protocols through their static serialization classes.
 * The first protocol is XML whose method attribute selects the message class, giving null when
 * none matches. The second is fixed-width text, where one read may hold several length-prefixed
 * frames. The third is a pick answer that survives a serialize and deserialize round trip. Every
 * test builds the wire text or the object inline and checks the parsed fields.
 */
using System;
using ralraRex.StockRobot.Common.Enum;
using ralraRex.StockRobot.Consis.Commands;
using ralraRex.StockRobot.Consis.Messages;
using ralraRex.StockRobot.Dispenser.Messages;
using ralraRex.StockRobot.Newico.Commands;
using ralraRex.StockRobot.Newico.Messages;
using ralraRex.StockRobot.Utils;
using Xunit;

namespace ralraRex.StockRobot.Tests
{
    public class DeviceProtocolTests
    {
        [Fact]
        public void NewicoAnswerIsReadByItsMethod()
        {
            var id = Guid.NewGuid();
            // Each child element fills the property of the same name, so the TransactionID text
            // parses back to the Guid that was put in.
            var message = Assert.IsType<Newico.Messages.AMessage>(NewicoSerialization.Deserialize(
                "<Fixuapi version=\"1.0\" method=\"ProductOrderResponse\"><RequesterNumber>3</RequesterNumber><TransactionID>" + id
                + "</TransactionID><Barcode>4601234</Barcode><Quantity>2</Quantity><StatusCode>200</StatusCode></Fixuapi>"));
            Assert.Equal(3, message.RequesterNumber);
            Assert.Equal(id, message.TransactionID);
            Assert.Equal((int)EState.OK, message.StatusCode);

            // An unknown method gives null rather than an exception, so callers must check the
            // result.
            Assert.Null(NewicoSerialization.Deserialize("<Fixuapi version=\"1.0\" method=\"NoSuchMethod\" />"));

            // the text saved to the database has no declaration
            var text = NewicoSerialization.Serialize(new SCommand { RequesterNumber = 3 }, true);
            Assert.StartsWith("<Fixuapi ", text);
            Assert.Contains("method=\"CheckConnectionRequest\"", text);
        }

        [Fact]
        public void ConsisReadSplitsFramesAndStatusCommandIsFramed()
        {
            // header: channel, counter, "00", payload length; payload 's', requester, state, text length, text
            var dialogs = ConsisSerialization.Deserialize("1000001000012s00100003abc" + "1000002000011s00106002xy");
            Assert.Equal(2, dialogs.Count);
            var first = Assert.IsType<SMessageConsis>(dialogs[0]);
            Assert.Equal(1, first.RequesterNumber);
            Assert.Equal(SMessageState.Ready, first.State);
            Assert.Equal("abc", first.Text);
            Assert.Equal(SMessageState.QueueFull, ((SMessageConsis)dialogs[1]).State);

            // The same layout written back: counter 7 becomes "000007", and the 4-character
            // payload "S012" carries requester 12.
            Assert.Equal("1000007000004S012", ConsisSerialization.Serialize(7, new SCommandConsis { RequesterNumber = 12 }, "uid"));
        }

        [Fact]
        public void ConsisInputRequestKeepsItsExpiryDateForTheAnswer()
        {
            // payload 'i': order, requester, batch, 20 blanks, quantity, expiry ddMMyy, state, article, barcode
            var payload = "i00000042005" + "R123".PadRight(12) + new string(' ', 20) + "00003" + "311227" + "00"
                          + "4601234567890".PadRight(30) + "4601234567890".PadRight(20);
            // This payload is 107 characters long, so the header's length field reads "0107".
            var request = Assert.IsType<IMessageConsis>(Assert.Single(
                ConsisSerialization.Deserialize("100000100" + payload.Length.ToString("D4") + payload)));
            // The six-character ddMMyy field becomes a DateTime here, and the answer's Date gives
            // back the same six characters.
            Assert.Equal(new DateTime(2027, 12, 31), request.ExpiryDate);

            // the device answers with an ICommandConsis built from the request
            Assert.Equal("311227", new ICommandConsis(request).Date);
        }

        [Fact]
        public void DispenserPickAnswerRoundTrips()
        {
            var message = new AMessageDispenser { RequesterNumber = 4, OrderNumber = 9, OrderState = AMessageState.Canceled };
            message.Records.Add(new AMessageRecordDispenser { Barcode = "4601234", Quantity = 3 });

            var back = Assert.IsType<AMessageDispenser>(DispenserSerialization.Deserialize(DispenserSerialization.Serialize(message)));
            Assert.Equal(4, back.RequesterNumber);
            Assert.Equal(AMessageState.Canceled, back.OrderState);
            Assert.Equal(3, back.Records[0].Quantity);
        }
    }
}
