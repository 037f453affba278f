using System;
using System.Collections.Generic;
using Newtonsoft.Json;


namespace ralraRex.RegistratorWrapper.TransferDataObjects.RequestObjects
{
    /// <summary>
    /// Заявка на выбытие продукции
    /// </summary>
    public class DocumentOutDataRequest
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

        public class Requests
        {
            /// <summary>
            /// Тип запроса
            /// </summary>
            [JsonProperty("type")]
            public string Type { get; set; }

            /// <summary>
            /// Таблица "Заголовок выбытия продукции"
            /// </summary>
            [JsonProperty("documentOut")]
            public DocumentOut DocumentOut { get; set; }

            /// <summary>
            /// Список КИЗов
            /// </summary>
            [JsonProperty("marks")]
            public Dictionary<int, Mark> Marks { get; set; }
        }

        /// <summary>
        /// Header of the disposal document; property names match the device's JSON fields.
        /// </summary>
        public class DocumentOut
        {
            [JsonProperty("type")]
            public int Type { get; set; }

            [JsonProperty("code")]
            public string Code { get; set; }

            [JsonProperty("codeName")]
            public string CodeName { get; set; }

            /// <summary>
            /// Read-only, so it is serialized but never set when deserializing; Date is the
            /// settable value.
            /// </summary>
            [JsonProperty("date")]
            public string DateString {
                get 
                {
                    // Converts the time to UTC, then formats it with a literal Z appended.
                    // Example: 2020-05-01 14:30:00 UTC becomes "2020-05-01T14:30:00Z".
                    return Date.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ");
                }
            }

            /// <summary>
            /// Excluded so the date goes out only in the fixed format of DateString.
            /// </summary>
            [JsonIgnore]
            public DateTime Date { get; set; }

            [JsonProperty("series")]
            public string Series { get; set; }

            [JsonProperty("number")]
            public string Number { get; set; }
        }

        /// <summary>
        /// One code in the request; SoldPart is left null for a whole unit so it is omitted when
        /// nulls are ignored.
        /// </summary>
        public class Mark
        {
            /// <summary>
            /// КИЗ
            /// </summary>
            [JsonProperty("mark")]
            public string MarkValue { get; set; }

            /// <summary>
            /// Продаваемая часть товара
            /// </summary>
            [JsonProperty("soldPart")]
            public string SoldPart { get; set; }
        }
    }
}
