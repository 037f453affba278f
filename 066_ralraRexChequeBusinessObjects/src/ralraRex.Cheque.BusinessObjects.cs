#pragma warning disable 1591

/// <summary>
/// Дата сборки.
/// </summary>
[System.Runtime.InteropServices.ComVisible (true)]
[System.AttributeUsage (System.AttributeTargets.Assembly, AllowMultiple = false)]
public sealed class AssemblyDateAttribute : System.Attribute
{
	/// <summary>
	/// Static and read-only, so every instance of the attribute reports the same value, fixed in
	/// the source rather than taken at build time.
	/// </summary>
	private static readonly System.DateTime assemblyDate = new System.DateTime (2021, 12, 1);

	/// <summary>
	/// There is no setter, and the only constructor takes no arguments, so the value cannot be
	/// changed where the attribute is applied.
	/// </summary>
	public System.DateTime AssemblyDate { get { return assemblyDate; } }

	public AssemblyDateAttribute () { }
}

namespace ralraRex.Cheque.BusinessObjects
{
	using System.Linq;

	/// <summary>
	/// Реквизиты операции.
	/// </summary>
	public class ACQUIRING_PARAMS
	{
		/// <summary>
		/// Провайдер.
		/// </summary>
		public int PROVIDER { get; set; }
		/// <summary>
		/// Идентификатор транзакции.
		/// </summary>
		public string RRN { get; set; }
		/// <summary>
		/// Код авторизации.
		/// </summary>
		public string AUTHCODE { get; set; }
		/// <summary>
		/// RRN для возвратов.
		/// </summary>
		public string REF_NUMBER { get; set; }
		/// <summary>
		/// Маскированный номер карты.
		/// </summary>
		public string PAN { get; set; }
		/// <inheritdoc />
		public override string ToString ()
		{
			// Fields are separated by ';' and named as 'key=', the layout FromString reads back.
			// Null strings format as empty, e.g. only RRN set gives
			// 'RRN=123;AUTHCODE=;REF_NUMBER=;PAN=;PROVIDER=0;'. FromString skips empty values, so
			// null properties stay null after a round trip. Values are not escaped, so a ';' or
			// '=' inside a value would split it when parsed.
			return string.Format ("RRN={0};AUTHCODE={1};REF_NUMBER={2};PAN={3};PROVIDER={4};", RRN, AUTHCODE, REF_NUMBER, PAN, PROVIDER);
		}
		/// <summary>
		/// Создание объекта ACQUIRING_PARAMS из строки
		/// </summary>
		public static ACQUIRING_PARAMS FromString(string acquringParams)
			{
			// Starts from defaults, null strings and PROVIDER 0. Any key that is absent, empty or
			// unrecognised in the input leaves its property at that default.
			ACQUIRING_PARAMS par = new ACQUIRING_PARAMS ();

			// A null input throws NullReferenceException here. An empty string yields a single
			// empty segment and so an object with all defaults.
			string [] ss = acquringParams.Split(';');

			foreach (string s in ss)
				{
				// Skips the empty segment after the trailing ';' that ToString always writes, and
				// any empty segments from doubled separators.
				if (!string.IsNullOrEmpty (s))
					{
					string [] z = s.Split ('=');

					// A segment without '=' splits into one part and is ignored by this length
					// check.
					if (z.Length > 1)
						{
						string name = z.First ();
						// Only the text between the first and second '=' is kept, so 'RRN=1=2'
						// gives RRN '1'.
						string val = z[1];

						// An empty value such as 'AUTHCODE=' is skipped rather than stored as an
						// empty string.
						if (!string.IsNullOrEmpty (val))
							{
							// Key matching is exact and case-sensitive, and if a key repeats, the
							// later segment overwrites the earlier one. Example:
							// 'RRN=123;AUTHCODE=A1;PROVIDER=2;' gives RRN '123', AUTHCODE 'A1' and
							// PROVIDER 2, leaving REF_NUMBER and PAN null.
							switch (name)
								{
								case "RRN":
									par.RRN = val;
									break;
								case "AUTHCODE":
									par.AUTHCODE = val;
									break;
								case "REF_NUMBER":
									par.REF_NUMBER = val;
									break;
								case "PAN":
									par.PAN = val;
									break;
								case "PROVIDER":
									// int.Parse throws FormatException for non-numeric text and
									// OverflowException outside the int range. One bad PROVIDER
									// value therefore fails the whole parse instead of being
									// skipped.
									par.PROVIDER = int.Parse (val);
									break;
								}
							}

						}
					}
				}
			return par;
			}

		}

	}
