/*
 * Options for starting the exchange: a temporary folder, the sync interval and the number of days
 * to sync, plus switches for auto-signing, auto-sending, sending without starting a workflow, and
 * remote signing.
 */
using System;

namespace ralraRex.EDM.Common.Interfaces
{
    /// <summary>
    ///     Настройки запуска обмена с ЭДО
    /// </summary>
    public interface IStartupSettings
    {
        string TemporaryFolderPath { get; }
        TimeSpan SyncInterval { get; }
        int NumberOfDaysToSync { get; }
        bool IsAutoSignWhenProcessing { get; }
        bool IsAutoSendWhenProcessing { get; }
        bool IsSendWithoutStartingToWorkflow { get; }
        bool IsUseRemoteSigning { get; }
    }
}
