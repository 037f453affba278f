/*
 * Data classes for the fiscal document result returned by the web API, deserialized from JSON by
 * ProcessResponse and also marked with XML property names. FiscalDocumentResult extends ApiResult
 * with the document identifiers, optional warnings and a Payload holding the receipt's fiscal
 * data. It redefines Success from the status text.
 */
using ralraRex.MetaData.Server;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace ralraRex.AtolOnline.API
{
    /// <summary>
    /// Результат полученный со стороны Атол Онлайн для документа-чека
    /// </summary>
    [XmlRoot("FiscalDocumentResult")]
    public class FiscalDocumentResult : ApiResult
    {
        /// <summary>
        /// Уникальный идентификатор документа в Системе «Атол Онлайн»
        /// </summary>
        [JsonProperty("uuid")]
        [XmlProperty("uuid")]
        public string UUID { get; set; }

        /// <summary>
        /// URL обратного вызова
        /// </summary>
        [JsonProperty("callback_url")]
        [XmlProperty("callback_url")]
        public string CallbackUrl { get; set; }

        /// <summary>
        /// Уникальный код ККТ, на которой был фискализирован документ
        /// </summary>
        [JsonProperty("group_code")]
        [XmlProperty("group_code")]
        public string GroupCode { get; set; }

        /// <summary>
        /// Код демона печати Агента «Атол Онлайн»
        /// </summary>
        [XmlProperty("daemon_code")]
        [JsonProperty("daemon_code")]
        public string DaemonCode { get; set; }

        /// <summary>
        /// Код устройства, на котором был фискализирован документ
        /// </summary>
        [XmlProperty("device_code")]
        [JsonProperty("device_code")]
        public string DeviceCode { get; set; }

        /// <summary>
        /// Внешний идентификатор документа
        /// </summary>
        [JsonProperty("external_id")]
        [XmlProperty("external_id")]
        public string ExternalId { get; set; }

        /// <summary>
        /// Deserialized as a nested object; unlike Payload, the Warnings class marks its own field
        /// with a JSON name only.
        /// </summary>
        [XmlProperty("warnings")]
        [JsonProperty("warnings")]
        public Warnings Warnings { get; set; }


        /// <summary>
        /// Null when the response JSON has no payload object, so callers must check it before
        /// reading the fiscal numbers.
        /// </summary>
        [XmlProperty("payload")]
        [JsonProperty("payload")]
        public Payload Payload { get; set; }

        /// <summary>
        /// true if check success
        /// </summary>
        public override bool Success {
            get
            {
                // Compares Status with the enum member name done, so wait, fail or any other text
                // counts as unsuccessful. The comparison is case-sensitive.
                return Status == EStatus.done.ToString();
            }
        }
    }

    public class Warnings
    {
        [JsonProperty("callback_url")]
        public string CallbackUrl { get; set; }
    }

    public class Payload
    {
        [JsonProperty("fiscal_receipt_number")]
        [XmlProperty("fiscal_receipt_number")]
        public long FiscalReceiptNumber { get; set; }

        [XmlProperty("shift_number")]
        [JsonProperty("shift_number")]
        public long ShiftNumber { get; set; }

        /// <summary>
        /// Kept as the raw string from the JSON rather than parsed into a date, so its format is
        /// whatever the service sends.
        /// </summary>
        [XmlProperty("receipt_datetime")]
        [JsonProperty("receipt_datetime")]
        public string ReceiptDatetime { get; set; }

        /// <summary>
        /// Decimal keeps the receipt sum exact, without binary floating point rounding.
        /// </summary>
        [XmlProperty("total")]
        [JsonProperty("total")]
        public decimal Total { get; set; }

        [JsonProperty("fn_number")]
        [XmlProperty("fn_number")]
        public string FnNumber { get; set; }

        [XmlProperty("ecr_registration_number")]
        [JsonProperty("ecr_registration_number")]
        public string EcrRegistrationNumber { get; set; }

        [XmlProperty("fiscal_document_number")]
        [JsonProperty("fiscal_document_number")]
        public long FiscalDocumentNumber { get; set; }

        [XmlProperty("fiscal_document_attribute")]
        [JsonProperty("fiscal_document_attribute")]
        public long FiscalDocumentAttribute { get; set; }

        [JsonProperty("fns_site")]
        [XmlProperty("fns_site")]
        public string FnsSite { get; set; }

        [XmlProperty("ofd_inn")]
        [JsonProperty("ofd_inn")]
        public string OfdInn { get; set; }

        [XmlProperty("ofd_receipt_url")]
        [JsonProperty("ofd_receipt_url")]
        public string OfdReceiptUrl { get; set; }
    }
}
