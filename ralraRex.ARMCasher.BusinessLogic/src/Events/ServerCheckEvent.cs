using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Проверка связи с сервером; ErrorText — причина (пусто, если связь есть).
    /// </summary>
    public class ServerCheckEvent : ArmBusinessEventArgs
    {
        public string ErrorText { get; set; }

        public override string Description
        {
            get { return string.IsNullOrEmpty(ErrorText) ? "Проверка связи с сервером" : "Проверка связи с сервером: " + ErrorText; }
        }
    }
}
