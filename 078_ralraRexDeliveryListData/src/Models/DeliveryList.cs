/*
 * Holds a delivery list header and its documents, and turns each into a string with
 * SerializeAsStoredProcParameter for stored procedure calls. The header and the items are
 * serialized by separate methods. Setting the identifier to Guid.Empty generates a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using ralraRex.DeliveryList.Interfaces.Enums;
using ralraRex.DeliveryList.Interfaces.Models;
using ralraRex.MetaData;

namespace ralraRex.DeliveryList.Data.Models
{
    public class DeliveryList: IDeliveryList
    {
        private Guid _idDeliveryList;

        public Guid IdDeliveryList
        {
            get { return _idDeliveryList; }
            // A list that is never assigned an id still reads Guid.Empty, since only the setter
            // generates a Guid.
            set { _idDeliveryList = value == Guid.Empty ? Guid.NewGuid() : value; }
        }

        public string Number { get; set; }
        public DateTime DeliveryDate { get; set; }
        public Guid IdCurier { get; set; }
        public DeliveryListType Type { get; set; }
        public DeliveryListStatus Status { get; set; }

        /// <summary>
        /// XmlIgnore keeps the items out of XmlSerializer output for the header. SerializeItems
        /// serializes them on their own.
        /// </summary>
        [XmlIgnore]
        public IList<IDeliveryListDocument> Items { get; set; }

        public string Serialize()
        {
            return this.SerializeAsStoredProcParameter();
        }

        /// <summary>
        /// Copies only seven fields into fresh DeliveryListDocument objects, so Id, Comment,
        /// Barcode and the other fields stay at their defaults in the output. A null Items makes
        /// Select throw. Each copy's date comes only from DeliveryTimeFrom, because the
        /// DeliveryTimeTo setter keeps just the time of day.
        /// </summary>
        public string SerializeItems()
        {
            var dlDocs = Items
                .Select(x => new DeliveryListDocument
                {
                    IdDocument = x.IdDocument,
                    DeliveryTimeFrom = x.DeliveryTimeFrom,
                    DeliveryTimeTo = x.DeliveryTimeTo,
                    Address = x.Address,
                    EntraceInfo = x.EntraceInfo,
                    PaymentInfo = x.PaymentInfo,
                    Status = x.Status,
                });
            return dlDocs.ToList().SerializeAsStoredProcParameter();
        }
    }
}
