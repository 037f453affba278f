using System.IO.Ports;
using System.Reflection;
using System.Runtime.Serialization;
using ralraRex.ARMCasher.Drivers.CustomerDisplay;
using Xunit;

namespace ralraRex.ARMCasherNew.Tests
{
    /// <summary>
    /// The serial customer display (a positive customerDisplayPort): CustomerDisplayFactory creates it
    /// on COMn, then calls Init with the configured rate and parity. No serial device here, so the
    /// display is given an unopened port in place of the one its constructor opens.
    /// </summary>
    public class CustomerDisplayTests
    {
        [Fact]
        public void SerialDisplayRunsAtTheConfiguredRateAndParity()
        {
            var display = (DirectCustomerDisplay)FormatterServices.GetUninitializedObject(typeof(DirectCustomerDisplay));
            var port = new SerialPort("COM3");
            typeof(DirectCustomerDisplay).GetField("_serialPort", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(display, port);

            display.Init(3, 0, 19200, 2);

            Assert.Equal(19200, port.BaudRate);
            Assert.Equal(Parity.Even, port.Parity);
        }
    }
}
