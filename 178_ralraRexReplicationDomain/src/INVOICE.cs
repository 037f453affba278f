/*
 * Holds an incoming supplier invoice header as a plain replication record with no serialization
 * attributes. It covers document identity and state, supplier and retail sums, incoming paper
 * details, and payment, contract and reservation data.
 */
namespace ralraRex.Replication.Domain
{
    using System;

    public class INVOICE : IBaseRepl2Entity
    {
        public Guid ID_INVOICE_GLOBAL { get; set; }
        public string MNEMOCODE { get; set; }
        public Guid ID_CONTRACTOR_GLOBAL_SUPPLIER { get; set; }
        public Guid ID_STORE_GLOBAL { get; set; }
        public Guid? ID_PRICING_PRICING_MODEL_GLOBAL { get; set; }
        public string DOCUMENT_STATE { get; set; }
        public DateTime DOCUMENT_DATE { get; set; }
        /// <summary>
        /// Supplier and retail VAT and totals are non-nullable decimals, so they default to zero
        /// when not set. PAPER_SUM_SUPPLIER below is nullable instead.
        /// </summary>
        public decimal SVAT_SUPPLIER { get; set; }
        public decimal SUM_SUPPLIER { get; set; }
        public decimal SVAT_RETAIL { get; set; }
        public decimal SUM_RETAIL { get; set; }
        public DateTime DATE_MODIFIED { get; set; }
        public Guid? ID_FOLDER_GLOBAL { get; set; }
        public string COMMENT { get; set; }
        /// <summary>
        /// The incoming number and date and the incoming bill number and date are all optional: the
        /// strings default to null and the dates are nullable.
        /// </summary>
        public string INCOMING_NUMBER { get; set; }
        public DateTime? INCOMING_DATE { get; set; }
        public string INCOMING_BILL_NUMBER { get; set; }
        public DateTime? INCOMING_BILL_DATE { get; set; }
        public decimal? PAPER_SUM_SUPPLIER { get; set; }
        public Guid? ID_CONTRACTOR_GLOBAL_PAYER { get; set; }
        /// <summary>
        /// Three-state flags where null is distinct from false, so code reading WATCH_REQUEST or
        /// ON_THE_WAY must handle the unset case.
        /// </summary>
        public bool? WATCH_REQUEST { get; set; }
        public bool? ON_THE_WAY { get; set; }       // В пути
        public DateTime? DATE_PAYMENT { get; set; }
        public Guid? ID_CONTRACTS_GLOBAL { get; set; }      // Договор
        public Guid? ID_GOS_CONTRACT { get; set; }          // Госконтракт
        public bool? IS_CRC_VALID { get; set; }
        public int? CORRECTION { get; set; }     // Корректирующий документ
        public string CONTR_NUM { get; set; }               // Номер документа основания
        public DateTime? CONTR_DATE { get; set; }           // Дата документа основания
        public decimal? SUM_SRC_DOC { get; set; }           // Сумма источника, для доп.соглашения
        public decimal? NDS_SRC_DOC { get; set; }           // НДС источника, для доп.соглашения
        public decimal? SUM_DOC { get; set; }               // Сумма, для доп.соглашения
        public decimal? NDS_DOC { get; set; }               // НДС, для доп.соглашения
        /// <summary>
        /// Unlike the flags above, this is a plain bool and defaults to false.
        /// </summary>
        public bool IS_FULLDISCOUNT { get; set; }           // Скидка по всему документу 
        public string ORDER_NUMBER { get; set; }            //Номер заказа аптеки
        public string BUYER_FIO { get; set; }               // ФИО покупателя
        public string BUYER_PHONE { get; set; }             // Телефон покупателя
        public DateTime? RESERV_BEFORE { get; set; }        // Резерв действителен до
        public Guid? ID_CHEQUE_GLOBAL { get; set; }		    // Идентификатор чека
        /// <summary>
        /// Nullable like DATE_PAYMENT, so an unset actual payment date stays null rather than
        /// default(DateTime).
        /// </summary>
        public DateTime? DATE_PAYMENT_FACT { get; set; }
    }
}
