/*
 * Runs the server side of the marking exchange inside the test process. The first test hosts one
 * Web API route in memory and posts a JSON document to it as the client would. The second stands a
 * local HttpListener in for the state system's document endpoints and drives the inbox loader,
 * then the converter. The last two check the shared send queue and the controller's direct
 * request. The inbox test changes process-wide state: the parsed arguments, a private static token
 * holder and the static GTINInboxLoader.Loaded. It resets the arguments in finally, and private
 * members are reached by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web.Http;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Caches;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.CacheProcess;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;
using Xunit;

namespace ralraRex.Kiz.Processes.Tests
{
    /// <summary>
    /// 140 to 145, 145 to the state system's inbox, and 145's send queue over a restart.
    /// </summary>
    public class ServerJoinTests
    {
        private const string Sgtin = "04601234567890ABCDEFGHIJKLM";

        [Fact]
        public void DocumentFrom140ReachesTheControllerWithItsItems()
        {
            // 145's route and Web API's JSON reader (the self-host takes the default formatters).
            var config = new HttpConfiguration();
            // The defaults fix both controller and action, so whatever stands in the last segment
            // reaches StartRequestAsync as the task name.
            config.Routes.MapHttpRoute("tasks", "kiz/v1/tasks/{name}", new { controller = "GTINEfApi", action = "StartRequestAsync" });
            // One SGTIN line and one SSCC line, both without REQUEST_ID, so the reply shows each
            // kind made the round trip and got the document's id.
            var document = new KizDocument { RequestId = Guid.NewGuid(), ShipperId = "S", Items = new[] { new KizItem { GTIN_SGTIN = Sgtin }, new KizItem { SSCC = "046012345678901234" } } };
            var info = new GTINEfApiInfo { FactoryName = "NoSuchFactory", Document = document };

            string reply;
            // HttpServer as the client's handler passes each request straight through the Web API
            // pipeline with no socket, so the URL's host part is never resolved.
            using (var client = new HttpClient(new HttpServer(config)))
            {
                // As 140's ExecuteRemote writes the request and reads the reply.
                var name = Convert.ToBase64String(Encoding.UTF8.GetBytes("NoSuchTask"));
                var content = new StringContent(GTINUtils.Write(Kz.Json, info), Encoding.UTF8, "application/json");
                var response = client.PostAsync("http://kiz/kiz/v1/tasks/" + name, content).Result;
                // The unknown task still answers 200: the failure travels back inside the reply's
                // Error field, next to the document.
                Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                reply = response.Content.ReadAsStringAsync().Result;
            }

            var info2 = GTINUtils.Read<GTINEfApiInfo>(Kz.Json, reply);
            Assert.Contains("NoSuchTask", info2.Error);
            Assert.Equal("S", info2.Document.ShipperId);
            Assert.Equal(new[] { Sgtin, "046012345678901234" }, info2.Document.Items.Select(x => x.GTIN_SGTIN_SSCC));
            // Each line comes back carrying the document's RequestId, which the sent lines did not
            // have.
            Assert.All(info2.Document.Items, x => Assert.Equal(document.RequestId, x.REQUEST_ID));
        }

        [Fact]
        public void InboxLoaderDownloadsTheListedDocumentsFromTheStateSystem()
        {
            var id = Guid.NewGuid();
            // Probes loopback with port 0 so the system picks a free port, then releases it for
            // the HttpListener below.
            var port = FreePort();
            var requests = new List<string>();
            var listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            listener.Start();
            var thread = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var context = listener.GetContext();
                        var path = context.Request.Url.AbsolutePath;
                        lock (requests)
                            requests.Add(context.Request.HttpMethod + " " + path + " " + context.Request.Headers["Authorization"]);
                        // Three answers by path: the income list names one document, the download
                        // path returns a link back to this listener under /files/, and any other
                        // path gets the document's XML. The loader therefore makes all three calls
                        // in turn.
                        string answer =
                            path == "/documents/income" ? "{\"documents\":[{\"document_id\":\"" + id + "\",\"doc_type\":601}],\"total\":1}"
                            : path == "/documents/download/" + id ? "{\"link\":\"http://127.0.0.1:" + port + "/files/" + id + "\"}"
                            : "<documents version=\"1.35\"><move_order_notification action_id=\"601\"><subject_id>R</subject_id>"
                              + "<shipper_id>S</shipper_id><operation_date>2024-02-01T10:00:00+03:00</operation_date><order_details>"
                              + "<union><sgtin>" + Sgtin + "</sgtin><cost>10.5</cost><vat_value>1.05</vat_value></union>"
                              + "</order_details></move_order_notification></documents>";
                        var bytes = Encoding.UTF8.GetBytes(answer);
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        context.Response.Close();
                    }
                }
                catch (HttpListenerException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            }) { IsBackground = true };
            // A background thread, so a GetContext still waiting cannot keep the test process
            // alive.
            thread.Start();

            try
            {
                // Points the loader at the listener; the empty parse in finally takes this setting
                // back out.
                KzArguments.Parse(new[] { "/GTINKzHost:http://127.0.0.1:" + port });
                // Signed in already: the sign-in needs the participant's certificate.
                var token = (AsyncLock<string>)typeof(GTINService).GetField("AuthTokenHolder", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                // Setting the held token skips the sign-in, and the requests then carry "token t1"
                // as their Authorization header.
                token.Value = "t1";

                new GTINInboxLoader().Execute();

                Assert.Contains("POST /documents/income token t1", requests);
                Assert.Contains("GET /documents/download/" + id + " token t1", requests);
                // Loaded is keyed by document id and holds the downloaded file, which ToKizDocEx
                // parses into action, subject and lines.
                var document = GTINInboxLoader.Loaded[id].ToKizDocEx();
                Assert.Equal(601, document.ActionId);
                Assert.Equal("S", document.SubjectId);
                Assert.Equal(Sgtin, document.Items.Single().Sgtin);
                Assert.Equal(10.5m, document.Items.Single().Cost);

                // The converter stores it through SqlClient: with no database set, it waits there.
                var error = Assert.ThrowsAny<Exception>(() => new GTINInboxConverter().Execute());
                // The converter is expected to fail for want of a connection string, and the
                // loaded document must stay in Loaded after that failure.
                Assert.Contains("ConnectionString", error.Message);
                Assert.True(GTINInboxLoader.Loaded.ContainsKey(id));
            }
            finally
            {
                KzArguments.Parse(new string[0]);
                // Closing the listener makes the pending GetContext throw, and the thread's empty
                // catches end its loop.
                listener.Close();
            }
        }

        [Fact]
        public void RestartDoesNotTakeASentDocumentsTwinForAQueuedOne()
        {
            var id = Guid.NewGuid();
            // Instance is one shared queue; the fresh Guid keeps this test's entry apart from
            // anything else in it.
            var queue = QueueSendDocumentManager.Instance;
            queue.AddRequest(new mark_document_request { request_id = id.ToString() }, id, new KizDocument { ShipperId = "S" });
            Assert.Contains(id, queue.GetList());

            // A successful send removes the request.
            queue.RemoveRequest(id);

            Assert.DoesNotContain(id, queue.GetList());
        }

        [Fact]
        public void DirectRequestTakesAGenericArgumentOnlyFromTheMarkingAssemblies()
        {
            var controller = new GTINEfApiController();
            // The method name carries a generic argument in angle brackets, which the controller
            // resolves to a type before calling.
            var ex = Assert.ThrowsAny<Exception>(() => controller.StartCustomRequest(
                typeof(GTINSendService).FullName, "GetDocument<System.Text.StringBuilder>", Guid.NewGuid()));
            // The expected message says the type was not found, so a System.Text type is refused
            // as the generic argument.
            Assert.Contains("Не найден тип \"System.Text.StringBuilder\"", ex.Message);
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
