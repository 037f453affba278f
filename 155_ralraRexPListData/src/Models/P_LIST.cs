/*
 * Price list record with a soft-delete timestamp: a DELETED value marks the list as deleted and
 * IsDeleted only tests it. Clone is a memberwise copy, and every field is a value type or a
 * string, so the copy shares no mutable state.
 */
using System;

namespace ralraRex.PList.Data.Models
{
    public class P_LIST : ICloneable
    {
        public Guid ID_P_LIST { get; set; }
        public Guid ID_P_LIST_TYPE { get; set; }
        public long ID_PRICING_PRICING_MODEL { get; set; }
        public Guid? ID_BASE_LIST { get; set; }
        public string NAME { get; set; }
        public string DESCRIPTION { get; set; }
        public bool IS_ACTIVE { get; set; }
        public bool IS_DEFAULT { get; set; }
        public DateTime? DELETED { get; set; }

        public bool IsDeleted
        {
            get { return DELETED.HasValue; }
        }

        public P_LIST Clone()
        {
            return (P_LIST) MemberwiseClone();
        }

        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}