namespace ralraRex.Cheque.BusinessObjects.Attributes
{
	using System;

	/// <summary>
	/// Allowed on classes and properties. AllowMultiple is not set, so each target can carry at
	/// most one instance.
	/// </summary>
	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Property)]
	public class ChequeColumnPropertieAttribute: Attribute
	{
		/// <summary>
		/// Both values are stored only by the constructors and exposed through getters, so they are
		/// fixed once the attribute is applied.
		/// </summary>
		private bool _isReadOnly;
		/// <summary>
		/// <para>Запрет редактирования колонки.</para>
		/// </summary>
		public bool IsReadOnly { get { return this._isReadOnly; } }
		private int _columnWidth;
		/// <summary>
		/// <para>Ширина колонки.</para>
		/// </summary>
		public int ColumnWidth { get { return this._columnWidth; } }

		/// <summary>
		/// ColumnWidth stays 0 with this overload, so a reader cannot tell an unset width from an
		/// explicit 0.
		/// </summary>
		public ChequeColumnPropertieAttribute (bool isReadOnly) { this._isReadOnly = isReadOnly; }
		public ChequeColumnPropertieAttribute (bool isReadOnly, int columnWidth) { this._isReadOnly = isReadOnly; this._columnWidth = columnWidth; }
	}
}
namespace ralraRex.Cheque.BusinessObjects
{
	using System;
	using System.Xml;
	using System.Data;
	using ralraRex.Interfaces;
	using ralraRex.Common;
	using ralraRex.MetaData.Core;

	/// <summary>
	/// Кассовая смена
	/// </summary>
	[Serializable]
	public class CASH_SESSION : DomainObject
	{
		#region Заголовочная часть чека (базовая)

		/// <inheritdoc />
		public CASH_SESSION ()
		{
		}
		/// <inheritdoc />
		public CASH_SESSION (DataRow row)
		{

			// Every column is read by name through DalcUtils, so the row's table must provide all
			// these names. How a missing or null column is treated is decided inside DalcUtils.
			this.ID_CASH_SESSION_GLOBAL = DalcUtils.GetGuid (row, "ID_CASH_SESSION_GLOBAL");
			this.ID_CASH_SESSION = DalcUtils.GetLong (row, "ID_CASH_SESSION");
			this.MNEMOCODE = DalcUtils.GetString (row, "MNEMOCODE");
			this.ID_CASH_REGISTER = DalcUtils.GetLong (row, "ID_CASH_REGISTER");
			this.DATE_OPEN = DalcUtils.GetDateTime (row, "DATE_OPEN");
			this.DATE_CLOSE = DalcUtils.GetDateTime (row, "DATE_CLOSE");
			this.ID_USER_DATA = DalcUtils.GetLong (row, "ID_USER_DATA");
			// STATUS is read as a short, and no meaning for its values is defined in this class.
			this.STATUS = DalcUtils.GetShort (row, "STATUS");
			this.QUANTITY_SALES = DalcUtils.GetInt (row, "QUANTITY_SALES");
			this.SUM_SALES = DalcUtils.GetDecimal (row, "SUM_SALES");
			this.SUM_SALES_CASH = DalcUtils.GetDecimal (row, "SUM_SALES_CASH");
			this.SUM_SALES_CREDIT = DalcUtils.GetDecimal (row, "SUM_SALES_CREDIT");
			this.QUANTITY_SALES_RETURNS = DalcUtils.GetInt (row, "QUANTITY_SALES_RETURNS");
			this.SUM_SALES_RETURNS = DalcUtils.GetDecimal (row, "SUM_SALES_RETURNS");
			this.SUM_SALES_RETURNS_CASH = DalcUtils.GetDecimal (row, "SUM_SALES_RETURNS_CASH");
			this.SUM_SALES_RETURNS_CREDIT = DalcUtils.GetDecimal (row, "SUM_SALES_RETURNS_CREDIT");
			this.SUM_PAYMENT = DalcUtils.GetDecimal (row, "SUM_PAYMENT");
			this.QUANTITY_PAYMENT = DalcUtils.GetInt (row, "QUANTITY_PAYMENT");
			this.SUM_REQUISITIONING = DalcUtils.GetDecimal (row, "SUM_REQUISITIONING");
			this.QUANTITY_REQUISITIONING = DalcUtils.GetInt (row, "QUANTITY_REQUISITIONING");
			this.CASH = DalcUtils.GetDecimal (row, "CASH");
			this.RECEIPTS = DalcUtils.GetDecimal (row, "RECEIPTS");

			// SUM_DISCOUNT is an auto-property without a protected backing field, as is
			// ID_CASH_SESSION_GLOBAL, so derived classes reach both only through the properties.
			this.SUM_DISCOUNT = DalcUtils.GetDecimal (row, "SUM_DISCOUNT");
		}

