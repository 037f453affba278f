/*
 * Factory that packs a typed request into a CommandRequest and wraps it in a CmdWork<TResult>
 * ready to execute.
 */
using System;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Commands;

namespace ralraRex.Kiz.Extensions.Works
{
    /// <summary>
    /// Создание работы для выполнения команды <c>TCommand</c> с параметром <typeparamref name="TRequest"/>.
    /// </summary>
    public static class CmdWork<TResult, TRequest>
    {
        public static CmdWork<TResult> Op<TCommand>(TRequest request) where TCommand : ICommand
        {
            // TCommand and TRequest travel only as full type names. The request is serialized now,
            // so later changes to it are not sent, and each call gets a new 32-digit session id.
            return new CmdWork<TResult>(new CommandRequest
            {
                Session = Guid.NewGuid().ToString("N"),
                Command = typeof(TCommand).FullName,
                Parameter = typeof(TRequest).FullName,
                Data = GTINUtils.Write(Kz.Json, request)
            });
        }
    }
}
