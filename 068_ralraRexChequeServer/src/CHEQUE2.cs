using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;

namespace ralraRex.Cheque.Server
{
    /// <summary>
    /// Кассовый чек в базе (таблица CHEQUE): шапка чека; строки (CHEQUE_ITEMS) загружаются
    /// отдельно, по требованию.
    /// </summary>
    [Serializable]
    public class CHEQUE2
    {
        [TableKeyField]
        public long ID_CHEQUE { get; set; }

        [TableField]
        public Guid ID_CHEQUE_GLOBAL { get; set; }

        [TableField]
        public string MNEMOCODE { get; set; }

        [TableField]
        public DateTime DATE_CHEQUE { get; set; }

        /// <summary>SAVE, PRINTED, PROC ...</summary>
        [TableField]
        public string DOCUMENT_STATE { get; set; }

        [TableField]
        public DateTime DATE_MODIFIED_STATE { get; set; }

        /// <summary>SALE или RETURN.</summary>
        [TableField]
        public string CHEQUE_TYPE { get; set; }

        [TableField]
        public long ID_USER_DATA { get; set; }

        [TableField]
        public decimal SUMM { get; set; }

        [TableField]
        public decimal SUM_DISCOUNT { get; set; }

        /// <summary>Поправка суммы чека.</summary>
        [TableField]
        public decimal CORRECTION_SUM { get; set; }

        [TableField]
        public long KKM_CHEQUE_NUMBER { get; set; }

        [TableField]
        public Guid ID_CASH_SESSION_GLOBAL { get; set; }

        [TableField]
        public DateTime DATE_MODIFIED { get; set; }

        [TableField]
        public bool IS_FAULTY { get; set; }

        /// <summary>Строки чека; null, пока не загружены.</summary>
        public IList<CHEQUE2_ITEM> CHEQUE_ITEMS { get; set; }
    }
}
