/*
 * Deserialized from the registrator's state reply; the driver treats ProcessState "waiting" as
 * ready, and ToString renders all four fields as tab-aligned labelled lines.
 */
using System;
using Newtonsoft.Json;

namespace ralraRex.RegistratorWrapper.TransferDataObjects.ResponseObjects
{
    /// <summary>
    /// Структура полей, содержащих информацию о состоянии регистратора.
    /// </summary>
    public class RegistratorState
    {
        [JsonProperty("expirationDate")]
        public DateTime ExpirationDate { get; set; }

        [JsonProperty("lifePhase")]
        public string LifePhase { get; set; }

        [JsonProperty("logState")]
        public string LogState { get; set; }

        [JsonProperty("processState")]
        public string ProcessState { get; set; }

        public override string ToString()
        {
            // Lines end in \r\n, and ExpirationDate is formatted with the current culture's
            // default DateTime format.
            return string.Format("Состояние: \t\t\t\t{0}\r\n" +
                "Состояние процесса обработки данных: \t{1}\r\n" +
                "Состояние журнала КМ с ошибками: \t\t{2}\r\n" +
                "Дата истечении срока службы МБ: \t\t{3}",
                this.LifePhase,
                this.ProcessState,
                this.LogState,
                this.ExpirationDate);
        }
    }
}
