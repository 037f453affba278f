using System;
using System.Collections.Generic;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Входящий документ ГИС "Маркировка" в кеше документов: номер схемы, отправитель и коды.
    /// </summary>
    [Serializable]
    public class KizDocEx
    {
        public KizDocEx()
        {
            Items = new List<KizItemEx>();
        }

        /// <summary>Идентификатор документа в ГИС.</summary>
        public Guid Id { get; set; }

        /// <summary>Номер схемы документа.</summary>
        public int ActionId { get; set; }

        /// <summary>Участник, от которого получен документ.</summary>
        public string SubjectId { get; set; }

        public string ReceiverId { get; set; }

        public string DocNum { get; set; }

        /// <summary>Дата документа в виде дд.ММ.гггг.</summary>
        public string DocDate { get; set; }

        public DateTime OperationDate { get; set; }

        public int TurnoverType { get; set; }

        public int Source { get; set; }

        public int ContractType { get; set; }

        public string ContractNum { get; set; }

        /// <summary>Комментарий документа (причина запрета и т.п.).</summary>
        public string Comment { get; set; }

        public List<KizItemEx> Items { get; set; }
    }
}
