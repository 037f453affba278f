/*
 * Describes a store list row for FoxPro export: a store code and name, plus the counterparty code
 * and name tied to it. All four are TableField strings written by the inherited MoveDbfFox.
 */
using System;
using System.Data.OleDb;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Export1c.BusinessObjects
{
    /// <summary>
    /// Класс, представляющий Бизнес-объект "Вывод данных"
    /// </summary>
    [Serializable]
    public class EXPORT_1C_STORE_LST : EXPORT_1C_MOVER
    {
        #region Конструктор
        /// <summary>
        /// Конструктор класса - создает новый, проинициализированный пустыми значениями объект бизнес-класса
        /// </summary>
        public EXPORT_1C_STORE_LST() { }
        #endregion
        #region Реализация свойств

        /// <summary>
        /// Widths 40 and 100 match STORE_ID and STORE_NM on EXPORT_1C, giving CHAR(40) and
        /// CHAR(100) columns.
        /// </summary>
        [TableFieldLength(40)]
        [TableField]
        public string STORE_ID
        {
            get { return store_id; }
            set { store_id = value; }
        }
        private string store_id;
        [TableFieldLength(100)]
        [TableField]
        public string STORE_NM
        {
            get { return store_nm; }
            set { store_nm = value; }
        }
        private string store_nm;
        /// <summary>
        /// The counterparty fields use the same widths as on EXPORT_1C_CONTR_LST.
        /// </summary>
        [TableFieldLength(40)]
        [TableField]
        public string CONTR_ID
        {
            get { return contr_id; }
            set { contr_id = value; }
        }
        private string contr_id;
        /// <summary>
        /// CONTR_NM is the widest column here, CHAR(200). Unset values are inserted as NULL.
        /// </summary>
        [TableField]
        [TableFieldLength(200)]
        public string CONTR_NM
        {
            get { return contr_nm; }
            set { contr_nm = value; }
        }
        private string contr_nm;

        #endregion
    }
}
