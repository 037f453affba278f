/*
 * Carries one row with an AMOUNT tied by Guid to a cheque item. Optional Guid links go to a
 * program, card, card type, insurance policy and contractor.
 */
using System;
namespace ralraRex.Replication.Domain
{
    public class DISCOUNT2_MAKE_ITEM : IBaseRepl2Entity
    {
        public System.Guid ID_CHEQUE_ITEM_GLOBAL { get; set; }
        public Nullable<System.Guid> ID_DISCOUNT2_PROGRAM_GLOBAL { get; set; }
        public Nullable<System.Guid> ID_DISCOUNT2_CARD_GLOBAL { get; set; }
        public double AMOUNT { get; set; }
        public Nullable<System.Guid> ID_DISCOUNT2_INSURANCE_POLICY_GLOBAL { get; set; }
        public string TYPE { get; set; }
        public System.Guid ID_DISCOUNT2_MAKE_ITEM_GLOBAL { get; set; }
        public string BARCODE { get; set; }
        public Nullable<System.Guid> ID_DISCOUNT2_CARD_TYPE_GLOBAL { get; set; }
        /// <summary>
        /// date_cheque, cheque_item_sum and id_contractor_global are lowercase and nullable, unlike
        /// the other properties.
        /// </summary>
        public Nullable<System.DateTime> date_cheque { get; set; }
        public Nullable<double> cheque_item_sum { get; set; }
        public Nullable<System.Guid> id_contractor_global { get; set; }
    }
}
