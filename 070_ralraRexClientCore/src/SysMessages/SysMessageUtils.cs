using System;
using ralraRex.BusinessObjects;
using ralraRex.CommonEx;

namespace ralraRex.Client.Core.SysMessages
{
    /// <summary>
    /// Утилиты для работы с системными сообщениями на клиенте
    /// </summary>
    public static class SysMessageUtils
    {
        #region Public methods

        /// <summary>
        /// Обновляет локальный кэш значения системного сообщения
        /// </summary>
        public static void UpdateLocalCacheValue(SYS_MESSAGE sysMessage)
        {
            // The check runs before anything is read from the message, so a null argument fails
            // here with its name rather than later inside the cache update.
            if (sysMessage == null)
            {
                throw new ArgumentNullException("sysMessage");
            }
            // The cache is keyed by CODE, so only the text stored under this message's code is
            // replaced.
            SysMessage.UpdateLocalCacheValue(sysMessage.CODE, sysMessage.VALUE);
        }

        #endregion
    }
}
