/*
 * Records one payment component of a cheque with no identifier of its own;
 * CHEQUE_PAYMENT_TOMBSTONE names such a row by ID_CHEQUE_GLOBAL together with SEPARATE_TYPE.
 */
using System;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Суммы по видам оплаты агрегата чек
    /// </summary>
    public class CHEQUE_PAYMENT : IBaseRepl2Entity
    {        
        public string TYPE_PAYMENT { get; set; }        
        public string CARD_NUMBER { get; set; }        
        public double SUMM { get; set; }        
        public Guid? ID_CHEQUE_GLOBAL { get; set; }        
        public string PAYMENT_TYPE_NAME { get; set; }         
        public string SEPARATE_TYPE { get; set; }        
        public string ACQUIRNING_PARAMS { get; set; }        
    }
}
