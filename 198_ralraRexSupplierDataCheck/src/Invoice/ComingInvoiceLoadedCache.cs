/*
 * Keeps an in-memory list of invoices that are already in the database, so the caller can tell
 * whether an incoming invoice was loaded before. Callers fill Params with lookup keys (number,
 * date, supplier, global id) and then call Refresh. Refresh bulk-inserts those keys into the
 * temporary table #INVOICE_LOADED_PARAMS and then runs the stored procedure
 * USP_INVOICE_LOADED_CACHE on the same connection. It maps the procedure's first result table into
 * InvoiceLoadedCacheItem rows. The IsLoaded overloads search only that list, so they find nothing
 * until Refresh has run. ToXML serializes Params without the CACHE wrapper element.
 */
namespace ralraRex.SupplierDataCheck.Invoice {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using System.IO;
	using System.Xml;
	using System.Xml.Serialization;

	using ralraRex.MetaData.Server;
	
	/// <summary>
	/// Кеш параметров уже загруженных накладных
	/// </summary>
	[
		Serializable,
		XmlRoot(ElementName = "CACHE")
	]
	public class InvoiceLoadedCache {

		/// <summary>
		/// Holds the rows from the last Refresh. It is not serialized, so a deserialized instance
		/// starts with an empty list until Refresh runs.
		/// </summary>
		[XmlIgnore]
		private readonly List<InvoiceLoadedCacheItem> _cache = new List<InvoiceLoadedCacheItem>();

		/// <summary>
		/// Параметры из БД
		/// </summary>
		[
		 XmlArray("INVOICES"),
		 XmlArrayItem("INVOICE"),
		]
		public List<InvoiceLoadedCacheParam> Params = new List<InvoiceLoadedCacheParam>();

		/// <summary>
		/// Cериализация
		/// </summary>
		/// <returns></returns>
		public string ToXML() {
			XmlSerializer serializer = new XmlSerializer(GetType());
			// The empty namespace mapping keeps the xmlns:xsi and xmlns:xsd attributes off the
			// root element.
			XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
			ns.Add("", "");
			StringWriter sw = new StringWriter();
			serializer.Serialize(sw, this, ns);
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(sw.ToString());

			// Only the inner XML of the CACHE root is returned, that is, the INVOICES element, so
			// the caller gets a fragment rather than a whole document. The empty string is
			// returned if the root is missing.
			XmlNode node = doc.SelectSingleNode("./CACHE");
			if (node != null) {
				return node.InnerXml;
			}
			return "";
		}

		/// <summary>
		/// Обновить информацию о накладных
		/// </summary>
		public void Refresh() {
			// The list is cleared first, so a Refresh with no Params leaves the cache empty rather
			// than stale. With zero params no connection is created.
			_cache.Clear();
			if (Params.Count == 0) {
				return;
			}
			using (var sqlCn = new SqlConnection(new ralraRex.MetaData.Server.DataService_BL().ConnectionString)) {

				// The column order here must match the order of the values passed to Row below.
				BulkInsertBuilder bulkInsertBuilder = new BulkInsertBuilder("#INVOICE_LOADED_PARAMS")
					.Column("INCOMING_NUMBER", typeof(string), SqlDbType.VarChar, 50)
					.Column("INCOMING_DATE", typeof(DateTime), SqlDbType.DateTime)
					.Column("ID_CONTRACTOR_SUPPLIER", typeof(long), SqlDbType.BigInt)
					.Column("ID_INVOICE_GLOBAL", typeof(Guid), SqlDbType.UniqueIdentifier);

				foreach (var invoiceLoadedCacheParam in Params) {
					bulkInsertBuilder.Row(
						invoiceLoadedCacheParam.INCOMING_NUMBER,
						invoiceLoadedCacheParam.INCOMING_DATE,
						invoiceLoadedCacheParam.ID_CONTRACTOR_SUPPLIER,
						invoiceLoadedCacheParam.ID_INVOICE_GLOBAL
					);
				}
				// The bulk insert must run before the procedure call and on the same connection,
				// because a # temporary table exists only within its session.
				bulkInsertBuilder.BulkInsert(sqlCn);

				using (var sqlCmd = new SqlCommandEx("USP_INVOICE_LOADED_CACHE", sqlCn)) {
					sqlCmd.CommandType = CommandType.StoredProcedure;
					var adapter = new SqlDataAdapter(sqlCmd.SqlCommand);
					var dataSet = new DataSet();
					adapter.Fill(dataSet);
					// Only the first result table is mapped. If the procedure returns no table,
					// the cache stays empty.
					if (dataSet.Tables.Count > 0) {
						_cache.AddRange(new SqlLoader<InvoiceLoadedCacheItem>().GetList(dataSet.Tables[0]));
					}
				}
			}
		}

		/// <summary>
		/// Проверяет, что такая приходная есть
		/// </summary>
		public bool IsLoaded(Guid invGuid) {
			return _cache != null && _cache.Find((x) => x.ID_INVOICE_GLOBAL == invGuid) != null;
		}

		/// <summary>
		/// Проверяет, что такая приходная есть
		/// </summary>
		public bool IsLoaded(DateTime inDate, long supId, string inNum) {
			// Supplier and number must match exactly, but only the year of the date is compared.
			// For example, 05.03 and 20.11 of the same year count as the same invoice. Rows with a
			// MinValue date or a null number never match.
			return _cache != null && _cache.Find(
				(x) => x.INCOMING_DATE > DateTime.MinValue && x.INCOMING_NUMBER != null && x.INCOMING_DATE.Year == inDate.Year && x.ID_CONTRACTOR_SUPPLIER == supId && x.INCOMING_NUMBER == inNum
			) != null;
		}

