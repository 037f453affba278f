/*
 * Connection settings for the operator: the service URL, optional extended logging to a path, an
 * optional proxy with its credentials, and per-user settings keyed by user id.
 */
using System;
using System.Collections.Generic;

namespace ralraRex.EDM.Common.Interfaces
{
    /// <summary>
    ///     Настройки СБИС; настройки пользователей по Id пользователя
    /// </summary>
    public interface ISbisSettings
    {
        string Url { get; }
        bool IsUseExtendedLogging { get; }
        string ExtendedLoggingPath { get; }
        bool IsUseProxy { get; }
        string ProxyAddress { get; }
        string ProxyLogin { get; }
        string ProxyPassword { get; }
        IDictionary<Guid, ISbisUserSettings> UserSettings { get; }
    }
}
