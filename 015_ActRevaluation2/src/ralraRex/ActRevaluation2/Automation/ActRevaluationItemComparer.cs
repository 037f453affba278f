/*
 * Compares revaluation items by ID_LOT alone, so sets or Distinct keep one item per lot.
 */
using ralraRex.ActRevaluation2.BusinessObjects;
using System.Collections.Generic;

namespace ralraRex.ActRevaluation2.Automation
{
    class ActRevaluationItemComparer : IEqualityComparer<ACT_REVALUATION2_ITEM>
    {
        public bool Equals(ACT_REVALUATION2_ITEM x, ACT_REVALUATION2_ITEM y)
        {
            // A null on either side, including both, yields false.
            return y != null && x != null && x.ID_LOT == y.ID_LOT;
        }

        public int GetHashCode(ACT_REVALUATION2_ITEM obj)
        {
            // Hashes the same key Equals compares.
            return obj.ID_LOT.GetHashCode();
        }
    }
}
