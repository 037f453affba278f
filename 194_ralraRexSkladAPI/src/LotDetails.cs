/*
 * Data contract for one supplier lot: global and local IDs, PRICE_SUP, incoming and document
 * numbers and dates, contractor, contract names, IS_KIZ and a NUMERATOR/DENOMINATOR pair. The
 * scalar members carry both DataMember and DataProperty. LeafList is only a DataMember, and
 * LotDetailsLoader fills it after the lot itself is built, through AddLeafLotId.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ralraRex.SkladAPI
{
    [DataContract]
    public class LotDetails
    {
        [ralraRex.MetaData.Server.DataProperty]
        [DataMember]
        public Guid ID_ROOT { get; set; }

        [DataMember]
        [ralraRex.MetaData.Server.DataProperty]
        public long ID_LOT { get; set; }

        [DataMember]
        [ralraRex.MetaData.Server.DataProperty]
        public Guid ID_LOT_GLOBAL { get; set; }

        [ralraRex.MetaData.Server.DataProperty]
        [DataMember]
        public decimal PRICE_SUP { get; set; }

        [ralraRex.MetaData.Server.DataProperty]
        [DataMember]
        public string INCOMING_NUMBER { get; set; }

        /// <summary>
        /// INCOMING_DATE is nullable, unlike DOC_DATE, so a lot without an incoming date keeps null
        /// rather than a default date.
        /// </summary>
        [ralraRex.MetaData.Server.DataProperty]
        [DataMember]
        public DateTime? INCOMING_DATE { get; set; }

        [ralraRex.MetaData.Server.DataProperty]
        [DataMember]
        public Guid ID_CONTRACTOR_GLOBAL { get; set; }

        [DataMember]
        [ralraRex.MetaData.Server.DataProperty]
        public string DOC_NUM { get; set; }

        [ralraRex.MetaData.Server.DataProperty]
        [DataMember]
        public DateTime DOC_DATE { get; set; }

        [ralraRex.MetaData.Server.DataProperty]
        [DataMember]
        public string CONTRACT_NAME { get; set; }

        [ralraRex.MetaData.Server.DataProperty]
        [DataMember]
        public string GOS_CONTRACT_NAME { get; set; }

        [DataMember]
        [ralraRex.MetaData.Server.DataProperty]
        public bool IS_KIZ { get; set; }

        [DataMember]
        [ralraRex.MetaData.Server.DataProperty]
        public int NUMERATOR { get; set; }

        [DataMember]
        [ralraRex.MetaData.Server.DataProperty]
        public int DENOMINATOR { get; set; }


        /// <summary>
        /// Has no setter, so code outside the class can grow the list only through AddLeafLotId or
        /// the returned list, never replace it.
        /// </summary>
        [DataMember]
        public List<long> LeafList
        {
            get { return _leafList; }
        }

        /// <summary>
        /// LotDetailsLoader calls this once for each child-lot row that names this lot's
        /// ID_LOT_GLOBAL, and repeated IDs are kept as they come.
        /// </summary>
        public void AddLeafLotId(long leafLotId)
        {
            _leafList.Add(leafLotId);
        }

        /// <summary>
        /// Set by the field initializer, so a newly constructed LotDetails starts with an empty
        /// list that AddLeafLotId can append to.
        /// </summary>
        private readonly List<long> _leafList = new List<long>();
    }
}
