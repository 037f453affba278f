/*
 * Posts a prepared CommandRequest with the client certificate, reads a CommandResponse, and turns
 * a non-empty report into an exception. Any failure ends up in Error instead of being thrown.
 */
using System;
using System.Net;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Commands;

namespace ralraRex.Kiz.Extensions.Works
{
    /// <summary>
    /// Выполнение команды в сервисе eF (адрес - Kz.Config.EfUrl + "/kiz/v1/cmd", сертификат клиента
    /// Kz.Cert.Self). Ошибка команды не прерывает последовательность: она доступна в <see cref="Work.Error"/>.
    /// </summary>
    public class CmdWork<T> : Work<T>
    {
        /// <summary>Путь команд сервиса eF.</summary>
        public const string CommandPath = "/kiz/v1/cmd";

        readonly CommandRequest _request;

        /// <summary>
        /// Being internal, instances come from CmdWork&lt;TResult, TRequest&gt;.Op inside this
        /// assembly.
        /// </summary>
        internal CmdWork(CommandRequest request)
        {
            _request = request;
        }

        protected override void OnExecute()
        {
            // Cleared first so that a failed run never leaves a previous result behind.
            Result = default(T);
            try
            {
                var text = new KzRestRequest(Kz.Config.EfUrl + CommandPath)
                    .Header(HttpRequestHeader.ContentType, "application/json")
                    .Certificate(Kz.Cert.Self)
                    .Content(GTINUtils.Write(Kz.Json, _request))
                    .Send("POST");
                var response = GTINUtils.Read<CommandResponse>(Kz.Json, text);
                if (response == null)
                    throw new GTINException("Сервис не вернул ответ на команду");

                if (!string.IsNullOrWhiteSpace(response.Report))
                {
                    var ticket = GTINUtils.Read<CommandTicket>(Kz.Json, response.Report);
                    // If the report parses as a CommandTicket, its Message becomes both the
                    // exception message and ErrorFriendly. Otherwise the raw report text is the
                    // message and ErrorFriendly stays null.
                    throw new GTINException(ticket == null ? response.Report : ticket.Message) { ErrorFriendly = ticket == null ? null : ticket.Message };
                }

                // Reached only when the report is empty or whitespace.
                Result = GTINUtils.Read<T>(Kz.Json, response.Result);
            }
            catch (Exception exception)
            {
                // Catches everything, including the exceptions thrown above, so callers must check
                // Error; in that case Result is left at its default.
                Error = exception;
            }
        }
    }
}
