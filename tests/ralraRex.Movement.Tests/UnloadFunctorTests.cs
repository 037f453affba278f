using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using ralraRex.Movement.BusinessObjects;
using ralraRex.Movement.Server.RobotBl;
using ralraRex.StockRobot;
using ralraRex.StockRobot.Common.Events;
using Xunit;

namespace ralraRex.Movement.Tests
{
    /// <summary>
    /// The robot unload run before a movement is posted: an unload that sends no pick leaves no
    /// handler on the robot's pick-complete event.
    /// </summary>
    public class UnloadFunctorTests
    {
        [Fact]
        public void UnloadWithNoRobotsLeavesNoHandlerOnThePickCompleteEvent()
        {
            // RobotManager reads its robots from SQL Server; the test gives it one with no robots.
            FieldInfo manager = typeof(RobotManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);
            object saved = manager.GetValue(null);
            manager.SetValue(null, FormatterServices.GetUninitializedObject(typeof(RobotManager)));
            try
            {
                var functor = new MovementUnloadFunctor();
                Assert.True(functor.UnloadFromRobot(new MOVEMENT(), false, null));

                var handlers = (Delegate)typeof(StockRobotEvents)
                    .GetField("StockRobotPickCompleteEvent", BindingFlags.NonPublic | BindingFlags.Instance)
                    .GetValue(StockRobotEvents.Instance);
                Assert.DoesNotContain(functor, handlers == null ? new object[0] : handlers.GetInvocationList().Select(h => h.Target));
            }
            finally
            {
                manager.SetValue(null, saved);
            }
        }
    }
}
