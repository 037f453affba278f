/*
 * Drives the GTIN factories over a small KizDocument. The tests build requests for the state
 * system, read its answers back onto the document's items, and track when the document is
 * complete. The outer state of each code sits in the shared Kz.Cache.State, keyed by the
 * document's RequestId. A Kz.Async.RunInfinity check and a connection test of
 * SqlDatabaseExchangeInfoWriter are included alongside.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Linq;
using ralraRex.Kiz.DatabaseLayer;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Processes.BaseProcesses;
using ralraRex.Kiz.Processes.InvoiceProcess;
using ralraRex.Kiz.Processes.MovingProcess;
using Xunit;

namespace ralraRex.Kiz.Processes.Tests
{
    public class GTINFactoryTests
    {
        private const string Sgtin1 = "04601234567890ABCDEFGHIJKLM";
        private const string Sgtin2 = "04601234567890NOPQRSTUVWXYZ";
        private const string Sscc = "046012345678901234";

        private static KizDocument Document(params KizItem[] items)
        {
            // A new RequestId for each document keeps entries in the shared state cache from
            // crossing between tests.
            return new KizDocument { RequestId = Guid.NewGuid(), SubjectId = "S", ReceiverId = "R", DocNum = "1", Items = items };
        }

        [Fact]
        public void MovingRequestSendsBoxesBySsccAndSkipsCodesAlreadyMoved()
        {
            var doc = Document(new KizItem { GTIN_SGTIN = Sgtin1 }, new KizItem { GTIN_SGTIN = Sgtin2 }, new KizItem { SSCC = Sscc });
            var factory = new GTINMovingFactory(doc, EKizStateOuter.Connected, EKizStateOuter.Completed);
            // Marking Sgtin2 Completed under the document's RequestId, in its D form, makes the
            // request leave that code out.
            Kz.Cache.State.SetState(doc.RequestId.ToString("D"), Sgtin2, (int)EKizStateOuter.Completed);

            var request = factory.CreateRequest(doc);

            var details = request.move_places[0].order_details;
            // Item codes go in the sgtin list and box codes in the sscc list.
            Assert.Equal(new List<string> { Sgtin1 }, details.sgtin);
            Assert.Equal(new List<string> { Sscc }, details.sscc);
            // As the sender writes it for the state system: the documents root, no schema noise.
            var sent = XElement.Parse(Kz.Xml<KizXml>.AsString(request));
            Assert.Equal("documents", sent.Name.LocalName);
            Assert.Null(sent.Attribute(XNamespace.Xmlns + "xsi"));
            var place = sent.Element("move_place");
            Assert.Equal("1", (string)place.Element("doc_num"));
            Assert.Equal(Sgtin1, (string)place.Element("order_details").Element("sgtin"));
            Assert.Equal(Sscc, (string)place.Element("order_details").Element("sscc"));
            // Only the items actually put in the request get the document's RequestId; the skipped
            // one keeps Guid.Empty.
            Assert.Equal(doc.RequestId, doc.Items[0].REQUEST_ID);
            Assert.Equal(Guid.Empty, doc.Items[1].REQUEST_ID);

            Kz.Cache.State.SetState(doc.RequestId.ToString("D"), Sgtin1, (int)EKizStateOuter.Completed);
            Kz.Cache.State.SetState(doc.RequestId.ToString("D"), Sscc, (int)EKizStateOuter.Completed);
            // Once every code is Completed there is nothing left to send, and CreateRequest
            // returns null.
            Assert.Null(factory.CreateRequest(doc));
        }

        [Fact]
        public void LgotaDispatchNoticesAcceptCodesUntilTheDocumentIsComplete()
        {
            var listed = new KizItem { GTIN_SGTIN = Sgtin1 };
            var missing = new KizItem { GTIN_SGTIN = Sgtin2 };
            var doc = Document(listed, missing);
            var factory = new GTINDirectLgotaInvoiceNotificationFactory(doc, EKizOperation.LGOTA_SENT, EKizStateOuter.Connected, EKizStateOuter.Completed);

            // The first notice lists one code: it is accepted, the other one gets the note.
            var first = Notice(Sgtin1);
            // A notice that leaves the document incomplete returns the document itself.
            Assert.Same(doc, factory.GetResult(first, doc));
            Assert.Equal(EKizStateOuter.Completed, listed.StateOuter);
            Assert.Equal(string.Empty, listed.ERROR_OUTER_NOTE);
            Assert.Equal("Во входящих документах не обнаружено подтверждение КИЗ", missing.ERROR_OUTER_NOTE);

            // The same notice again counts nothing twice.
            factory.GetResult(first, doc);
            // Repeating the same notice, with the same document_id, leaves AcceptedCounter at 1.
            Assert.Equal(1, factory.AcceptedCounter);

            // A notice with the other code completes the document: the result is null.
            Assert.Null(factory.GetResult(Notice(Sgtin2), doc));
            Assert.True(factory.IsCompleted);
        }

        [Fact]
        public void LgotaCodeConfirmedInTwoNoticesCountsOnce()
        {
            var doc = Document(new KizItem { GTIN_SGTIN = Sgtin1 }, new KizItem { GTIN_SGTIN = Sgtin2 });
            var factory = new GTINDirectLgotaInvoiceNotificationFactory(doc, EKizOperation.LGOTA_SENT, EKizStateOuter.Connected, EKizStateOuter.Completed);

            factory.GetResult(Notice(Sgtin1), doc);
            // A second notice with a new document_id but the same code is not counted again, so
            // the document stays incomplete.
            Assert.Same(doc, factory.GetResult(Notice(Sgtin1), doc));
            Assert.False(factory.IsCompleted);
        }

        [Fact]
        public void MovingKizLoadCompletesWhenSomeCodesWereMovedBefore()
        {
            var last = new KizItem { GTIN_SGTIN = Sgtin2 };
            var doc = Document(new KizItem { GTIN_SGTIN = Sgtin1, StateOuter = EKizStateOuter.Completed }, last);
            var factory = new GTINMovingKizLoadFactory(doc, EKizStateOuter.Connected, EKizStateOuter.Completed);

            // The filter asks only for the code that is not yet Completed.
            Assert.Equal(Sgtin2, factory.CreateRequest(doc).filter.sgtin);
            factory.GetResult(new mark_sgtin_response { entries = new[] { new mark_sgtin { sgtin = Sgtin2 } } }, doc);

            // The one answered code completes the document, because the other code was Completed
            // beforehand.
            Assert.True(factory.IsCompleted);
            Assert.Equal(string.Empty, last.ERROR_OUTER_NOTE);
        }

        [Fact]
        public void RunInfinityGoesOnAfterTheWorkThrows()
        {
            var calls = 0;
            var again = new ManualResetEventSlim();
            Kz.Async.RunInfinity(10, new[] { 1 }, x =>
            {
                // Interlocked keeps the count correct if the work runs on another thread. Only the
                // first call throws.
                if (Interlocked.Increment(ref calls) == 1) throw new InvalidOperationException();
                again.Set();
            });
            // The event is set only by a later call, so passing shows the loop outlived the
            // exception. The wait is bounded at 5000 ms.
            Assert.True(again.Wait(5000));
        }

        private static state_dispatch_notification_header Notice(string sgtin)
        {
            var notice = new state_dispatch_notification_header { document_id = Guid.NewGuid() };
            notice.state_dispatch_notifications.Add(new state_dispatch_notification
            {
                order_details = new sgtin_sscc_list { sgtin = new List<string> { "", sgtin } }
            });
            return notice;
        }

        [Fact]
        public void ExchangeInfoWriterReportsAnUnusableConnectionAsFalse()
        {
            // A malformed connection string yields false rather than an exception.
            Assert.False(new SqlDatabaseExchangeInfoWriter("not a connection string").TestConnection());
        }
    }
}
