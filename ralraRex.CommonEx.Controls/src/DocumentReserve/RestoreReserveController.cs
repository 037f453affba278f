using System;

namespace ralraRex.CommonEx.DocumentReserve
{
    /// <summary>
    /// Запуск клиента: резерв правки, брошенный прошлым сеансом пользователя (клиент закрылся
    /// посреди правки документа), снимается, и дальше резерв ставится от имени этого
    /// пользователя.
    /// </summary>
    public class RestoreReserveController
    {
        private readonly DocumentReserve_BL bl;

        public RestoreReserveController()
            : this(new DocumentReserve_BL())
        {
        }

        public RestoreReserveController(DocumentReserve_BL bl)
        {
            this.bl = bl;
        }

        public void Restore(Guid idUserGlobal)
        {
            DocumentReserve_BL.UserGuid = idUserGlobal;
            if (idUserGlobal != Guid.Empty)
                bl.RestoreUserReserve(idUserGlobal);
        }
    }
}
