using System;
using Newtonsoft.Json;

namespace ralraRex.RegistratorWrapper.TransferDataObjects.RequestObjects
{
    /// <summary>
    /// Структура полей регистрации регистратора выбытия.
    /// </summary>
    public class RegistrationData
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
		/// Класс-контейнер для определения результата регистрации на регистраторе.
		/// </summary>
		public class Result
		{
			/// <summary>
			/// Содержит параметры регистрации
			/// </summary>
			[JsonProperty("registationRv")]
			public int RegistationRv { get; set; }
		}

		/// <summary>
		/// Класс-контейнер для запроса к регистратору, содержит параметры именуемые как есть в интерфейсе регистратора.
		/// </summary>
		public class Results
        {
            /// <summary>
            /// Содержит параметры регистрации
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
        /// Объект результата запроса от регистратора 
        /// </summary>
        public class RequestResult
        {
            /// <summary>
            /// Контейнер результатов.
            /// </summary>
            [JsonProperty("results")]
            public Results Results { get; set; }
        }

        /// <summary>
        /// Класс-контейнер запроса к регистратору, содержит параметры именуемые как есть в интерфейсе регистратора.
        /// </summary>
        public class RegistrationParams
        {
            /// <summary>
            /// Токен, с которым зарегистрирован регистратор выбытия;
            /// </summary>
            [JsonProperty("controlToken")]
            public string ControlToken { get; set; }
        }

        /// <summary>
        /// Содержит отдельный запрос к регистратору; имена переменных соответствуют интерфейсу регистратора.
        /// </summary>
        public class Requests
        {
            /// <summary>
            /// Тип запроса
            /// </summary>
            [JsonProperty("type")]
            public string Type { get; set; }

            /// <summary>
            /// Параметры запроса
            /// </summary>
            [JsonProperty("registrationParams")]
            public RegistrationParams RegistrationParams { get; set; }
        }
    }
}