		/// <inheritdoc />
		public DataRow ToDataRow (DataRow row)
		{
			// Writes into the caller's row and returns that same row, not a copy. The DataRow
			// indexer throws ArgumentException if the table lacks any of these columns, and the
			// column types must accept the CLR values written.
			row["ID_CASH_SESSION_GLOBAL"] = this.ID_CASH_SESSION_GLOBAL;
			row["ID_CASH_SESSION"] = this.ID_CASH_SESSION;
			row["MNEMOCODE"] = this.MNEMOCODE;
			row["ID_CASH_REGISTER"] = this.ID_CASH_REGISTER;
			row["DATE_OPEN"] = this.DATE_OPEN;
			// An unset DATE_CLOSE is written as DateTime.MinValue, the value ToString treats as
			// "not closed".
			row["DATE_CLOSE"] = this.DATE_CLOSE;
			row["ID_USER_DATA"] = this.ID_USER_DATA;
			row["STATUS"] = this.STATUS;
			row["QUANTITY_SALES"] = this.QUANTITY_SALES;
			row["SUM_SALES"] = this.SUM_SALES;
			row["SUM_SALES_CASH"] = this.SUM_SALES_CASH;
			row["SUM_SALES_CREDIT"] = this.SUM_SALES_CREDIT;
			row["QUANTITY_SALES_RETURNS"] = this.QUANTITY_SALES_RETURNS;
			row["SUM_SALES_RETURNS"] = this.SUM_SALES_RETURNS;
			row["SUM_SALES_RETURNS_CASH"] = this.SUM_SALES_RETURNS_CASH;
			row["SUM_SALES_RETURNS_CREDIT"] = this.SUM_SALES_RETURNS_CREDIT;
			row["SUM_PAYMENT"] = this.SUM_PAYMENT;
			row["QUANTITY_PAYMENT"] = this.QUANTITY_PAYMENT;
			row["SUM_REQUISITIONING"] = this.SUM_REQUISITIONING;
			row["QUANTITY_REQUISITIONING"] = this.QUANTITY_REQUISITIONING;
			row["CASH"] = this.CASH;
			row["RECEIPTS"] = this.RECEIPTS;

			row["SUM_DISCOUNT"] = this.SUM_DISCOUNT;
			
			return row;
		}
		/// <inheritdoc />
		public void ToXml (XmlDocument doc, XmlNode root)
		{
			// Adds one child node per field under root, using the same names and order as the
			// DataRow columns, so the XML and row layouts stay parallel.
			DalcUtils.AddNode (doc, root, "ID_CASH_SESSION_GLOBAL", this.ID_CASH_SESSION_GLOBAL);
			DalcUtils.AddNode (doc, root, "ID_CASH_SESSION", this.ID_CASH_SESSION);
			DalcUtils.AddNode (doc, root, "MNEMOCODE", this.MNEMOCODE);
			DalcUtils.AddNode (doc, root, "ID_CASH_REGISTER", this.ID_CASH_REGISTER);
			DalcUtils.AddNode (doc, root, "DATE_OPEN", this.DATE_OPEN);
			DalcUtils.AddNode (doc, root, "DATE_CLOSE", this.DATE_CLOSE);
			DalcUtils.AddNode (doc, root, "ID_USER_DATA", this.ID_USER_DATA);
			// The short and int counters are widened to long before being passed, the same type as
			// the identifier fields.
			DalcUtils.AddNode (doc, root, "STATUS", (long)this.STATUS);
			DalcUtils.AddNode (doc, root, "QUANTITY_SALES", (long)this.QUANTITY_SALES);
			DalcUtils.AddNode (doc, root, "SUM_SALES", this.SUM_SALES);
			DalcUtils.AddNode (doc, root, "SUM_SALES_CASH", this.SUM_SALES_CASH);
			DalcUtils.AddNode (doc, root, "SUM_SALES_CREDIT", this.SUM_SALES_CREDIT);
			DalcUtils.AddNode (doc, root, "QUANTITY_SALES_RETURNS", (long)this.QUANTITY_SALES_RETURNS);
			DalcUtils.AddNode (doc, root, "SUM_SALES_RETURNS", this.SUM_SALES_RETURNS);
			DalcUtils.AddNode (doc, root, "SUM_SALES_RETURNS_CASH", this.SUM_SALES_RETURNS_CASH);
			DalcUtils.AddNode (doc, root, "SUM_SALES_RETURNS_CREDIT", this.SUM_SALES_RETURNS_CREDIT);
			DalcUtils.AddNode (doc, root, "SUM_PAYMENT", this.SUM_PAYMENT);
			DalcUtils.AddNode (doc, root, "QUANTITY_PAYMENT", (long)this.QUANTITY_PAYMENT);
			DalcUtils.AddNode (doc, root, "SUM_REQUISITIONING", this.SUM_REQUISITIONING);
			DalcUtils.AddNode (doc, root, "QUANTITY_REQUISITIONING", (long)this.QUANTITY_REQUISITIONING);
			DalcUtils.AddNode (doc, root, "CASH", this.CASH);
			DalcUtils.AddNode (doc, root, "RECEIPTS", this.RECEIPTS);

			DalcUtils.AddNode(doc, root, "SUM_DISCOUNT", this.SUM_DISCOUNT);
		}

