using System;
using ralraRex.EDM.Common.Interfaces;

namespace ralraRex.EDM.Common.Settings
{
    /// <summary>
    ///     Настройки запуска обмена с ЭДО (хранятся в EDM_ENVIRONMENT в виде JSON)
    /// </summary>
    public class StartupSettings : IStartupSettings
    {
        public string TemporaryFolderPath { get; set; }
        public TimeSpan SyncInterval { get; set; }
        public int NumberOfDaysToSync { get; set; }
        public bool IsAutoSignWhenProcessing { get; set; }
        public bool IsAutoSendWhenProcessing { get; set; }
        public bool IsSendWithoutStartingToWorkflow { get; set; }
        public bool IsUseRemoteSigning { get; set; }
    }
}
