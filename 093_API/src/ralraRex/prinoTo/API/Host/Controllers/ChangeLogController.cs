/*
 * Accepts change-log records by HTTP POST and publishes each one to RabbitMQ through a writer. The
 * writer is built from a single shared configuration that is loaded once per process. Each request
 * opens and disposes its own writer and blocks until the write finishes or 30 seconds pass.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Web.Http;
using ralraRex.ChangeLog;
using ralraRex.ChangeLog.Models;
using ralraRex.ChangeLog.Rabbit;
using ralraRex.Rabbit.Configurations;
using NLog;

namespace ralraRex.prinoTo.API.Host.Controllers
{
    public class ChangeLogController : ApiController
    {
        private static readonly AppConfigRabbitConfiguration _configuration;
        private static readonly Logger Logger;

        /// <summary>
        /// Runs once before first use; if loading the "ChangeLog.Rabbit.Writer" configuration
        /// throws, the controller type cannot be initialized.
        /// </summary>
        static ChangeLogController()
        {
            Logger = LogManager.GetLogger("ralraRex.ChangeLog");

            _configuration = new AppConfigRabbitConfiguration("ChangeLog.Rabbit.Writer");
            _configuration.Load();

            Logger.Info("RabbitConfiguration loaded\r\nSource: {0}\r\nHost: {1}, Port: {2}, VirtualHost: {3}, ExchangeName: {4}, User: {5}", _configuration.Source, _configuration.Host,
                _configuration.Port, _configuration.VirtualHost, _configuration.ExchangeName, _configuration.User);
        }

        [HttpPost]
        public HttpResponseMessage Post([FromBody]LogRecord record)
        {
            try
            {
                using (var writer = new RabbitWriter(_configuration))
                {
                    // The same token bounds both the asynchronous write and the wait below.
                    var cancelSource = new CancellationTokenSource(TimeSpan.FromSeconds(30));

                    var task = writer.WriteAsync(record, cancelSource.Token);

                    task.Wait(cancelSource.Token);
                    if (task.Exception != null)
                        throw task.Exception;

                    if (task.IsCanceled)
                        throw new InvalidOperationException("RabbitMQ connect timeout");
                }

                return new HttpResponseMessage(System.Net.HttpStatusCode.OK);
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
                // Any failure, including a timeout, is logged and reported to the caller as status
                // 500 instead of being propagated.
                return new HttpResponseMessage(System.Net.HttpStatusCode.InternalServerError);
            }
        }
    }
}
