/*
 * Data carrier for one delivery point, holding its contractor, region, active, default and
 * site-visibility flags, and its list of working hours.
 */
using ralraRex.Dictionary.BusinessObjects;
using System;
using System.Collections.Generic;

namespace ralraRex.EShop.Data.Models
{
    public class DeliveryPointProjection
    {
        private Guid _idEshopDeliveryPoint;

        /// <summary>
        /// Reading the id while it is Guid.Empty assigns a fresh Guid and keeps it, so the first
        /// read gives a new point its id and later reads return the same one; setting Guid.Empty
        /// makes the next read generate another.
        /// </summary>
        public Guid ID_ESHOP_DELIVERY_POINT 
        { 
            get 
            {
                if (_idEshopDeliveryPoint == Guid.Empty)
                {
                    _idEshopDeliveryPoint = Guid.NewGuid();
                }
 
                return _idEshopDeliveryPoint;
            }
            set { _idEshopDeliveryPoint = value; }
        }
        public Guid ID_CONTRACTOR_GLOBAL { get; set; }
        public Guid ID_ESHOP_REGIONS_GLOBAL { get; set; }
        public bool IS_DEFAULT { get; set; }
        public bool IS_ACTIVE { get; set; }
        public string NAME { get; set; }
        public List<WorkingHours> SCHEDULE { get; set; }
        public string ContractorCode { get; set; }
        public bool VISIBILITY_ON_SITE { get; set; }
    }
}