		#endregion Заголовочная часть чека (базовая)

		public override string ToString ()
		{
			// A DATE_CLOSE equal to DateTime.MinValue, the default for a DateTime never set, marks
			// a still-open session and adds no closing text.
			string strClose = (DATE_CLOSE == DateTime.MinValue ? string.Empty : string.Format ("закрыта: {0}", DATE_CLOSE.ToString ("dd.MM.yyyy HH:mm")));
			// The space is added to MNEMOCODE inside the argument, so a null code still yields
			// 'К/C '. An open session ends with a trailing space from the empty closing part.
			return string.Format ("К/C{0} открыта: {1} {2}", " " + MNEMOCODE, DATE_OPEN.ToString ("dd.MM.yyyy HH:mm"), strClose);
		}

		/// <summary>
		/// Глобальный идентификатор кассовой смены
		/// </summary>
		[TableField]
		public Guid ID_CASH_SESSION_GLOBAL { get; set; }

		/// <summary>
		/// The backing fields are protected, so derived classes can change the values directly
		/// without going through the property setters.
		/// </summary>
		protected long id_cash_session;
		/// <summary>
		/// Идентификатор кассовой смены
		/// </summary>
		[TableField]
		public long ID_CASH_SESSION
		{
			get { return id_cash_session; }
			set { id_cash_session = value; }
		}

		protected string mnemocode;
		/// <summary>
		/// Кассовая смена
		/// </summary>
		[TableField]
		public string MNEMOCODE {
			get { return mnemocode; }
			set { mnemocode = value; }
		}

		protected long id_cash_register;
		/// <summary>
		/// Кассового аппарата
		/// </summary>
		[TableField]
		public long ID_CASH_REGISTER {
			get { return id_cash_register; }
			set { id_cash_register = value; }
		}

		protected DateTime date_open;
		/// <summary>
		/// Дата открытия
		/// </summary>
		[TableField]
		public DateTime DATE_OPEN {
			get { return date_open; }
			set { date_open = value; }
		}

