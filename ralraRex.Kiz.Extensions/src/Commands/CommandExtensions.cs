using System;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Kiz.Extensions.Commands
{
    /// <summary>
    /// Методы службы Kz.Cmd: отчет об ошибке команды и текст ошибки для пользователя.
    /// </summary>
    public static class CommandExtensions
    {
        /// <summary>Отчет об ошибке в JSON (для <see cref="CommandResponse.Report"/>).</summary>
        public static string Report(this Kz.ICmdExpander cmd, CommandTicket ticket)
        {
            return ticket == null ? null : GTINUtils.Write(Kz.Json, ticket);
        }

        /// <summary>Текст ошибки для пользователя; null - ошибки нет.</summary>
        public static string ErrorMessage(this Kz.ICmdExpander cmd, Exception error)
        {
            if (error == null)
                return null;

            var gtin = error as GTINException;
            if (gtin != null && !string.IsNullOrWhiteSpace(gtin.ErrorFriendly))
                return gtin.ErrorFriendly;

            var message = GTINUtils.ToError(error);
            return string.IsNullOrWhiteSpace(message) ? error.GetType().Name : message;
        }
    }
}
