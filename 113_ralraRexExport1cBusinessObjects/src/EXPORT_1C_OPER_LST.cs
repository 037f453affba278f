/*
 * Describes an operation-type list row for FoxPro export, holding a document type code and a
 * comment. Both are TableField strings, so MoveDbfFox creates CHAR(25) and CHAR(100) columns.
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
    public class Export_1C_OPER_LST : EXPORT_1C_MOVER
    {
        #region Конструктор
        /// <summary>
        /// Конструктор класса - создает новый, проинициализированный пустыми значениями объект бизнес-класса
        /// </summary>
        public Export_1C_OPER_LST() { }
        #endregion
        #region Реализация свойств

        /// <summary>
        /// Width 25 matches OPER_CODE on EXPORT_1C. Both fields stay null until set, and null
        /// values are inserted as NULL.
        /// </summary>
        [TableFieldLength(25)]
        [TableField]
        public string OPER_CODE
        {
            get { return oper_code; }
            set { oper_code = value; }
        }
        private string oper_code;

        [TableFieldLength(100)]
        [TableField]
        public string COMMENT
        {
            get { return comment; }
            set { comment = value; }
        }
        private string comment;

        #endregion
    }
}
