/*
 * Turns an exception into a report: Message is the text for the user and Details holds the full
 * exception text. ToString puts them on separate lines, or gives Message alone when Details is
 * blank.
 */
using System;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Kiz.Extensions.Commands
{
    /// <summary>
    /// Отчет о выполнении команды: текст ошибки для пользователя и подробности для разработчика.
    /// </summary>
    public class CommandTicket
    {
        public bool IsError { get; set; }

        public string Message { get; set; }

        public string Details { get; set; }

        /// <summary>Отчет об ошибке выполнения.</summary>
        public static CommandTicket Error(Exception exception)
        {
            var gtin = exception as GTINException;
            // A GTINException with a non-blank ErrorFriendly supplies the message. Any other
            // exception, including one whose friendly text is blank, goes through
            // GTINUtils.ToError.
            return new CommandTicket
            {
                IsError = true,
                Message = gtin != null && !string.IsNullOrWhiteSpace(gtin.ErrorFriendly) ? gtin.ErrorFriendly : GTINUtils.ToError(exception),
                Details = exception == null ? null : exception.ToString()
            };
        }

        public override string ToString()
        {
            return string.IsNullOrWhiteSpace(Details) ? Message : Message + Environment.NewLine + Details;
        }
    }
}
