/*
 * Holds one goods line linked by the ID_GOS_CONTRACT Guid, with quantity, price, units and
 * supplementary agreement details.
 */
using System;
namespace ralraRex.Replication.Domain
{
    public class GOS_CONTRACT_GOODS : IBaseRepl2Entity
    {
        public System.Guid ID_GOS_CONTRACT_GOODS { get; set; }
        public System.Guid ID_GOS_CONTRACT { get; set; }
        /// <summary>
        /// ID_GOODS is a long, unlike the Guid links used for the line and its contract.
        /// </summary>
        public long ID_GOODS { get; set; }
        public string SPEC_NAME { get; set; }
        public double QTY { get; set; }
        public double PRICE { get; set; }
        public Nullable<System.DateTime> DATE_DELETED { get; set; }
        public string DISPLAY_UNIT { get; set; }
        public Nullable<bool> SUP_AGREEMENT { get; set; }
        /// <summary>
        /// SUP_AGREEMENT_QTY is nullable, so a line may have no supplementary quantity even when
        /// SUP_AGREEMENT is set.
        /// </summary>
        public Nullable<double> SUP_AGREEMENT_QTY { get; set; }
        public Nullable<bool> OVER_SUPPLY { get; set; }
        public string COMMENT { get; set; }
        public string CONTROL_TYPE { get; set; }
        /// <summary>
        /// DATE_MODIFIED is non-nullable here, unlike the nullable one on GOS_CONTRACT.
        /// </summary>
        public System.DateTime DATE_MODIFIED { get; set; }
        public string SPEC_PRODUCER { get; set; }
        public string SPEC_UNIT { get; set; }
    }
}
