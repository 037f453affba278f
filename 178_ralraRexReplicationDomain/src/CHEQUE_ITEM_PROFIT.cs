/*
 * Holds a profit and bonus breakdown for one cheque line, referenced through
 * ID_CHEQUE_ITEM_GLOBAL, the key CHEQUE_ITEM also carries. Most figures come in pairs of a value
 * and its _TOTAL counterpart, and every figure but GOODS_TYPE is a non-nullable double, so an
 * unset figure reads 0.
 */
using System;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Агрегат CHEQUE_ITEM_PROFIT
    /// </summary>
    public class CHEQUE_ITEM_PROFIT : IBaseRepl2Entity
    {        
        public Guid ID_CHEQUE_ITEM_PROFIT_GLOBAL { get; set; }        
        public Guid ID_CHEQUE_ITEM_GLOBAL { get; set; }        
        public double BONUS_MARGIN { get; set; }        
        public double BONUS_CATEGORICAL_GROUP { get; set; }        
        public double BONUS_CATEGORICAL_GROUP_TOTAL { get; set; }        
        public double BONUS_PROVISOR_GOODS_DAY { get; set; }        
        public double MARGINALITY_ISG { get; set; }        
        public double MARGIN_BACK { get; set; }        
        public double BONUS_MARGIN_TOTAL { get; set; }        
        public double MARGIN_BACK_TOTAL { get; set; }        
        public double BONUS_PROVISOR_GOODS_DAY_TOTAL { get; set; }        
        public double BONUS_PROVISOR_SALE_QUANTITY { get; set; }        
        public double BONUS_PROVISOR_SALE_QUANTITY_TOTAL { get; set; }        
        public double BONUS_PROVISOR_EF { get; set; }        
        public double BONUS_PROVISOR_EF_TOTAL { get; set; }        
        /// <summary>
        /// GOODS_TYPE is the only nullable member, so a missing type stays null rather than reading
        /// 0.
        /// </summary>
        public Int32? GOODS_TYPE { get; set; }        
        public double SKIP_PROFIT { get; set; }        
        public double BONUS_MARGIN_EF { get; set; }        
        public double BONUS_MARGIN_EF_TOTAL { get; set; }        
        public double SUM_PENALTY_INTERNET_ORDER { get; set; }        
        public double SUM_PREMIUM_INTERNET_ORDER { get; set; }        
        public double BONUS_ADD_SALE_INTERNET_ORDER { get; set; }        
        public double BONUS_ADD_SALE_INTERNET_ORDER_TOTAL { get; set; }        
        /// <summary>
        /// QTY_INTERNET_ORDER is a double like the sums above it, so it can hold a fractional count
        /// such as 1.5.
        /// </summary>
        public double QTY_INTERNET_ORDER { get; set; }        
    }

}
