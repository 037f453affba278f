/*
 * Register document read from GetDocumentsAsync responses. Session number and the close sums are
 * kept as strings, while Number is a nullable long and the dates are nullable.
 */
using System;
using System.Collections.Generic;
using ralraRex.Evotor.Api.Models.Transactions;

namespace ralraRex.Evotor.Api.Models
{
    /// <summary>
    /// Документ кассы (продажа, возврат, открытие/закрытие смены, отчёт) с его транзакциями.
    /// </summary>
    public class EvotorDocument
    {
        public string Uuid { get; set; }
        public string Type { get; set; }
        public string DeviceUuid { get; set; }
        public string SessionUuid { get; set; }
        public string SessionNumber { get; set; }
        public long? Number { get; set; }
        public DateTime? OpenDate { get; set; }
        public DateTime? CloseDate { get; set; }
        public string CloseUserUuid { get; set; }
        public string CloseSum { get; set; }
        public string CloseResultSum { get; set; }
        /// <summary>
        /// Starts as an empty list. The shared serializer ignores JSON nulls, so a null or missing
        /// transactions field leaves this list empty instead of setting it to null.
        /// </summary>
        public List<Transaction> Transactions { get; set; } = new List<Transaction>();
    }
}
