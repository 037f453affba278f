namespace ralraRex.ARMCasher.AtolDriver_54FZ
{
    /// <summary>
    /// Результат команды драйвера ККМ (значение, возвращаемое методом драйвера).
    /// </summary>
    internal static class ResultCode
    {
        /// <summary>Команда выполнена.</summary>
        public const int Success = 0;
    }
}