		protected DateTime date_close;
		/// <summary>
		/// Дата закрытия
		/// </summary>
		[TableField]
		public DateTime DATE_CLOSE {
			get { return date_close; }
			set { date_close = value; }
		}
		protected long id_user_data;
		/// <summary>
		/// Пользователь
		/// </summary>
		[TableField]
		public long ID_USER_DATA {
			get { return id_user_data; }
			set { id_user_data = value; }
		}

		protected short status;
		/// <summary>
		/// Состояние
		/// </summary>
		[TableField]
		public short STATUS {
			get { return status; }
			set { status = value; }
		}
		#region Отчетная часть чека

		protected int quantity_sales;
		/// <summary>
		/// Количество чеков продажи
		/// </summary>
		[TableField]
		public int QUANTITY_SALES {
			get { return quantity_sales; }
			set { quantity_sales = value; }
		}

		protected decimal sum_sales;
		/// <summary>
		/// Сумма по чекам продажи
		/// </summary>
		[TableField]
		public decimal SUM_SALES {
			get { return sum_sales; }
			set { sum_sales = value; }
		}

		protected decimal sum_sales_cash;
		/// <summary>
		/// Сумма по чекам продажи нал.
		/// </summary>
		[TableField]
		public decimal SUM_SALES_CASH {
			get { return sum_sales_cash; }
			set { sum_sales_cash = value; }
		}

		protected decimal sum_sales_credit;
		/// <summary>
		/// Сумма по чекам продажи безнал.
		/// </summary>
		[TableField]
		public decimal SUM_SALES_CREDIT {
			get { return sum_sales_credit; }
			set { sum_sales_credit = value; }
		}

		protected int quantity_sales_returns;
		/// <summary>
		/// Количество чеков возврата
		/// </summary>
		[TableField]
		public int QUANTITY_SALES_RETURNS {
			get { return quantity_sales_returns; }
			set { quantity_sales_returns = value; }
		}

		protected decimal sum_sales_returns;
		/// <summary>
		/// Сумма по чекам возврата
		/// </summary>
		[TableField]
		public decimal SUM_SALES_RETURNS {
			get { return sum_sales_returns; }
			set { sum_sales_returns = value; }
		}

		protected decimal sum_sales_returns_cash;
		/// <summary>
		/// Сумма по чекам возврата нал.
		/// </summary>
		[TableField]
		public decimal SUM_SALES_RETURNS_CASH {
			get { return sum_sales_returns_cash; }
			set { sum_sales_returns_cash = value; }
		}

		protected decimal sum_sales_returns_credit;
		/// <summary>
		/// Сумма по чекам возврата безнал.
		/// </summary>
		[TableField]
		public decimal SUM_SALES_RETURNS_CREDIT {
			get { return sum_sales_returns_credit; }
			set { sum_sales_returns_credit = value; }
		}

		protected decimal sum_payment;
		/// <summary>
		/// Сумма по чекам оплат
		/// </summary>
		[TableField]
		public decimal SUM_PAYMENT {
			get { return sum_payment; }
			set { sum_payment = value; }
		}

		protected int quantity_payment;
		/// <summary>
		/// Количество чеков оплат
		/// </summary>
		[TableField]
		public int QUANTITY_PAYMENT {
			get { return quantity_payment; }
			set { quantity_payment = value; }
		}

		protected decimal sum_requisitioning;
		/// <summary>
		/// Сумма по чекам изьятий
		/// </summary>
		[TableField]
		public decimal SUM_REQUISITIONING {
			get { return sum_requisitioning; }
			set { sum_requisitioning = value; }
		}

		protected int quantity_requisitioning;
		/// <summary>
		/// Количество чеков изьятий
		/// </summary>
		[TableField]
		public int QUANTITY_REQUISITIONING {
			get { return quantity_requisitioning; }
			set { quantity_requisitioning = value; }
		}

		protected decimal cash;
		/// <summary>
		/// Наличные деньги
		/// </summary>
		[TableField]
		public decimal CASH {
			get { return cash; }
			set { cash = value; }
		}

