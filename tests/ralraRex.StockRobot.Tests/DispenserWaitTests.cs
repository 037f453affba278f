/*
 * Checks that a pick order sent to a robot which accepts the TCP connection but never replies ends
 * with a Timeout result, and that a second order then times out the same way instead of hanging.
 * RobotManager's static instance is swapped for one built without its constructor through
 * reflection, and is cleared in the finally block.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using ralraRex.StockRobot.Common.Data.Business;
using ralraRex.StockRobot.Common.Enum;
using ralraRex.StockRobot.Common.Interfaces;
using Xunit;

namespace ralraRex.StockRobot.Tests
{
    public class DispenserWaitTests
    {
        [Fact]
        public void PickOrderThatTheRobotNeverAnswersTimesOutAndCanBeSentAgain()
        {
            // The robot: a loopback listener that takes the connection and never answers.
            var robot = new TcpListener(IPAddress.Loopback, 0);
            robot.Start();
            // RobotManager's constructor reads the robot settings from the database; the pick only
            // asks it for the requester number.
            var instance = typeof(RobotManager).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic);
            instance.SetValue(null, FormatterServices.GetUninitializedObject(typeof(RobotManager)));
            try
            {
                var assembly = typeof(RobotSettings).Assembly;
                // The device type is created by name from the assembly that holds RobotSettings;
                // the port is the listener's own.
                var device = (IDevice)Activator.CreateInstance(assembly.GetType("ralraRex.StockRobot.Dispenser.DispenserDevice"),
                    new RobotSettings { UseIPAddress = true, IPAddress = "127.0.0.1", Port = ((IPEndPoint)robot.LocalEndpoint).Port, PickOrderTimeout = 300 });
                // Accepting once lets the device finish connecting, and disposing the client
                // closes the connection at the end.
                using (robot.AcceptTcpClient())
                {
                    var connected = device.GetType().GetField("_connected", BindingFlags.Instance | BindingFlags.NonPublic);
                    // The device connects on its own; the test waits up to 5000 ms for its private
                    // _connected flag.
                    Assert.True(SpinWait.SpinUntil(() => (bool)connected.GetValue(device), 5000));

                    var lot = (ILot)Activator.CreateInstance(assembly.GetType("ralraRex.StockRobot.Common.Data.Business.Lot"));
                    lot.GoodsCode = "4601234";
                    lot.Quantity = 1;
                    // A second attempt shows that the first timeout leaves the device ready to
                    // take another order.
                    for (int attempt = 0; attempt < 2; attempt++)
                    {
                        var pick = Task.Run(() =>
                        {
                            var picked = new List<ILot>();
                            return device.PickOrder(7, 1, new List<ILot> { lot }, ref picked, Guid.NewGuid());
                        });
                        // The 10000 ms bound makes a hanging order fail the test instead of
                        // blocking the run.
                        Assert.True(pick.Wait(10000));
                        Assert.Equal(PickOrderResultType.Timeout, pick.Result.ResultType);
                    }
                }
            }
            finally
            {
                instance.SetValue(null, null);
                robot.Stop();
            }
        }
    }
}
