/*
 * Describes a counterparty list row for FoxPro export, holding a code, a name and a tax number.
 * Each is a TableField string, so MoveDbfFox builds a three-column CHAR table and inserts one row
 * per call.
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
    public class EXPORT_1C_CONTR_LST : EXPORT_1C_MOVER
    {
        #region Конструктор
        /// <summary>
        /// Конструктор класса - создает новый, проинициализированный пустыми значениями объект бизнес-класса
        /// </summary>
        public EXPORT_1C_CONTR_LST() { }
        #endregion
        #region Реализация свойств

        /// <summary>
        /// Widths 40, 200 and 40 match the same-named columns of EXPORT_1C, so values copied
        /// between them fit.
        /// </summary>
        [TableFieldLength(40)]
        [TableField]
        public string CONTR_ID
        {
            get { return contr_id; }
            set { contr_id = value; }
        }
        private string contr_id;
        [TableField]
        [TableFieldLength(200)]
        public string CONTR_NM
        {
            get { return contr_nm; }
            set { contr_nm = value; }
        }
        private string contr_nm;

        /// <summary>
        /// Null until set, which the mover inserts as NULL.
        /// </summary>
        [TableFieldLength(40)]
        [TableField]
        public string CONTR_INN
        {
            get { return contr_inn; }
            set { contr_inn = value; }
        }
        private string contr_inn;

        #endregion
    }
}
