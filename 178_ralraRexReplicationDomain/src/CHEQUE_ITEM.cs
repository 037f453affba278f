/*
 * Holds one cheque line for replication: goods, lot and scaling references, quantity, price, sums,
 * discount, correction and bonus figures, linked to its cheque by ID_CHEQUE_GLOBAL.
 */
using System;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Позиция в чеке
    /// </summary>
    public class CHEQUE_ITEM : IBaseRepl2Entity
    { 
        public Guid? ID_GOODS_GLOBAL { get; set; }        
        public Guid? ID_SCALING_RATIO_GLOBAL { get; set; }        
        /// <summary>
        /// QUANTITY is decimal while PRICE and SUMM are double, so a product such as QUANTITY *
        /// PRICE does not compile without a cast like (double)QUANTITY.
        /// </summary>
        public decimal QUANTITY { get; set; }        
        public double PRICE { get; set; }        
        public double? SUMM_DISCOUNT { get; set; }           
        public double SUMM { get; set; }        
        public Guid ID_CHEQUE_ITEM_GLOBAL { get; set; }        
        public Guid? ID_CHEQUE_GLOBAL { get; set; }        
        public Guid? ID_LOT_GLOBAL { get; set; }        
        public double? CORRECTION_SUM { get; set; }        
        public string EXT_STATE { get; set; }        
        /// <summary>
        /// IS_ACTION and ACTION are separate nullable flags, and nothing keeps them in step.
        /// </summary>
        public Boolean? IS_ACTION { get; set; }        
        public string SALE_KIND { get; set; }        
        public Guid? ID_GOODS_ACCEL_GLOBAL { get; set; }        
        public double? RATING { get; set; }        
        public Boolean? ACTION { get; set; }        
        public Guid? ID_CHEQUE_ITEM_GLOBAL_ACCEL { get; set; }        
        public double? BONUS { get; set; }        
        public Guid? ID_CATEGORICAL_GROUPS_GLOBAL { get; set; }        
        public double? MARGIN_BONUS { get; set; }        
        public double? BONUS_PROVISOR { get; set; }       
    }    
}
