/*
 * Defines one flat export row for warehouse documents: period bounds, document identity and dates,
 * source and destination store, counterparty, cash-shift number, operation direction, and supplier
 * and retail money amounts with VAT. Every property is marked TableField, so the inherited
 * MoveDbfFox writes each one as a column of a FoxPro table and as one parameter of the insert.
 * TableFieldLength values set column widths when the table is first created. Category,
 * DisplayName, Description and Browsable only affect how a property grid presents the object, and
 * the mover ignores them.
 */
using System;
using System.ComponentModel;
using System.Data.OleDb;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Export1c.BusinessObjects
{
    /// <summary>
    /// Класс, представляющий Бизнес-объект "Вывод данных"
    /// </summary>
    [Serializable]
    public class EXPORT_1C : EXPORT_1C_MOVER
    {
        #region Конструктор
        /// <summary>
        /// Конструктор класса - создает новый, проинициализированный пустыми значениями объект бизнес-класса
        /// </summary>
        public EXPORT_1C() { }
        #endregion
        #region Реализация свойств

        /// <summary>
        /// Typed DateTime, so the mover creates a DATE column and binds an OleDbType.Date
        /// parameter; no TableFieldLength is needed.
        /// </summary>
        [Category("Период")]
        [DisplayName("С")]
        [Description("Начало отчетного периода")]
        [TableField]
        [Browsable(true)]
        public DateTime PDATEBL
        {
            get { return pdatebl; }
            set { pdatebl = value; }
        }
        /// <summary>
        /// Not initialized, so an unset period start is inserted as DateTime.MinValue.
        /// </summary>
        private DateTime pdatebl;
        [TableField]
        [Category("Период")]
        [Description("Конец отчетного периода")]
        [Browsable(true)]
        [DisplayName("По")]
        public DateTime PDATEEL
        {
            get { return pdateel; }
            set { pdateel = value; }
        }
        /// <summary>
        /// Like pdatebl, holds DateTime.MinValue until assigned. Nothing here checks that it does
        /// not fall before PDATEBL.
        /// </summary>
        private DateTime pdateel;
        /// <summary>
        /// Length 25 makes the created column CHAR(25), and the string is bound as VarChar.
        /// </summary>
        [TableField]
        [Category("Документ")]
        [Description("Тип документа")]
        [Browsable(true)]
        [TableFieldLength(25)]
        [DisplayName("Тип документа")]
        public string OPER_CODE
        {
            get { return oper_code; }
            set { oper_code = value; }
        }
        /// <summary>
        /// Null until set. The mover turns null into DBNull, so the column gets NULL rather than an
        /// empty string.
        /// </summary>
        private string oper_code;
        /// <summary>
        /// Length 50 gives a CHAR(50) column when the table is created.
        /// </summary>
        [Category("Документ")]
        [DisplayName("Код документа")]
        [Description("Уникальный мнемокод документа")]
        [TableField]
        [TableFieldLength(50)]
        [Browsable(true)]
        public string DOC_ID
        {
            get { return doc_id; }
            set { doc_id = value; }
        }
        private string doc_id;
        /// <summary>
        /// Also CHAR(50). The width only applies when MoveDbfFox finds no existing table file.
        /// </summary>
        [Category("Документ")]
        [TableField]
        [TableFieldLength(50)]
        [Browsable(true)]
        [DisplayName("Номер документа")]
        [Description("Номер документа")]
        public string DOC_NUM
        {
            get { return doc_num; }
            set { doc_num = value; }
        }
        private string doc_num;
        /// <summary>
        /// DATE column. Unset values go in as DateTime.MinValue, not NULL, because DateTime is a
        /// value type.
        /// </summary>
        [DisplayName("Дата")]
        [Browsable(true)]
        [Category("Документ")]
        [Description("Дата документа")]
        [TableField]
        public DateTime DOC_DATE
        {
            get { return doc_date; }
            set { doc_date = value; }
        }
        private DateTime doc_date;
        /// <summary>
        /// CHAR(40). Together with DOC_IN_DAT it describes the incoming invoice.
        /// </summary>
        [Browsable(true)]
        [TableFieldLength(40)]
        [Category("Документ")]
        [DisplayName("Входящий номер")]
        [Description("Номер приходной накладной")]
        [TableField]
        public string DOC_INNUM
        {
            get { return doc_innum; }
            set { doc_innum = value; }
        }
        private string doc_innum;
        /// <summary>
        /// DATE column for the incoming invoice date; defaults to DateTime.MinValue.
        /// </summary>
        [DisplayName("Дата прихода")]
        [Browsable(true)]
        [Description("Дата приходной накладной")]
        [TableField]
        [Category("Документ")]
        public DateTime DOC_IN_DAT
        {
            get { return doc_in_dat; }
            set { doc_in_dat = value; }
        }
        private DateTime doc_in_dat;
        /// <summary>
        /// Store code and name have widths 40 and 100, giving CHAR(40) and CHAR(100) columns.
        /// </summary>
        [TableField]
        [TableFieldLength(40)]
        [Category("Склад")]
        [DisplayName("Код склада")]
        [Description("Уникальный мнемокод склада")]
        [Browsable(true)]
        public string STORE_ID
        {
            get { return store_id; }
            set { store_id = value; }
        }
        private string store_id;
        [Browsable(true)]
        [TableFieldLength(100)]
        [TableField]
        [Category("Склад")]
        [DisplayName("Склад")]
        [Description("Наименование склада")]
        public string STORE_NM
        {
            get { return store_nm; }
            set { store_nm = value; }
        }
        private string store_nm;
        /// <summary>
        /// The receiving-store pair mirrors STORE_ID and STORE_NM with the same widths and is
        /// described for transfer operations. Nothing here requires it to be filled for other
        /// operation types.
        /// </summary>
        [Browsable(true)]
        [TableFieldLength(40)]
        [Category("Склад")]
        [DisplayName("Код склада-получателя")]
        [Description("Уникальный мнемокод склада-получателя при операции перемещения")]
        [TableField]
        public string STORE_TO_I
        {
            get { return store_to_i; }
            set { store_to_i = value; }
        }
        private string store_to_i;
        [TableField]
        [TableFieldLength(100)]
        [Description("Наименование склада-получателя при операции перемещения")]
        [DisplayName("Склад-получатель")]
        [Browsable(true)]
        [Category("Склад")]
        public string STORE_TO_N
        {
            get { return store_to_n; }
            set { store_to_n = value; }
        }
        private string store_to_n;
        /// <summary>
        /// Counterparty group code, created as CHAR(40).
        /// </summary>
        [Browsable(true)]
        [Category("Контрагент")]
        [TableFieldLength(40)]
        [DisplayName("Код группы контрагентов")]
        [Description("Уникальный мнемокод группы контрагентов")]
        [TableField]
        public string CONTRGR_ID
        {
            get { return contrgr_id; }
            set { contrgr_id = value; }
        }
        private string contrgr_id;
        [DisplayName("Группа контрагентов")]
        [Description("Наименование группы контрагентов")]
        [TableField]
        [TableFieldLength(100)]
        [Category("Контрагент")]
        [Browsable(true)]
        public string CONTRGR_NM
        {
            get { return contrgr_nm; }
            set { contrgr_nm = value; }
        }
        private string contrgr_nm;
        /// <summary>
        /// Counterparty code, CHAR(40). The same property name and width appear on
        /// EXPORT_1C_CONTR_LST and EXPORT_1C_STORE_LST.
        /// </summary>
        [TableFieldLength(40)]
        [Description("Уникальный мнемокод контрагента")]
        [TableField]
        [Browsable(true)]
        [Category("Контрагент")]
        [DisplayName("Код контрагента")]
        public string CONTR_ID
        {
            get { return contr_id; }
            set { contr_id = value; }
        }
        private string contr_id;
        /// <summary>
        /// Width 200 is the widest text column in this row, giving CHAR(200).
        /// </summary>
        [DisplayName("Контрагент")]
        [Description("Наименование контрагента")]
        [TableField]
        [TableFieldLength(200)]
        [Category("Контрагент")]
        [Browsable(true)]
        public string CONTR_NM
        {
            get { return contr_nm; }
            set { contr_nm = value; }
        }
        private string contr_nm;
        /// <summary>
        /// The tax number is kept as a CHAR(40) string rather than a number, so leading zeros
        /// survive.
        /// </summary>
        [DisplayName("ИНН")]
        [Category("Контрагент")]
        [TableFieldLength(40)]
        [Browsable(true)]
        [Description("ИНН контрагента")]
        [TableField]
        public string CONTR_INN
        {
            get { return contr_inn; }
            set { contr_inn = value; }
        }
        private string contr_inn;
        /// <summary>
        /// Shift number, stored as text of width 40.
        /// </summary>
        [DisplayName("Номер смены ККМ")]
        [Description("Номер смены ККМ")]
        [TableField]
        [TableFieldLength(40)]
        [Category("Документ")]
        [Browsable(true)]
        public string NUM_KASSA
        {
            get { return num_kassa; }
            set { num_kassa = value; }
        }
        private string num_kassa;
        /// <summary>
        /// Int32 binds as OleDbType.Integer. The 0/1 meaning is only documented in Description, and
        /// no range check is applied.
        /// </summary>
        [TableFieldLength(1)]
        [Browsable(true)]
        [Category("Документ")]
        [DisplayName("Тип операции")]
        [Description("0 - приход, 1 - расход")]
        [TableField]
        public Int32 OPERT
        {
            get { return opert; }
            set { opert = value; }
        }
        /// <summary>
        /// Initialized to 0, so an unset row is written as an incoming operation according to the
        /// Description.
        /// </summary>
        private Int32 opert = 0;
        /// <summary>
        /// A Decimal with length 6 becomes NUMERIC(4, 2): the mover subtracts 2 from the length for
        /// the precision and fixes two decimal places.
        /// </summary>
        [TableFieldLength(6)]
        [Browsable(true)]
        [Category("Деньги")]
        [DisplayName("НДС пост.")]
        [Description("Ставка НДС поставщика")]
        [TableField]
        public Decimal NDS_RATE
        {
            get { return nds_rate; }
            set { nds_rate = value; }
        }
        /// <summary>
        /// Starts at 0, so unlike the string fields an unset rate inserts 0, not NULL.
        /// </summary>
        private Decimal nds_rate = 0;
        [Category("Деньги")]
        [Browsable(true)]
        [Description("Ставка НДС розничная")]
        [TableField]
        [TableFieldLength(6)]
        [DisplayName("НДС розн.")]
        public Decimal NDS_RATE_R
        {
            get { return nds_rate_r; }
            set { nds_rate_r = value; }
        }
        private Decimal nds_rate_r = 0;
        /// <summary>
        /// Amount fields use length 15, which the mover turns into NUMERIC(13, 2). All of them bind
        /// as OleDbType.Numeric.
        /// </summary>
        [TableField]
        [Browsable(true)]
        [Description("Сумма поставщика без НДС")]
        [Category("Деньги")]
        [TableFieldLength(15)]
        [DisplayName("Сумма опт. без НДС")]
        public Decimal OPT_NNDS
        {
            get { return opt_nnds; }
            set { opt_nnds = value; }
        }
        private Decimal opt_nnds = 0;
        [Category("Деньги")]
        [DisplayName("Сумма опт. с НДС")]
        [Description("Сумма поставщика с НДС")]
        [TableField]
        [TableFieldLength(15)]
        [Browsable(true)]
        public Decimal OPT_YNDS
        {
            get { return opt_ynds; }
            set { opt_ynds = value; }
        }
        private Decimal opt_ynds = 0;
        /// <summary>
        /// The VAT amounts are stored alongside the net and gross amounts. This class does not
        /// compute or check that net plus VAT equals gross.
        /// </summary>
        [TableFieldLength(15)]
        [Description("Сумма НДС поставщика")]
        [TableField]
        [Browsable(true)]
        [Category("Деньги")]
        [DisplayName("Сумма опт. НДС")]
        public Decimal OPT_NDS
        {
            get { return opt_nds; }
            set { opt_nds = value; }
        }
        private Decimal opt_nds = 0;
        /// <summary>
        /// Retail amounts follow the same NUMERIC(13, 2) layout and default of 0 as the supplier
        /// amounts.
        /// </summary>
        [DisplayName("Сумма розн. без НДС")]
        [Description("Сумма розничная без НДС")]
        [TableField]
        [TableFieldLength(15)]
        [Category("Деньги")]
        [Browsable(true)]
        public Decimal RET_NNDS
        {
            get { return ret_nnds; }
            set { ret_nnds = value; }
        }
        private Decimal ret_nnds = 0;
        [DisplayName("Сумма розн. с НДС")]
        [Category("Деньги")]
        [TableFieldLength(15)]
        [Browsable(true)]
        [Description("Сумма розничная с НДС")]
        [TableField]
        public Decimal RET_YNDS
        {
            get { return ret_ynds; }
            set { ret_ynds = value; }
        }
        private Decimal ret_ynds = 0;
        [DisplayName("Сумма розн. НДС")]
        [Description("Сумма розничная НДС")]
        [TableField]
        [TableFieldLength(15)]
        [Category("Деньги")]
        [Browsable(true)]
        public Decimal RET_NDS
        {
            get { return ret_nds; }
            set { ret_nds = value; }
        }
        private Decimal ret_nds = 0;
        /// <summary>
        /// Discount and markup are plain stored amounts; no sign rule is applied here.
        /// </summary>
        [Browsable(true)]
        [Category("Деньги")]
        [DisplayName("Скидка")]
        [Description("Сумма скидки розничной")]
        [TableField]
        [TableFieldLength(15)]
        public Decimal RET_DISC
        {
            get { return ret_disc; }
            set { ret_disc = value; }
        }
        private Decimal ret_disc = 0;
        [DisplayName("Наценка")]
        [TableFieldLength(15)]
        [Browsable(true)]
        [Category("Деньги")]
        [Description("Сумма торговой наценки")]
        [TableField]
        public Decimal RET_ADD
        {
            get { return ret_add; }
            set { ret_add = value; }
        }
        private Decimal ret_add = 0;
        #endregion
    }
}
