using System;
using System.Collections.Generic;

namespace ralraRex.EDM.Common.Interfaces
{
    /// <summary>
    ///     Настройки Диадока; настройки пользователей по Id пользователя
    /// </summary>
    public interface IDiadocSettings
    {
        string ApiUrl { get; }
        string ClientId { get; }
        IDictionary<Guid, IDiadocUserSettings> UserSettings { get; }
    }
}
