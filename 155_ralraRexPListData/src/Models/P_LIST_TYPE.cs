/*
 * Price list type record, soft-deleted through a DELETED timestamp that IsDeleted tests. Clone
 * copies memberwise, which fully separates the copy because all fields are values or strings.
 */
using System;

namespace ralraRex.PList.Data.Models
{
    public class P_LIST_TYPE : ICloneable
    {
        public Guid ID_P_LIST_TYPE { get; set; }
        public string NAME { get; set; }
        public int CODE { get; set; }
        public DateTime? DELETED { get; set; }
        public bool ONLY_WHOLE_PACKAGE { get; set; }

        public bool IsDeleted
        {
            get { return DELETED.HasValue; }
        }

        public P_LIST_TYPE Clone()
        {
            return (P_LIST_TYPE) MemberwiseClone();
        }

        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}
