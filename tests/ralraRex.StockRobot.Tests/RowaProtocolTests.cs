/*
 * Checks RowaSerialization against WaWi-framed XML dialogs. A read holding two messages is split
 * and parsed, an input request is answered with an ICommand that round-trips, and a completed pick
 * lists its records. Unknown dialogs, or a different root element, read as null. One test also
 * checks that a RowaDevice with no robot behind it reports a quantity that is not valid.
 */
using System;
using System.Linq;
using ralraRex.StockRobot.Common.Data.Business;
using ralraRex.StockRobot.Common.Enum;
using ralraRex.StockRobot.Common.Interfaces;
using ralraRex.StockRobot.Rowa.Commands;
using ralraRex.StockRobot.Rowa.Messages;
using ralraRex.StockRobot.Utils;
using Xunit;

namespace ralraRex.StockRobot.Tests
{
    public class RowaProtocolTests
    {
        // What RowaDevice.OnDataReaded does with one read: cut at <WaWi>, put the tag back, parse.
        private static object[] Read(string data)
        {
            // Each piece has lost its opening tag in the split and is cut just after its closing
            // tag: the IndexOf of the closing tag plus that tag's 7 characters. The Length filter
            // drops pieces of one character or less.
            return data.Split(new[] { "<WaWi>" }, StringSplitOptions.RemoveEmptyEntries)
                .Where(piece => piece.Length > 1)
                .Select(piece => RowaSerialization.Deserialize("<WaWi>" + piece.Substring(0, "</WaWi>".Length + piece.IndexOf("</WaWi>", StringComparison.Ordinal))))
                .ToArray();
        }

        [Fact]
        public void InputRequestIsAnsweredWithAnICommandTheDeviceCanReadBack()
        {
            var read = Read("<WaWi><IMsg RequesterNumber=\"5\" DeliveryNumber=\"Д123\" BarCode=\"4601234\" Quantity=\"1\" Date=\"2027-05-31\" State=\"0\" /></WaWi>"
                            + "<WaWi><SMsg RequesterNumber=\"5\" State=\"6\" /></WaWi>");

            var request = Assert.IsType<IMessage>(read[0]);
            Assert.Equal(IMessageState.StockInputRequestNewDelivery, request.State);
            Assert.Equal(new DateTime(2027, 5, 31), request.ExpiryDate);
            Assert.Equal(SMessageState.QueueFull, Assert.IsType<SMessage>(read[1]).State);

            // Building the ICommand from the request carries over its requester number, delivery
            // number and date, which the read-back confirms.
            var answer = new ICommand(request) { State = ICommandState.ArticleHasToGoToRefrigeratedUnit, Text = "Разместить в холодильнике" };
            var text = RowaSerialization.Serialize(answer);
            // RowaDeviceBL.SavePickedOrders keeps a text only when it splits into two pieces at <WaWi>
            Assert.Equal(2, text.Split(new[] { "<WaWi>" }, StringSplitOptions.RemoveEmptyEntries).Length);

            var back = Assert.IsType<ICommand>(RowaSerialization.Deserialize(text));
            Assert.Equal(5, back.RequesterNumber);
            Assert.Equal("Д123", back.DeliveryNumber);
            Assert.Equal(ICommandState.ArticleHasToGoToRefrigeratedUnit, back.State);
            Assert.Equal("Разместить в холодильнике", back.Text);
            Assert.Equal(new DateTime(2027, 5, 31), back.Date);
        }

        [Fact]
        public void CompletedPickOrderCarriesItsPacks()
        {
            var message = Assert.IsType<AMessage>(RowaSerialization.Deserialize(
                "<WaWi><AMsg RequesterNumber=\"2\" OrderNumber=\"17\" OutputNumber=\"1\" OrderState=\"4\">"
                + "<Record BatchNumber=\"00000042\" ExternalIdCode=\"2000000000017\" Quantity=\"2\" />"
                + "<Record BatchNumber=\"00000043\" ExternalIdCode=\"2000000000024\" Quantity=\"1\" /></AMsg></WaWi>"));

            Assert.Equal(AMessageState.OrderCompleted, message.OrderState);
            Assert.Equal(17, message.OrderNumber);
            // The records come back in document order.
            Assert.Equal(new[] { 2, 1 }, message.Records.Select(r => r.Quantity));
            Assert.Equal("2000000000024", message.Records[1].ExternalIdCode);
        }

        [Fact]
        public void QuantityAskedOfAnUnconnectedRobotIsNotValid()
        {
            var assembly = typeof(RobotSettings).Assembly;
            // Nothing listens on loopback port 1, so the device never connects.
            var device = (IDevice)Activator.CreateInstance(assembly.GetType("ralraRex.StockRobot.RowaDevice"), new RobotSettings { UseIPAddress = true, IPAddress = "127.0.0.1", Port = 1 });
            var lot = (ILot)Activator.CreateInstance(assembly.GetType("ralraRex.StockRobot.Common.Data.Business.Lot"));
            Assert.NotEqual(QuantityResultType.Valid, device.GetQuantity(lot).ResultType);
        }

        [Fact]
        public void UnknownDialogReadsAsNull()
        {
            // An unknown dialog element and a root other than WaWi both give null rather than an
            // exception.
            Assert.Null(RowaSerialization.Deserialize("<WaWi><XMsg RequesterNumber=\"1\" /></WaWi>"));
            Assert.Null(RowaSerialization.Deserialize("<Other><SMsg RequesterNumber=\"1\" /></Other>"));
        }
    }
}