		/// <summary>
		/// Проверяет, что такая приходная есть
		/// </summary>
		public bool IsLoaded(DateTime inDate, long supId, string inNum, ralraRex.SupplierDataCheck.SupplierDataCheck.SUPPLIER_DATA_CHECKS checks, out string error) {
			// error stays null unless the check's action is Lock.
			error = null;
			var isLoaded = IsLoaded(inDate, supId, inNum);
			if (isLoaded) {
				// The InvoiceAlreadyLoaded check decides the outcome. The plain result is returned
				// unchanged when that check is missing, is an item-level check, or has no action.
				var invoiceLoaded = checks[TypeSupplierDataCheck.InvoiceAlreadyLoaded];
				if (invoiceLoaded != null && !invoiceLoaded.IS_ITEM_CHECK && invoiceLoaded._Action != null) {
					// Lock keeps the true result and sets an error message. None turns a found
					// invoice into not loaded. Any other action returns true with no error.
					switch (invoiceLoaded._Action.Action) {
						case ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckAction.Lock: {
							error = "Приходная накладная с таким номером накладной поставщика уже загружена!";
						} break;
						case ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckAction.None: {
							isLoaded = false;
						} break;
					}
				}
			}
			return isLoaded;
		}
	}

	/// <summary>
	/// Данные о загруженной накладной
	/// </summary>
	public class InvoiceLoadedCacheItem {

		/// <summary>
		/// Конструктор
		/// </summary>
		public InvoiceLoadedCacheItem() {
			ID_INVOICE_GLOBAL = Guid.Empty;
			// The number defaults to an empty string, not null, because the date-and-number lookup
			// skips rows whose number is null.
			INCOMING_NUMBER = "";
		}

		/// <summary>
		/// Номер приходной накладной
		/// </summary>
		[DataProperty]
		public string INCOMING_NUMBER { get; set; }

		/// <summary>
		/// Дата приходной накладной
		/// </summary>
		[DataProperty]
		public DateTime INCOMING_DATE { get; set; }

		/// <summary>
		/// Id поставщика
		/// </summary>
		[DataProperty]
		public long ID_CONTRACTOR_SUPPLIER { get; set; }

		/// <summary>
		/// Global ID Приходной накладной
		/// </summary>
		[DataProperty]
		public Guid ID_INVOICE_GLOBAL { get; set; }
	}

	/// <summary>
	/// Параметр накладной
	/// </summary>
	[
		Serializable,
		System.Xml.Serialization.XmlRoot(ElementName = "INVOICE")
	]
	public class InvoiceLoadedCacheParam {

		#region Fields

		/// <summary>
		/// Дата документа
		/// </summary>
		private DateTime? _incomingDate;

		/// <summary>
		/// ID поставщика
		/// </summary>
		private long _supplierId;

		/// <summary>
		/// Номер документа
		/// </summary>
		private string _incomingNumber = "";

		/// <summary>
		/// Идентификатор
		/// </summary>
		private Guid? _invoiceGuid = Guid.Empty;

		#endregion

		#region Constructors

		/// <summary>
		/// Параметры документа
		/// </summary>
		public InvoiceLoadedCacheParam() {
		}

		/// <summary>
		/// Параметры документа
		/// </summary>
		public InvoiceLoadedCacheParam(DateTime inDate, long supId, string inNum) {
			// The global id stays Guid.Empty here, so ShouldSerializeID_INVOICE_GLOBAL leaves it
			// out of the XML.
			_incomingDate = inDate;
			_supplierId = supId;
			_incomingNumber = inNum;
		}

		#endregion

		#region Properties

		/// <summary>
		/// ID поставщика
		/// </summary>
		[XmlProperty("ID_CONTRACTOR_SUPPLIER")]
		public long ID_CONTRACTOR_SUPPLIER {
			get {
				return _supplierId;
			}
			set {
				_supplierId = value;
			}
		}

		/// <summary>
		/// Дата документа
		/// </summary>
		[XmlProperty("INCOMING_DATE")]
		public DateTime? INCOMING_DATE {
			get {
				return _incomingDate;
			}
			set {
				_incomingDate = value;
			}
		}

		/// <summary>
		/// Номер документа
		/// </summary>
		[XmlProperty("INCOMING_NUMBER")]
		public string INCOMING_NUMBER {
			get {
				return _incomingNumber;
			}
			set {
				_incomingNumber = value;
			}
		}

		/// <summary>
		/// Идентификатор
		/// </summary>
		[XmlProperty("ID_INVOICE_GLOBAL")]
		public Guid? ID_INVOICE_GLOBAL {
			get {
				return _invoiceGuid;
			}
			set {
				_invoiceGuid = value;
			}
		}

		#endregion

		#region XML Methods

		/// <summary>
		/// Default dt value
		/// </summary>
		public bool ShouldSerializeINCOMING_DATE() {
			// XmlSerializer calls this by naming convention. A null or MinValue date is left out
			// of the XML.
			return _incomingDate != null && _incomingDate != DateTime.MinValue;
		}

		/// <summary>
		/// Default guid value
		/// </summary>
		public bool ShouldSerializeID_INVOICE_GLOBAL() {
			// A null or Guid.Empty id is left out of the XML.
			return _invoiceGuid != null && !_invoiceGuid.Equals(Guid.Empty);
		}

		#endregion
	}
}
