/*
 * Holds one cheque header for replication: dates, state, type, user, base-document links, totals,
 * payment type, cash session and fiscal data, keyed by the non-nullable ID_CHEQUE_GLOBAL.
 */
using System;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Агрегат чек
    /// </summary>
    public class CHEQUE : IBaseRepl2Entity
    {      
        public DateTime? DATE_CHEQUE { get; set; }        
        public string DOCUMENT_STATE { get; set; }        
        public DateTime? DATE_MODIFIED_STATE { get; set; }        
        public string CHEQUE_TYPE { get; set; }        
        public Guid? ID_USER { get; set; }        
        /// <summary>
        /// The base document is reachable through this numeric id and through the two Guid
        /// properties ID_DOCUMENT_BASE_GLOBAL and ID_DOCUMENT_BASE_GLOBAL2; nothing here requires
        /// any of them to be set.
        /// </summary>
        public Int64? ID_TABLE_DATA_DOCUMENT_BASE { get; set; }        
        public Guid? ID_DOCUMENT_BASE_GLOBAL2 { get; set; }        
        public double? SUMM { get; set; }               
        public double? SUM_DISCOUNT { get; set; }        
        public Int64? KKM_CHEQUE_NUMBER { get; set; }        
        public Guid? ID_FOLDER_GLOBAL { get; set; }        
        public string PAY_TYPE { get; set; }        
        public DateTime? DATE_MODIFIED { get; set; }        
        public string MNEMOCODE { get; set; }        
        public Guid ID_CHEQUE_GLOBAL { get; set; }        
        public Guid? ID_CASH_SESSION_GLOBAL { get; set; }        
        public string PAY_TYPE_NAME { get; set; }                        
        public double? CORRECTION_SUM { get; set; }        
        public string ERROR_TEXT { get; set; }        
        public Guid? ID_DOCUMENT_BASE_GLOBAL { get; set; }        
        /// <summary>
        /// IS_FAULTY and FISCAL_DOCUMENT are not nullable, so an instance that never sets them
        /// reads false and 0.
        /// </summary>
        public Boolean IS_FAULTY { get; set; }        
        public string FISCAL_SIGN { get; set; }        
        public Int64 FISCAL_DOCUMENT { get; set; }
        public DateTime? DATE_CHEQUE_KKM { get; set; }        
    }
}