		protected decimal receipts;
		/// <summary>
		/// Выручка
		/// </summary>
		[TableField]
		public decimal RECEIPTS {
			get { return receipts; }
			set { receipts = value; }
		}
		#endregion Отчетная часть чека

		/// <summary>
		/// <para>Сумма фиксированной скидки.</para>
		/// <para>Изделия со скидками, которые рассчитываются в других подсистемах (например, скидки по картам)</para>
		/// <para>в стоимость сразу, и здесь не участвуют.</para>
		/// </summary>
		[TableField]
		public decimal SUM_DISCOUNT { get; set; }
	}


	/// <summary>
	/// Чек
	/// </summary>
	[Serializable]
	public class CHEQUE : DomainObject
	{                
		/// <summary>
		/// These properties carry no TableField attribute. Several carry DisplayNameEx with a
		/// caption instead.
		/// </summary>
		protected long id_cheque;
		/// <summary>
		/// Идентификатор чека
		/// </summary>
		public long ID_CHEQUE {
			get { return id_cheque; }
			set { id_cheque = value; }
		}

		protected Guid id_cheque_global;
		/// <summary>
		/// Глобальный идентификатор чека
		/// </summary>
		public Guid ID_CHEQUE_GLOBAL {
			get { return id_cheque_global; }
			set { id_cheque_global = value; }
		}

		protected string mnemocode;
		/// <summary>
		/// Бизнес-код чека
		/// </summary>
		public string MNEMOCODE {
			get { return mnemocode; }
			set { mnemocode = value; }
		}

		protected DateTime date_cheque;
		/// <summary>
		/// Дата чека
		/// </summary>
		[DisplayNameEx("Дата")]
		public DateTime DATE_CHEQUE {
			get { return date_cheque; }
			set { date_cheque = value; }
		}

		protected string status_document;
		/// <summary>
		/// Состояние чека
		/// </summary>
		[DisplayNameEx("Состояние чека")]
		public string STATUS_DOCUMENT {
			get { return status_document; }
			set { status_document = value; }
		}

		/// <summary>
		/// Set to the current local time when the object is constructed, so a new cheque starts
		/// stamped with its creation moment. The DataRow constructor replaces this with the stored
		/// value.
		/// </summary>
		protected DateTime date_modified_status = DateTime.Now;
		/// <summary>
		/// Дата изменения состояния чека
		/// </summary>
		public DateTime DATE_MODIFIED_STATUS
		{
			get { return date_modified_status; }
			set { date_modified_status = value; }
		}

		protected long id_store;
		/// <summary>
		/// Склад
		/// </summary>
		public long ID_STORE {
			get { return id_store; }
			set { id_store = value; }
		}

		protected long id_folder;
		public long ID_FOLDER {
			get { return id_folder; }
			set { id_folder = value; }
		}

		protected string cheque_type;
		/// <summary>
		/// Тип чека
		/// </summary>
		[DisplayNameEx("Тип чека")]
		public string CHEQUE_TYPE {
			get { return cheque_type; }
			set { cheque_type = value; }
		}

		protected Guid id_cash_session_global;
		/// <summary>
		/// Кассовая смена. Глобальный идентификатор
		/// </summary>
		public Guid ID_CASH_SESSION_GLOBAL {
			get { return id_cash_session_global; }
			set { id_cash_session_global = value; }
		}

		protected long id_user_data;
		/// <summary>
		/// Пользователь
		/// </summary>
		public long ID_USER_DATA {
			get { return id_user_data; }
			set { id_user_data = value; }
		}

		protected long id_table_data_document_base;
		/// <summary>
		/// Таблица документа, породившего чек
		/// </summary>
		public long ID_TABLE_DATA_DOCUMENT_BASE {
			get { return id_table_data_document_base; }
			set { id_table_data_document_base = value; }
		}

		protected long id_document_base;
		/// <summary>
		/// Идентификатор документа, породившего чек
		/// </summary>
		public long ID_DOCUMENT_BASE {
			get { return id_document_base; }
			set { id_document_base = value; }
		}

