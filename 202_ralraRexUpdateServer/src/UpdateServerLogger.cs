using System;

namespace ralraRex.UpdateServer
{
    /// <summary>
    /// Источник журнала для ucUpdateServerLog: текст, накопленный до показа, и каждая новая строка.
    /// Строки могут приходить не из потока окна.
    /// </summary>
    public abstract class UpdateServerLogger
    {
        public abstract string Messages { get; }

        public abstract event Action<string> Message;
    }
}
