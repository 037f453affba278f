using System;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Право на операцию не подтверждено (отказ или ошибка при запросе права).
    /// </summary>
    public class OperationPermissionRequestException : Exception
    {
        public OperationPermissionRequestException(string message)
            : base(message)
        {
        }
    }
}