		protected long id_discout_card;
		/// <summary>
		/// Дисконтная карта
		/// </summary>
		public long ID_DISCOUT_CARD {
			get { return id_discout_card; }
			set { id_discout_card = value; }
		}

		protected int id_discounting;
		/// <summary>
		/// Тип скидки
		/// </summary>
		public int ID_DISCOUNTING {
			get { return id_discounting; }
			set { id_discounting = value; }
		}

		/// <summary>
		/// SUMM is set and stored on its own; nothing in this class derives it from CHEQUE_ITEMS or
		/// SUM_DISCOUNT.
		/// </summary>
		protected decimal summ;
		/// <summary>
		/// Сумма на безналичный расчет
		/// </summary>
		[DisplayNameEx("Сумма чека")]
		public decimal SUMM {
			get { return summ; }
			set { summ = value; }
		}

		protected int id_currecy;
		/// <summary>
		/// Идентификатор валюты чека
		/// </summary>
		public int ID_CURRECY {
			get { return id_currecy; }
			set { id_currecy = value; }
		}

		protected string internal_bar_code;
		/// <summary>
		/// Внутренний штриход чека
		/// </summary>
		public string INTERNAL_BAR_CODE {
			get { return internal_bar_code; }
			set { internal_bar_code = value; }
		}

		protected short is_printed;
		/// <summary>
		/// Флаг состояния печати чека
		/// </summary>
		[DisplayNameEx("Напечатан")]
		public short IS_PRINTED {
			get { return is_printed; }
			set { is_printed = value; }
		}

		protected decimal sum_discount;
		/// <summary>
		/// <para>Сумма фиксированной скидки.</para>
		/// <para>Изделия со скидками, которые рассчитываются в других подсистемах </para>
		/// <para>(например, скидки по картам)в стоимость сразу, и здесь не участвуют.</para>
		/// </summary>
		public decimal SUM_DISCOUNT {
			get { return sum_discount; }
			set { sum_discount = value; }
		}

		/// <summary>
		/// An untyped list. Neither the DataRow constructor nor ToXml touches it, so it stays null
		/// unless a caller assigns it.
		/// </summary>
		protected System.Collections.IList items;
		/// <summary>
		/// Строки чека
		/// </summary>
		public System.Collections.IList CHEQUE_ITEMS {
			get { return items; }
			set { items = value; }
		}

	    /// <summary>
	    /// Like CHEQUE_ITEMS, this is neither loaded from a DataRow nor written by ToXml, so it
	    /// only holds what a caller sets.
	    /// </summary>
	    public string LGOTA_RECIPE_SERIA_NUMBER
	    {
	        get;
	        set;
	    }

		/// <summary>
		/// Nullable, but ToXml writes a null value as false.
		/// </summary>
		[DisplayNameEx ("Эл. чек")]
		public bool? IS_ONLINE { get; set; }


        /// <summary>
        /// Leaves every field at its default except DATE_MODIFIED_STATUS, which its initializer
        /// sets to the current time.
        /// </summary>
        public CHEQUE()
        {

		}
        /// <summary>
        /// Reads the same names that ToXml writes, so the row's table must contain all of them.
        /// </summary>
        public CHEQUE(DataRow row)
        {
            this.ID_CHEQUE = DalcUtils.GetLong(row, "ID_CHEQUE");
            this.ID_CHEQUE_GLOBAL = DalcUtils.GetGuid(row, "ID_CHEQUE_GLOBAL");
            this.MNEMOCODE = DalcUtils.GetString(row, "MNEMOCODE");
            this.DATE_CHEQUE = DalcUtils.GetDateTime(row, "DATE_CHEQUE");
            this.STATUS_DOCUMENT = DalcUtils.GetString(row, "STATUS_DOCUMENT");
            // Overwrites the creation timestamp set by the field initializer with the value from
            // the row.
            this.DATE_MODIFIED_STATUS = DalcUtils.GetDateTime(row, "DATE_MODIFIED_STATUS");
            this.ID_STORE = DalcUtils.GetLong(row, "ID_STORE");
            this.ID_FOLDER = DalcUtils.GetLong(row, "ID_FOLDER");
            this.CHEQUE_TYPE = DalcUtils.GetString(row, "CHEQUE_TYPE");
            this.ID_CASH_SESSION_GLOBAL = DalcUtils.GetGuid(row, "ID_CASH_SESSION_GLOBAL");
            this.ID_USER_DATA = DalcUtils.GetLong(row, "ID_USER_DATA");
            this.ID_TABLE_DATA_DOCUMENT_BASE = DalcUtils.GetLong(row, "ID_TABLE_DATA_DOCUMENT_BASE");
            this.ID_DOCUMENT_BASE = DalcUtils.GetLong(row, "ID_DOCUMENT_BASE");
            this.ID_DISCOUT_CARD = DalcUtils.GetLong(row, "ID_DISCOUT_CARD");
            this.ID_DISCOUNTING = DalcUtils.GetInt(row, "ID_DISCOUNTING");
            this.SUMM = DalcUtils.GetDecimal(row, "SUMM");
            this.ID_CURRECY = DalcUtils.GetInt(row, "ID_CURRECY");
            this.INTERNAL_BAR_CODE = DalcUtils.GetString(row, "INTERNAL_BAR_CODE");
            this.IS_PRINTED = DalcUtils.GetShort(row, "IS_PRINTED");
            this.SUM_DISCOUNT = DalcUtils.GetDecimal(row, "SUM_DISCOUNT");
	        this.IS_ONLINE = DalcUtils.GetBool (row, "IS_ONLINE");
        }

