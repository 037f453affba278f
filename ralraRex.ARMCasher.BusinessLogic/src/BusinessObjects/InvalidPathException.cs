using System;

namespace ralraRex.ARMCasher.BusinessObjects
{
    /// <summary>
    /// Не найден файл, путь к которому задан в настройках кассы (например, библиотека терминала
    /// Сбербанка Pilot_nt.dll): операцию нельзя провести, пока настройка не исправлена.
    /// </summary>
    public class InvalidPathException : Exception
    {
        public InvalidPathException(string message)
            : base(message)
        {
        }
    }
}
