using System;

namespace ralraRex.MetaData.Client.Report
{
    /// <summary>
    /// Сервер обновлений сообщил о новой версии.
    /// </summary>
    public class UpdateAvaibleParams
    {
        /// <summary>Дата, после которой обновление обязательно.</summary>
        public DateTime CriticalDate { get; set; }

        public string UpdateDescription { get; set; }

        public string Version { get; set; }
    }
}
