/*
 * Checks that a cheque printed through the KKM driver event reaches the business-logic ChequePrint
 * event. The adapter is attached once for the class, and the test subscribes its own handler and
 * raises the driver event twice. It always unsubscribes, so the shared Instance keeps no handler
 * from this test.
 */
using System;
using ralraRex.ARMCasher.BusinessLogic.Events;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew;
using ralraRex.KKMWrapper;
using Xunit;

namespace ralraRex.ARMCasher.Tests
{
    public class KkmEventsAdapterTests
    {
        static KkmEventsAdapterTests()
        {
            // The program attaches the adapter once at start-up; it has no detach.
            EventKkmDriverToBlEventsAdapter.Attach();
        }

        [Fact]
        public void ChequePrintedByDriverReachesBusinessEvents()
        {
            var cheque = new CHEQUE();
            CHEQUE printed = null;
            EventHandler<ChequePrintEvent> handler = (sender, e) => printed = e.Item;
            BusinessLogicEvents.Instance.ChequePrint += handler;
            try
            {
                EventKkmDriver.OnChequePrint(this, new KKM_CHEQUE(cheque, "Cash", true, 0, DateTime.Now, false, null, null));
                Assert.Same(cheque, printed);
                // A driver cheque with no CHEQUE must make the adapter throw exactly Exception;
                // Assert.Throws fails on a subclass.
                Assert.Throws<Exception>(() => EventKkmDriver.OnChequePrint(this, new KKM_CHEQUE(null, "Cash", true, 0, DateTime.Now, false, null, null)));
            }
            finally
            {
                BusinessLogicEvents.Instance.ChequePrint -= handler;
            }
        }
    }
}
