using System.Collections.Generic;
using Newtonsoft.Json;

namespace ralraRex.RegistratorWrapper.TransferDataObjects.ResponseObjects
{
    /// <summary>
    /// Ответ от регистратора на регистр КИЗов.
    /// </summary>
    internal class DocumentOutDataResponse
    {
        /// <summary>
        /// Контейнер результатов.
        /// </summary>
        [JsonProperty("results")]
        public Results Resultses { get; set; }

        /// <summary>
        /// Класс-контейнер результатов, имена переменных соответствуют интерфейсу регистратора.
        /// </summary>
        public class Results
        {
            /// <summary>
            /// Содержит результат обработки запроса
            /// </summary>
            [JsonProperty("result")]
            public Result Result { get; set; }

            /// <summary>
            /// Содержит статус завершения работы регистратора
            /// </summary>
            [JsonProperty("status")]
            public string Status { get; set; }
        }

        /// <summary>
        /// Результат обработки запроса
        /// </summary>
        public class Result
        {
            /// <summary>
            /// список КИЗов
            /// </summary>
            [JsonProperty("marks")]
            public Dictionary<int, Mark> Marks { get; set; }

            /// <summary>
            /// уникальный идентификатор запрос
            /// </summary>
            [JsonProperty("mdlpRequestId")]
            public string MdlpRequestId { get; set; }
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

            /// <summary>
            /// Разрешение на реализацию.
            /// </summary>
            [JsonProperty("saleAllowed")]
            public bool SaleAllowed { get; set; }

            /// <summary>
            /// Статус проверок на сервере.
            /// </summary>
            [JsonProperty("onlineCheckStatus")]
            public int OnlineCheckStatus { get; set; }

            /// <summary>
            /// Код ошибки проверки сервера облака МДЛП.
            /// </summary>
            [JsonProperty("onlineCheckError")]
            public int OnlineCheckError { get; set; }

            /// <summary>
            /// Статус регистрации КМ в СЭ.
            /// </summary>
            [JsonProperty("registrationStatus")]
            public int RegistrationStatus { get; set; }

            /// <summary>
            /// Статус обработки КМ.
            /// </summary>
            [JsonProperty("state")]
            public int State { get; set; }
        }
    }
}
