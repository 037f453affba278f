using System;

namespace ralraRex.Request.Client
{
    /// <summary>
    /// Аргументы запроса фильтра: обработчик задаёт отбор заявок в Filter.
    /// </summary>
    public class RequestFilterNeededEventArgs : EventArgs
    {
        public RequestFilter Filter { get; set; }
    }
}
