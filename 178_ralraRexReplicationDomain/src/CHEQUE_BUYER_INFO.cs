using System;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Доп.информация о покупателе агрегата чек
    /// </summary>
    public class CHEQUE_BUYER_INFO : IBaseRepl2Entity
    {             
        /// <summary>
        /// Buyer info is keyed only by the cheque id, so there is at most one row per cheque. SEX
        /// and AGE default to 0 when they are not set.
        /// </summary>
        public Guid ID_CHEQUE_GLOBAL { get; set; }        
        public Int32 SEX { get; set; }        
        public Int32 AGE { get; set; }        
    }
}
