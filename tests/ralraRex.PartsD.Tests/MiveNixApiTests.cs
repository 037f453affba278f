/*
 * Runs a real HttpListener on a free loopback port and answers one request with a canned status
 * and body. The test drives MiveNixApi against it and inspects what the client sent. On status 200
 * the JSON answer is parsed into a Response. On status 500 the client throws a WebException that
 * carries the answer body.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ralraRex.OnlineTerminal.MiveNix;
using Xunit;

namespace ralraRex.PartsD.Tests
{
    public class MiveNixApiTests
    {
        /// <summary>
        /// Binding to port 0 lets the OS choose a free port. The listener is stopped and only the
        /// port number is kept, in a prefix an HttpListener can register.
        /// </summary>
        internal static string FreePrefix()
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return string.Format("http://localhost:{0}/", port);
        }

        /// <summary>
        /// Answers one request with the given status and body; returns what the client sent.
        /// </summary>
        internal static Task<string[]> ServeOnce(HttpListener listener, int status, string body)
        {
            return Task.Run(() =>
            {
                // GetContext blocks until the client's request arrives, which is why the server
                // runs on Task.Run and is started before the client call.
                HttpListenerContext context = listener.GetContext();
                string sent;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    sent = reader.ReadToEnd();
                // Callers read this array by position: 0 is the HTTP method, 1 the Authorization
                // header, 2 the request body, 3 the X-Authorization header and 4 the raw URL.
                var seen = new[] { context.Request.HttpMethod, context.Request.Headers["Authorization"], sent, context.Request.Headers["X-Authorization"], context.Request.RawUrl };
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = status;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                // Closing the response sends the status and body to the waiting client.
                context.Response.Close();
                return seen;
            });
        }

        private static MiveNixSettings Settings(string prefix)
        {
            // The capture URL points at the test listener. Token T1 is expected to arrive as
            // "Bearer T1".
            return new MiveNixSettings { Token = "T1", UrlCapture = prefix + "capture", TimeOutInSeconds = 10 };
        }

        private static Order Order()
        {
            // The second OrderData argument is expected to appear in the JSON body as store_name.
            return new Order { data = new OrderData("ООО", "Аптека 1") { id_internet_order_global = "42" } };
        }

        [Fact]
        public void CaptureSendsOrderWithTokenAndReadsAnswer()
        {
            string prefix = FreePrefix();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(prefix);
                listener.Start();
                var served = ServeOnce(listener, 200, "{\"id_internet_order_global\":\"42\",\"error_code\":\"0\",\"online_cheque\":1}");

                Response response = new MiveNixApi(Settings(prefix)).SendRequestAndGetResponse<CaptureOrderRequest>(Order());

                Assert.Equal("0", response.error_code);
                Assert.Equal(1L, response.online_cheque);
                // served.Result waits for the server task, so the captured request is complete
                // before it is inspected.
                Assert.Equal("PUT", served.Result[0]);
                Assert.Equal("Bearer T1", served.Result[1]);
                Assert.Contains("\"store_name\":\"Аптека 1\"", served.Result[2]);
            }
        }

        [Fact]
        public void ErrorAnswerBodyTravelsWithTheException()
        {
            string prefix = FreePrefix();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(prefix);
                listener.Start();
                var served = ServeOnce(listener, 500, "{\"error_message\":\"нет заказа\"}");

                var ex = Assert.Throws<WebException>(() =>
                    new MiveNixApi(Settings(prefix)).SendRequestAndGetResponse<CaptureOrderRequest>(Order()));
                // Waiting for the server task makes sure it has finished before the listener is
                // disposed.
                served.Wait();

                // The 500 answer's body must be attached to the exception under the
                // GetResponseError key.
                Assert.Contains("нет заказа", (string)ex.Data["GetResponseError"]);
            }
        }
    }
}
