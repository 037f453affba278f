using System.Collections.Generic;
using Newtonsoft.Json;

namespace ralraRex.RegistratorWrapper.TransferDataObjects.ResponseObjects
{
    /// <summary>
    /// Ответ от регистратора на регистр КИЗов.
    /// </summary>
    public class MarkingsDataResponse
    {
        /// <summary>
        /// Контейнер результатов.
        /// </summary>
        [JsonProperty("results")]
        public MarkingsDataResponseResults Results { get; set; }

        /// <summary>
        /// Класс-контейнер результатов, имена переменных соответствуют интерфейсу регистратора.
        /// </summary>
        public class MarkingsDataResponseResults
        {
            /// <summary>
            /// Содержит статус завершения работы регистратора
            /// </summary>
            [JsonProperty("status")]
            public string Status { get; set; }

            /// <summary>
            /// Содержит результат обработки запроса
            /// </summary>
            [JsonProperty("result")]
            public Result Result { get; set; }
        }

        /// <summary>
        /// Marks are keyed by the same integer keys sent in the request; CheckMarkingsCodes always
        /// reads key 1, so a response without it throws.
        /// </summary>
        public class Result
        {
            /// <summary>
            /// список КИЗов
            /// </summary>
            [JsonProperty("marks")]
            public Dictionary<int, Mark> Marks { get; set; }
        }

        /// <summary>
        /// КИЗ в ответе регистратора
        /// </summary>
        public class Mark
        {
            /// <summary>
            /// Код ошибки со стороны регистратора выбытия.
            /// </summary>
            [JsonProperty("deviceError")]
            public int DeviceError { get; set; }

            /// <summary>
            /// Код ошибки от ФЛК.
            /// </summary>
            [JsonProperty("flcError")]
            public int FlcError { get; set; }

            /// <summary>
            /// Общий статус локальной проверки.
            /// </summary>
            [JsonProperty("localCheckStatus")]
            public int LocalCheckStatus { get; set; }
        }
    }
}
