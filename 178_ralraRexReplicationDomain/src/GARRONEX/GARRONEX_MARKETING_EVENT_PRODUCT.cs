/*
 * Describes a goods item planned in a marketing event, with quantity, reference price, member
 * bonus, message and priority; ID is a nullable long.
 */
using System;



namespace ralraRex.Replication.Domain.GARRONEX
{
    public class GARRONEX_MARKETING_EVENT_PRODUCT : IBaseRepl2Entity
    {
        public System.Nullable<long> ID { get; set; }
        public int ID_EVENT { get; set; }
        public System.Guid ID_GOODS_ES_GLOBAL { get; set; }
        public int QUANTITY_PLAN { get; set; }
        public decimal PRICE_REF { get; set; }
        public decimal BONUS_MEMBER { get; set; }
        public string MESSAGE { get; set; }
        public int PRIORITY { get; set; }        
    }
}
