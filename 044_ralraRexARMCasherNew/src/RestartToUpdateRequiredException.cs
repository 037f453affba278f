using System;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// На сервере новая версия программы: для работы с сервером программу нужно перезапустить и
    /// обновить.
    /// </summary>
    public class RestartToUpdateRequiredException : Exception
    {
        public RestartToUpdateRequiredException()
            : base("Доступна новая версия программы. Перезапустите программу для обновления.")
        {
        }
    }
}
