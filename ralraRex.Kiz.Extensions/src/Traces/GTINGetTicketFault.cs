using System;

namespace ralraRex.Kiz.Extensions.Traces
{
    /// <summary>
    /// Не удалось получить квитанцию по документу.
    /// </summary>
    public class GTINGetTicketFault : GTINFault
    {
        public GTINGetTicketFault(Guid documentId)
            : base(string.Format("Не удалось получить квитанцию по документу {0} из ГИС \"Маркировка\"", documentId))
        {
        }
    }
}
