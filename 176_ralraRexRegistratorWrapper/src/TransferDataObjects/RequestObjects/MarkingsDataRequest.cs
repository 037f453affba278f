using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ralraRex.RegistratorWrapper.TransferDataObjects.RequestObjects
{
    /// <summary>
    /// Структура полей запроса на регистр КИЗов.
    /// </summary>
    public class MarkingsDataRequest
    {
        /// <summary>
        /// Идентификатор запроса (генерируется кассой)
        /// </summary>
        [JsonProperty("rvRequestId")]
        public Guid RvRequestId { get; set; }

        /// <summary>
        /// Запрос
        /// </summary>
        [JsonProperty("request")]
        public Requests Request { get; set; }
        
        /// <summary>
        /// Класс-контейнер для запроса к регистратору, содержит параметры именуемые как есть в интерфейсе регистратора.
        /// </summary>
        public class Requests
        {
            /// <summary>
            /// Тип запроса
            /// </summary>
            [JsonProperty("type")]
            public string Type { get; set; }

            /// <summary>
            /// Проверка DataMatrix-кода локально на стороне регистратора выбытия без обращения к облаку маркировки (MDLP).
            /// </summary>
            [JsonProperty("localCheck")]
            public bool LocalCheck { get; set; }

            /// <summary>
            /// Список КИЗов
            /// </summary>
            [JsonProperty("marks")]
            public Dictionary<Int32, Mark> Marks { get; set; }
		}

        /// <summary>
        /// Класс-контейнер для запроса к регистратору, содержит параметры именуемые как есть в интерфейсе регистратора.
        /// </summary>
        public class Mark
        {
			/// <summary>
			/// КИЗ
			/// </summary>
			[JsonProperty("mark")]
            public string MarkValue { get; set; }
        }
    }
}
