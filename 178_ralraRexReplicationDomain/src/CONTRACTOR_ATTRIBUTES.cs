/*
 * Holds per-contractor numeric settings and flags keyed by a nullable contractor Guid. Unlike its
 * neighbours it has no temporary table script, so it only carries data.
 */
using System;

namespace ralraRex.Replication.Domain
{
    public class CONTRACTOR_ATTRIBUTES : IBaseRepl2Entity
    {
        /// <summary>
        /// The key is nullable, so an instance may exist with no contractor reference at all.
        /// </summary>
        public Nullable<System.Guid> ID_CONTRACTOR_GLOBAL { get; set; }
        /// <summary>
        /// Values mix double and decimal. MOTIVATION_PERCENT, EQUAIRING_PROCENT, ENCASHMENT_PROCENT
        /// and BONUS_MZ are double, while the penalty, premium and add-sale bonus sums are decimal,
        /// so arithmetic across the two groups needs an explicit conversion.
        /// </summary>
        public double MOTIVATION_PERCENT { get; set; }
        public string BONUSES { get; set; }
        /// <summary>
        /// MARGIN_CODE and SKIP_PROFIT_CHECK_TYPE may be null, whereas the other ints default to
        /// zero.
        /// </summary>
        public Nullable<int> MARGIN_CODE { get; set; }
        public double EQUAIRING_PROCENT { get; set; }
        public double ENCASHMENT_PROCENT { get; set; }
        public string ZDR_TOKEN { get; set; }
        public string ZDR_REGION_CODE { get; set; }
        public string ZDR_APT_CODE { get; set; }
        public double BONUS_MZ { get; set; }
        public bool BONUS_MZ_ACTIVE { get; set; }
        public Nullable<int> SKIP_PROFIT_CHECK_TYPE { get; set; }
        public int PERIOD_REGL_BUILD_INTERNET_ORDER { get; set; }
        public decimal SUM_PENALTY_INTERNET_ORDER { get; set; }
        public decimal SUM_PREMIUM_INTERNET_ORDER { get; set; }
        public bool MOTIVATION_ACTIVE_INTERNET_ORDER { get; set; }
        public bool MOTIVATION_ACTIVE_ADD_SALE_INTERNET_ORDER { get; set; }
        public int BONUS_UNIT_ADD_SALE_INTERNET_ORDER { get; set; }
        public decimal BONUS_ADD_SALE_INTERNET_ORDER { get; set; }
    }
}
