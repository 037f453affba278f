/*
 * Represents one document on a delivery list. It stores the delivery window as a date,
 * DeliveryDate, plus two times of day, PeriodFrom and PeriodTo, and DeliveryTimeFrom and
 * DeliveryTimeTo combine them. Two instances are equal whenever their IdDocument values match.
 * Members marked XmlIgnore stay out of XmlSerializer output.
 */
using System;
using System.Xml.Serialization;
using ralraRex.DeliveryList.Interfaces.Enums;
using ralraRex.DeliveryList.Interfaces.Models;
using ralraRex.MetaData;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.DeliveryList.Data.Models
{
    public class DeliveryListDocument : IDeliveryListDocument, ITableEditorItem
    {
        public Guid Id { get; set; }
        public Guid IdDocument { get; set; }
        [XmlIgnore]
        public string Barcode { get; set; }
        [XmlIgnore]
        public string Name { get; set; }
        [XmlIgnore]
        public DateTime DateCreated { get; set; }
        [XmlIgnore]
        public decimal Sum { get; set; }
        [XmlIgnore]
        public string Recipient { get; set; }
        public string Address { get; set; }
        public string EntraceInfo { get; set; }
        [XmlIgnore]
        public string Phone { get; set; }
        public string PaymentInfo { get; set; }
        [XmlIgnore]
        public DateTime DeliveryDate { get; set; }
        [XmlIgnore]
        public TimeSpan PeriodFrom { get; set; }
        [XmlIgnore]
        public TimeSpan PeriodTo { get; set; }
        /// <summary>
        /// The getter never returns null and drops milliseconds. For example, DeliveryDate at
        /// midnight with PeriodFrom 09:30:00 reads back as that day at 09:30. Setting null stores
        /// today with PeriodFrom zero, so the value reads back as today at 00:00.
        /// </summary>
        public DateTime? DeliveryTimeFrom
        {
            get { return new DateTime(DeliveryDate.Year, DeliveryDate.Month, DeliveryDate.Day, PeriodFrom.Hours, PeriodFrom.Minutes, PeriodFrom.Seconds); }
            set
            {
                DeliveryDate = value ?? DateTime.Today;
                PeriodFrom = value.HasValue ? value.Value.TimeOfDay  : TimeSpan.Zero;
            }
        }
        public DateTime? DeliveryTimeTo
        {
            get
            {
                return new DateTime(DeliveryDate.Year, DeliveryDate.Month, DeliveryDate.Day, PeriodTo.Hours,
                    PeriodTo.Minutes, PeriodTo.Seconds);
            }
            set
            {
                // The date part of the value is ignored, and only the time of day is kept. If
                // DeliveryTimeFrom is day A at 09:00 and this is set to day B at 13:00, it reads
                // back as day A at 13:00. Null becomes 23:59:59.
                PeriodTo = value.HasValue ? value.Value.TimeOfDay : new TimeSpan(23, 59, 59);
            }
        }
        public DeliveryListDocumentStatus Status { get; set; }
        public string Comment { get; set; }

        /// <summary>
        /// Compares IdDocument only, so entries with different Id values but the same document
        /// collapse into one in Distinct or a HashSet. GetHashCode matches this.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as DeliveryListDocument;
            if (other == null)
                return false;
            return IdDocument == other.IdDocument;
        }

        public override int GetHashCode()
        {
            return IdDocument.GetHashCode();
        }
    }
}