        public void ToXml(XmlDocument doc, XmlNode root)
        {
            DalcUtils.AddNode(doc, root, "ID_CHEQUE", this.ID_CHEQUE);
            DalcUtils.AddNode(doc, root, "ID_CHEQUE_GLOBAL", this.ID_CHEQUE_GLOBAL);
            DalcUtils.AddNode(doc, root, "MNEMOCODE", this.MNEMOCODE);
            DalcUtils.AddNode(doc, root, "DATE_CHEQUE", this.DATE_CHEQUE);
            DalcUtils.AddNode(doc, root, "STATUS_DOCUMENT", this.STATUS_DOCUMENT);
            DalcUtils.AddNode(doc, root, "DATE_MODIFIED_STATUS", this.DATE_MODIFIED_STATUS);
            DalcUtils.AddNode(doc, root, "ID_STORE", this.ID_STORE);
            DalcUtils.AddNode(doc, root, "ID_FOLDER", this.ID_FOLDER);
            DalcUtils.AddNode(doc, root, "CHEQUE_TYPE", this.CHEQUE_TYPE);
            DalcUtils.AddNode(doc, root, "ID_CASH_SESSION_GLOBAL", this.ID_CASH_SESSION_GLOBAL);
            DalcUtils.AddNode(doc, root, "ID_USER_DATA", this.ID_USER_DATA);
            DalcUtils.AddNode(doc, root, "ID_TABLE_DATA_DOCUMENT_BASE", this.ID_TABLE_DATA_DOCUMENT_BASE);
            DalcUtils.AddNode(doc, root, "ID_DOCUMENT_BASE", this.ID_DOCUMENT_BASE);
            DalcUtils.AddNode(doc, root, "ID_DISCOUT_CARD", this.ID_DISCOUT_CARD);
            // int and short fields are widened to long before being passed, as in
            // CASH_SESSION.ToXml.
            DalcUtils.AddNode(doc, root, "ID_DISCOUNTING", (long)this.ID_DISCOUNTING);
            DalcUtils.AddNode(doc, root, "SUMM", this.SUMM);
            DalcUtils.AddNode(doc, root, "ID_CURRECY", (long)this.ID_CURRECY);
            DalcUtils.AddNode(doc, root, "INTERNAL_BAR_CODE", this.INTERNAL_BAR_CODE);
            DalcUtils.AddNode(doc, root, "IS_PRINTED", (long)this.IS_PRINTED);
            DalcUtils.AddNode(doc, root, "SUM_DISCOUNT", this.SUM_DISCOUNT);
	        // '?? false' maps a null IS_ONLINE to false, so a reader of this XML sees the same
	        // value for false and for not set.
	        DalcUtils.AddNode (doc, root, "IS_ONLINE", IS_ONLINE ?? false);
        }
    }
}
