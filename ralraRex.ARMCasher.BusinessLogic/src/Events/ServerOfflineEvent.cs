using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Сервер недоступен; ErrorText — причина (пусто, если связь есть).
    /// </summary>
    public class ServerOfflineEvent : ArmBusinessEventArgs
    {
        public string ErrorText { get; set; }

        public override string Description
        {
            get { return string.IsNullOrEmpty(ErrorText) ? "Сервер недоступен" : "Сервер недоступен: " + ErrorText; }
        }
    }
}
