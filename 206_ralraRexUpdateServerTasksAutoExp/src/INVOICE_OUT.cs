#pragma warning disable 1591

namespace ralraRex.UpdateServer.Tasks.AutoExportPrintForms
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// The Table name binds the class to dbo.INVOICE_OUT. LINQ to SQL reads and writes each member
	/// carrying a Column attribute. When it materializes a row it writes the Storage field
	/// directly, so loading from the database raises none of the change events below.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.INVOICE_OUT")]
	public class INVOICE_OUT : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared args instance with an empty property name is reused for every
		/// PropertyChanging event, so raising it allocates nothing. Handlers therefore learn only
		/// that some member of this entity is about to change, not which one.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// Holds the identity key. It stays at the long default on a new entity until an insert,
		/// after which AutoSync.OnInsert writes the database-generated value back into this field.
		/// </summary>
		private long _ID_INVOICE_OUT;

		private System.Guid _ID_INVOICE_OUT_GLOBAL;

		private System.Nullable<long> _ID_FOLDER;

		private System.Nullable<System.Guid> _ID_DOC_BASE_GLOBAL;

		/// <summary>
		/// Maps to a NOT NULL column marked CanBeNull=false, yet starts as null on a new entity, so
		/// it must be assigned before the row is inserted.
		/// </summary>
		private string _MNEMOCODE;

		/// <summary>
		/// Non-nullable DateTime that starts at DateTime.MinValue on a new entity. That value lies
		/// below the range the SQL datetime type accepts, so DATE must be set before an insert.
		/// </summary>
		private System.DateTime _DATE;

		private string _STATE;

		private System.Nullable<System.DateTime> _DOC_DATE;

		private string _DOC_NUM;

		private long _ID_STORE;

		/// <summary>
		/// Also written directly by the CONTRACTOR setter, which bypasses the public property's
		/// lock check and raises no ID_CONTRACTOR_TO event.
		/// </summary>
		private long _ID_CONTRACTOR_TO;

		private bool _IS_CASH;

		/// <summary>
		/// Also written directly by the CONTRACTOR1 setter, in the same way as _ID_CONTRACTOR_TO is
		/// by CONTRACTOR.
		/// </summary>
		private long _ID_PAYER;

		private System.Nullable<System.DateTime> _DATE_PAYMENT;

		private string _COMMENT;

		private System.Nullable<System.Guid> _ID_USER_MODIFIED;

		private System.Nullable<System.DateTime> _DATE_MODIFIED;

		/// <summary>
		/// Money fields are plain decimals that start at zero on a new entity, and all four sums
		/// and both discount values are NOT NULL columns.
		/// </summary>
		private decimal _SVAT_SUP;

		private decimal _SUM_SUP;

		private decimal _SVAT_SAL;

		private decimal _SUM_SAL;

		private decimal _VAT_DISCOUNT;

		private decimal _SUM_DISCOUNT;

		private System.Nullable<long> _ID_DOCUMENT_BASE;

		private System.Nullable<long> _ID_TABLE_DATA_BASE;

		private string _BASE_DOCUMENT_NAME;

		private System.Nullable<bool> _WATCH_REQUEST;

		private System.Nullable<bool> _USE_QTY_RES;

		private System.Nullable<System.Guid> _ID_PRICE_LIST_TYPE;

		private System.Nullable<System.Guid> _ID_CONTRACTS_GLOBAL;

		private System.Nullable<bool> _IS_SUPPLIER;

		private string _SHIPMENT_TYPE;

		private System.Nullable<long> _AUTH_NUM;

		private System.Nullable<System.DateTime> _AUTH_DATE;
		
		private string _AUTH_VALID_PERIOD;

		private System.Nullable<System.DateTime> _DATE_PL;

		private bool _IS_EXPORTED;

		private System.Nullable<System.Guid> _ID_REQUEST;

		private System.Nullable<System.DateTime> _DATE_SHIPMENT;

		private System.Nullable<bool> _EXTERNAL_STORE_LOCK;

		private string _ORDER_NUMBER;

		private bool _IS_AUTOEXPORTED;

		private System.Nullable<System.Guid> _ID_TYPAL_ROUTE_ROUND_GLOBAL;

		private string _CLAIM_NUMBER;

		private System.Nullable<int> _CLAIM_TYPE;

		private System.Nullable<bool> _NOT_PASS;

		private System.Nullable<bool> _NOT_COLLECT;

		private System.Nullable<bool> _TLP;

		private System.Nullable<bool> _EXPRESS_DELIVERY;

		private System.Nullable<System.Guid> _ID_KIZ_CANCEL_GLOBAL;

		private string _KIZ_CANCEL_REASON;

		/// <summary>
		/// Carries the CONTRACTOR that ID_CONTRACTOR_TO points to. HasLoadedOrAssignedValue stays
		/// false until the entity is loaded through the reference or assigned through the
		/// CONTRACTOR property, and that flag governs both the key setter and the association
		/// setter.
		/// </summary>
		private EntityRef<CONTRACTOR> _CONTRACTOR;

		/// <summary>
		/// Second reference to CONTRACTOR, tied to ID_PAYER rather than ID_CONTRACTOR_TO, with the
		/// same flag rules as _CONTRACTOR.
		/// </summary>
		private EntityRef<CONTRACTOR> _CONTRACTOR1;

		/// <summary>
		/// Sets both EntityRefs to their default, empty state. This matches what an unassigned
		/// struct field already holds, so every new invoice starts with no contractor loaded or
		/// assigned.
		/// </summary>
		public INVOICE_OUT()
		{
			this._CONTRACTOR = default(EntityRef<CONTRACTOR>);
			this._CONTRACTOR1 = default(EntityRef<CONTRACTOR>);
		}
		
		/// <summary>
		/// IsDbGenerated keeps this column out of INSERT values, and AutoSync.OnInsert refreshes it
		/// afterwards, so a new invoice has its real key only after changes are submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_INVOICE_OUT", AutoSync=AutoSync.OnInsert, DbType="BigInt NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public long ID_INVOICE_OUT
		{
			get
			{
				return this._ID_INVOICE_OUT;
			}
			set
			{
				// Equal values return without events, so reassigning the current value never marks
				// the entity changed. Every scalar setter below repeats this check, then notify,
				// assign and notify again.
				if ((this._ID_INVOICE_OUT != value))
				{
					// PropertyChanging fires before the assignment so a tracker can capture the
					// original values first. Raising it after the field changed would let the new
					// value be taken as the original.
					this.SendPropertyChanging();
					this._ID_INVOICE_OUT = value;
					this.SendPropertyChanged("ID_INVOICE_OUT");
				}
			}
		}
		
		/// <summary>
		/// Non-nullable and not generated by the database, so nothing in this class assigns it and
		/// callers supply it before an insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_INVOICE_OUT_GLOBAL", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ID_INVOICE_OUT_GLOBAL
		{
			get
			{
				return this._ID_INVOICE_OUT_GLOBAL;
			}
			set
			{
				if ((this._ID_INVOICE_OUT_GLOBAL != value))
				{
					this.SendPropertyChanging();
					this._ID_INVOICE_OUT_GLOBAL = value;
					this.SendPropertyChanged("ID_INVOICE_OUT_GLOBAL");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_FOLDER", DbType="BigInt")]
		public System.Nullable<long> ID_FOLDER
		{
			get
			{
				return this._ID_FOLDER;
			}
			set
			{
				// For Nullable<long> the != operator is lifted. For example, null against null
				// counts as equal, while null against 0 counts as different, so moving between
				// null and 0 raises both events.
				if ((this._ID_FOLDER != value))
				{
					this.SendPropertyChanging();
					this._ID_FOLDER = value;
					this.SendPropertyChanged("ID_FOLDER");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_DOC_BASE_GLOBAL", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ID_DOC_BASE_GLOBAL
		{
			get
			{
				return this._ID_DOC_BASE_GLOBAL;
			}
			set
			{
				if ((this._ID_DOC_BASE_GLOBAL != value))
				{
					this.SendPropertyChanging();
					this._ID_DOC_BASE_GLOBAL = value;
					this.SendPropertyChanged("ID_DOC_BASE_GLOBAL");
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false states the column rejects null, but the setter itself does not check for
		/// null. A null MNEMOCODE is accepted here and meets the NOT NULL column only when changes
		/// are sent to the database.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MNEMOCODE", DbType="VarChar(64) NOT NULL", CanBeNull=false)]
		public string MNEMOCODE
		{
			get
			{
				return this._MNEMOCODE;
			}
			set
			{
				// String != compares content, case-sensitively and ordinally. Changing "a" to "A"
				// raises both events, while assigning a different string instance with the same
				// text raises none.
				if ((this._MNEMOCODE != value))
				{
					this.SendPropertyChanging();
					this._MNEMOCODE = value;
					this.SendPropertyChanged("MNEMOCODE");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DATE", DbType="DateTime NOT NULL")]
		public System.DateTime DATE
		{
			get
			{
				return this._DATE;
			}
			set
			{
				if ((this._DATE != value))
				{
					this.SendPropertyChanging();
					this._DATE = value;
					this.SendPropertyChanged("DATE");
				}
			}
		}
		
		/// <summary>
		/// The VarChar(8) length is a database limit only, and the setter accepts strings of any
		/// length.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_STATE", DbType="VarChar(8) NOT NULL", CanBeNull=false)]
		public string STATE
		{
			get
			{
				return this._STATE;
			}
			set
			{
				if ((this._STATE != value))
				{
					this.SendPropertyChanging();
					this._STATE = value;
					this.SendPropertyChanged("STATE");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DOC_DATE", DbType="DateTime")]
		public System.Nullable<System.DateTime> DOC_DATE
		{
			get
			{
				return this._DOC_DATE;
			}
			set
			{
				if ((this._DOC_DATE != value))
				{
					this.SendPropertyChanging();
					this._DOC_DATE = value;
					this.SendPropertyChanged("DOC_DATE");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DOC_NUM", DbType="VarChar(64)")]
		public string DOC_NUM
		{
			get
			{
				return this._DOC_NUM;
			}
			set
			{
				if ((this._DOC_NUM != value))
				{
					this.SendPropertyChanging();
					this._DOC_NUM = value;
					this.SendPropertyChanged("DOC_NUM");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_STORE", DbType="BigInt NOT NULL")]
		public long ID_STORE
		{
			get
			{
				return this._ID_STORE;
			}
			set
			{
				if ((this._ID_STORE != value))
				{
					this.SendPropertyChanging();
					this._ID_STORE = value;
					this.SendPropertyChanged("ID_STORE");
				}
			}
		}
		
		/// <summary>
		/// Foreign key to the contractor reached through the CONTRACTOR association, matched
		/// against CONTRACTOR.ID_CONTRACTOR.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_CONTRACTOR_TO", DbType="BigInt NOT NULL")]
		public long ID_CONTRACTOR_TO
		{
			get
			{
				return this._ID_CONTRACTOR_TO;
			}
			set
			{
				if ((this._ID_CONTRACTOR_TO != value))
				{
					// While _CONTRACTOR holds a loaded or assigned entity, a new key would
					// disagree with the referenced CONTRACTOR, so the setter throws instead.
					// Change it through CONTRACTOR, or set the key before the association is first
					// read or assigned; reading the CONTRACTOR getter can itself set the flag.
					if (this._CONTRACTOR.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ID_CONTRACTOR_TO = value;
					this.SendPropertyChanged("ID_CONTRACTOR_TO");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IS_CASH", DbType="Bit NOT NULL")]
		public bool IS_CASH
		{
			get
			{
				return this._IS_CASH;
			}
			set
			{
				if ((this._IS_CASH != value))
				{
					this.SendPropertyChanging();
					this._IS_CASH = value;
					this.SendPropertyChanged("IS_CASH");
				}
			}
		}
		
		/// <summary>
		/// Foreign key for the CONTRACTOR1 association, guarded by the same lock as
		/// ID_CONTRACTOR_TO.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_PAYER", DbType="BigInt NOT NULL")]
		public long ID_PAYER
		{
			get
			{
				return this._ID_PAYER;
			}
			set
			{
				if ((this._ID_PAYER != value))
				{
					// Throws once _CONTRACTOR1 is loaded or assigned, so a payer change then has
					// to go through CONTRACTOR1.
					if (this._CONTRACTOR1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ID_PAYER = value;
					this.SendPropertyChanged("ID_PAYER");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DATE_PAYMENT", DbType="DateTime")]
		public System.Nullable<System.DateTime> DATE_PAYMENT
		{
			get
			{
				return this._DATE_PAYMENT;
			}
			set
			{
				if ((this._DATE_PAYMENT != value))
				{
					this.SendPropertyChanging();
					this._DATE_PAYMENT = value;
					this.SendPropertyChanged("DATE_PAYMENT");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_COMMENT", DbType="VarChar(256)")]
		public string COMMENT
		{
			get
			{
				return this._COMMENT;
			}
			set
			{
				if ((this._COMMENT != value))
				{
					this.SendPropertyChanging();
					this._COMMENT = value;
					this.SendPropertyChanged("COMMENT");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_USER_MODIFIED", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ID_USER_MODIFIED
		{
			get
			{
				return this._ID_USER_MODIFIED;
			}
			set
			{
				if ((this._ID_USER_MODIFIED != value))
				{
					this.SendPropertyChanging();
					this._ID_USER_MODIFIED = value;
					this.SendPropertyChanged("ID_USER_MODIFIED");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DATE_MODIFIED", DbType="DateTime")]
		public System.Nullable<System.DateTime> DATE_MODIFIED
		{
			get
			{
				return this._DATE_MODIFIED;
			}
			set
			{
				if ((this._DATE_MODIFIED != value))
				{
					this.SendPropertyChanging();
					this._DATE_MODIFIED = value;
					this.SendPropertyChanged("DATE_MODIFIED");
				}
			}
		}
		
		/// <summary>
		/// SQL money keeps four decimal places and a far narrower range than decimal. Values with
		/// more fractional digits or beyond that range are rounded or rejected when submitted, not
		/// here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SVAT_SUP", DbType="Money NOT NULL")]
		public decimal SVAT_SUP
		{
			get
			{
				return this._SVAT_SUP;
			}
			set
			{
				if ((this._SVAT_SUP != value))
				{
					this.SendPropertyChanging();
					this._SVAT_SUP = value;
					this.SendPropertyChanged("SVAT_SUP");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SUM_SUP", DbType="Money NOT NULL")]
		public decimal SUM_SUP
		{
			get
			{
				return this._SUM_SUP;
			}
			set
			{
				if ((this._SUM_SUP != value))
				{
					this.SendPropertyChanging();
					this._SUM_SUP = value;
					this.SendPropertyChanged("SUM_SUP");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SVAT_SAL", DbType="Money NOT NULL")]
		public decimal SVAT_SAL
		{
			get
			{
				return this._SVAT_SAL;
			}
			set
			{
				if ((this._SVAT_SAL != value))
				{
					this.SendPropertyChanging();
					this._SVAT_SAL = value;
					this.SendPropertyChanged("SVAT_SAL");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SUM_SAL", DbType="Money NOT NULL")]
		public decimal SUM_SAL
		{
			get
			{
				return this._SUM_SAL;
			}
			set
			{
				if ((this._SUM_SAL != value))
				{
					this.SendPropertyChanging();
					this._SUM_SAL = value;
					this.SendPropertyChanged("SUM_SAL");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VAT_DISCOUNT", DbType="Money NOT NULL")]
		public decimal VAT_DISCOUNT
		{
			get
			{
				return this._VAT_DISCOUNT;
			}
			set
			{
				if ((this._VAT_DISCOUNT != value))
				{
					this.SendPropertyChanging();
					this._VAT_DISCOUNT = value;
					this.SendPropertyChanged("VAT_DISCOUNT");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SUM_DISCOUNT", DbType="Money NOT NULL")]
		public decimal SUM_DISCOUNT
		{
			get
			{
				return this._SUM_DISCOUNT;
			}
			set
			{
				if ((this._SUM_DISCOUNT != value))
				{
					this.SendPropertyChanging();
					this._SUM_DISCOUNT = value;
					this.SendPropertyChanged("SUM_DISCOUNT");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_DOCUMENT_BASE", DbType="BigInt")]
		public System.Nullable<long> ID_DOCUMENT_BASE
		{
			get
			{
				return this._ID_DOCUMENT_BASE;
			}
			set
			{
				if ((this._ID_DOCUMENT_BASE != value))
				{
					this.SendPropertyChanging();
					this._ID_DOCUMENT_BASE = value;
					this.SendPropertyChanged("ID_DOCUMENT_BASE");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_TABLE_DATA_BASE", DbType="BigInt")]
		public System.Nullable<long> ID_TABLE_DATA_BASE
		{
			get
			{
				return this._ID_TABLE_DATA_BASE;
			}
			set
			{
				if ((this._ID_TABLE_DATA_BASE != value))
				{
					this.SendPropertyChanging();
					this._ID_TABLE_DATA_BASE = value;
					this.SendPropertyChanged("ID_TABLE_DATA_BASE");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BASE_DOCUMENT_NAME", DbType="VarChar(400)")]
		public string BASE_DOCUMENT_NAME
		{
			get
			{
				return this._BASE_DOCUMENT_NAME;
			}
			set
			{
				if ((this._BASE_DOCUMENT_NAME != value))
				{
					this.SendPropertyChanging();
					this._BASE_DOCUMENT_NAME = value;
					this.SendPropertyChanged("BASE_DOCUMENT_NAME");
				}
			}
		}
		
		/// <summary>
		/// Nullable Bit columns give three states (null, false, true), and the lifted != treats a
		/// change from null to false as a real change.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WATCH_REQUEST", DbType="Bit")]
		public System.Nullable<bool> WATCH_REQUEST
		{
			get
			{
				return this._WATCH_REQUEST;
			}
			set
			{
				if ((this._WATCH_REQUEST != value))
				{
					this.SendPropertyChanging();
					this._WATCH_REQUEST = value;
					this.SendPropertyChanged("WATCH_REQUEST");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_USE_QTY_RES", DbType="Bit")]
		public System.Nullable<bool> USE_QTY_RES
		{
			get
			{
				return this._USE_QTY_RES;
			}
			set
			{
				if ((this._USE_QTY_RES != value))
				{
					this.SendPropertyChanging();
					this._USE_QTY_RES = value;
					this.SendPropertyChanged("USE_QTY_RES");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_PRICE_LIST_TYPE", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ID_PRICE_LIST_TYPE
		{
			get
			{
				return this._ID_PRICE_LIST_TYPE;
			}
			set
			{
				if ((this._ID_PRICE_LIST_TYPE != value))
				{
					this.SendPropertyChanging();
					this._ID_PRICE_LIST_TYPE = value;
					this.SendPropertyChanged("ID_PRICE_LIST_TYPE");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_CONTRACTS_GLOBAL", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ID_CONTRACTS_GLOBAL
		{
			get
			{
				return this._ID_CONTRACTS_GLOBAL;
			}
			set
			{
				if ((this._ID_CONTRACTS_GLOBAL != value))
				{
					this.SendPropertyChanging();
					this._ID_CONTRACTS_GLOBAL = value;
					this.SendPropertyChanged("ID_CONTRACTS_GLOBAL");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IS_SUPPLIER", DbType="Bit")]
		public System.Nullable<bool> IS_SUPPLIER
		{
			get
			{
				return this._IS_SUPPLIER;
			}
			set
			{
				if ((this._IS_SUPPLIER != value))
				{
					this.SendPropertyChanging();
					this._IS_SUPPLIER = value;
					this.SendPropertyChanged("IS_SUPPLIER");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SHIPMENT_TYPE", DbType="VarChar(10)")]
		public string SHIPMENT_TYPE
		{
			get
			{
				return this._SHIPMENT_TYPE;
			}
			set
			{
				if ((this._SHIPMENT_TYPE != value))
				{
					this.SendPropertyChanging();
					this._SHIPMENT_TYPE = value;
					this.SendPropertyChanged("SHIPMENT_TYPE");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AUTH_NUM", DbType="BigInt")]
		public System.Nullable<long> AUTH_NUM
		{
			get
			{
				return this._AUTH_NUM;
			}
			set
			{
				if ((this._AUTH_NUM != value))
				{
					this.SendPropertyChanging();
					this._AUTH_NUM = value;
					this.SendPropertyChanged("AUTH_NUM");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AUTH_DATE", DbType="DateTime")]
		public System.Nullable<System.DateTime> AUTH_DATE
		{
			get
			{
				return this._AUTH_DATE;
			}
			set
			{
				if ((this._AUTH_DATE != value))
				{
					this.SendPropertyChanging();
					this._AUTH_DATE = value;
					this.SendPropertyChanged("AUTH_DATE");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AUTH_VALID_PERIOD", DbType="VarChar(100)")]
		public string AUTH_VALID_PERIOD
		{
			get
			{
				return this._AUTH_VALID_PERIOD;
			}
			set
			{
				if ((this._AUTH_VALID_PERIOD != value))
				{
					this.SendPropertyChanging();
					this._AUTH_VALID_PERIOD = value;
					this.SendPropertyChanged("AUTH_VALID_PERIOD");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DATE_PL", DbType="DateTime")]
		public System.Nullable<System.DateTime> DATE_PL
		{
			get
			{
				return this._DATE_PL;
			}
			set
			{
				if ((this._DATE_PL != value))
				{
					this.SendPropertyChanging();
					this._DATE_PL = value;
					this.SendPropertyChanged("DATE_PL");
				}
			}
		}
		
		/// <summary>
		/// Non-nullable flag that starts false on a new entity; IS_AUTOEXPORTED below behaves the
		/// same way.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IS_EXPORTED", DbType="Bit NOT NULL")]
		public bool IS_EXPORTED
		{
			get
			{
				return this._IS_EXPORTED;
			}
			set
			{
				if ((this._IS_EXPORTED != value))
				{
					this.SendPropertyChanging();
					this._IS_EXPORTED = value;
					this.SendPropertyChanged("IS_EXPORTED");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_REQUEST", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ID_REQUEST
		{
			get
			{
				return this._ID_REQUEST;
			}
			set
			{
				if ((this._ID_REQUEST != value))
				{
					this.SendPropertyChanging();
					this._ID_REQUEST = value;
					this.SendPropertyChanged("ID_REQUEST");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DATE_SHIPMENT", DbType="DateTime")]
		public System.Nullable<System.DateTime> DATE_SHIPMENT
		{
			get
			{
				return this._DATE_SHIPMENT;
			}
			set
			{
				if ((this._DATE_SHIPMENT != value))
				{
					this.SendPropertyChanging();
					this._DATE_SHIPMENT = value;
					this.SendPropertyChanged("DATE_SHIPMENT");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EXTERNAL_STORE_LOCK", DbType="Bit")]
		public System.Nullable<bool> EXTERNAL_STORE_LOCK
		{
			get
			{
				return this._EXTERNAL_STORE_LOCK;
			}
			set
			{
				if ((this._EXTERNAL_STORE_LOCK != value))
				{
					this.SendPropertyChanging();
					this._EXTERNAL_STORE_LOCK = value;
					this.SendPropertyChanged("EXTERNAL_STORE_LOCK");
				}
			}
		}
		
		/// <summary>
		/// Unlike the VarChar text columns here, this one is NVarChar, so the database keeps any
		/// Unicode characters in ORDER_NUMBER.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ORDER_NUMBER", DbType="NVarChar(32)")]
		public string ORDER_NUMBER
		{
			get
			{
				return this._ORDER_NUMBER;
			}
			set
			{
				if ((this._ORDER_NUMBER != value))
				{
					this.SendPropertyChanging();
					this._ORDER_NUMBER = value;
					this.SendPropertyChanged("ORDER_NUMBER");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IS_AUTOEXPORTED", DbType="Bit NOT NULL")]
		public bool IS_AUTOEXPORTED
		{
			get
			{
				return this._IS_AUTOEXPORTED;
			}
			set
			{
				if ((this._IS_AUTOEXPORTED != value))
				{
					this.SendPropertyChanging();
					this._IS_AUTOEXPORTED = value;
					this.SendPropertyChanged("IS_AUTOEXPORTED");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_TYPAL_ROUTE_ROUND_GLOBAL", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ID_TYPAL_ROUTE_ROUND_GLOBAL
		{
			get
			{
				return this._ID_TYPAL_ROUTE_ROUND_GLOBAL;
			}
			set
			{
				if ((this._ID_TYPAL_ROUTE_ROUND_GLOBAL != value))
				{
					this.SendPropertyChanging();
					this._ID_TYPAL_ROUTE_ROUND_GLOBAL = value;
					this.SendPropertyChanged("ID_TYPAL_ROUTE_ROUND_GLOBAL");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CLAIM_NUMBER", DbType="VarChar(30)")]
		public string CLAIM_NUMBER
		{
			get
			{
				return this._CLAIM_NUMBER;
			}
			set
			{
				if ((this._CLAIM_NUMBER != value))
				{
					this.SendPropertyChanging();
					this._CLAIM_NUMBER = value;
					this.SendPropertyChanged("CLAIM_NUMBER");
				}
			}
		}
		
		/// <summary>
		/// Nullable int, where null and every number, including zero, are distinct states for the
		/// change check.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CLAIM_TYPE", DbType="Int")]
		public System.Nullable<int> CLAIM_TYPE
		{
			get
			{
				return this._CLAIM_TYPE;
			}
			set
			{
				if ((this._CLAIM_TYPE != value))
				{
					this.SendPropertyChanging();
					this._CLAIM_TYPE = value;
					this.SendPropertyChanged("CLAIM_TYPE");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NOT_PASS", DbType="Bit")]
		public System.Nullable<bool> NOT_PASS
		{
			get
			{
				return this._NOT_PASS;
			}
			set
			{
				if ((this._NOT_PASS != value))
				{
					this.SendPropertyChanging();
					this._NOT_PASS = value;
					this.SendPropertyChanged("NOT_PASS");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NOT_COLLECT", DbType="Bit")]
		public System.Nullable<bool> NOT_COLLECT
		{
			get
			{
				return this._NOT_COLLECT;
			}
			set
			{
				if ((this._NOT_COLLECT != value))
				{
					this.SendPropertyChanging();
					this._NOT_COLLECT = value;
					this.SendPropertyChanged("NOT_COLLECT");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TLP", DbType="Bit")]
		public System.Nullable<bool> TLP
		{
			get
			{
				return this._TLP;
			}
			set
			{
				if ((this._TLP != value))
				{
					this.SendPropertyChanging();
					this._TLP = value;
					this.SendPropertyChanged("TLP");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EXPRESS_DELIVERY", DbType="Bit")]
		public System.Nullable<bool> EXPRESS_DELIVERY
		{
			get
			{
				return this._EXPRESS_DELIVERY;
			}
			set
			{
				if ((this._EXPRESS_DELIVERY != value))
				{
					this.SendPropertyChanging();
					this._EXPRESS_DELIVERY = value;
					this.SendPropertyChanged("EXPRESS_DELIVERY");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_KIZ_CANCEL_GLOBAL", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ID_KIZ_CANCEL_GLOBAL
		{
			get
			{
				return this._ID_KIZ_CANCEL_GLOBAL;
			}
			set
			{
				if ((this._ID_KIZ_CANCEL_GLOBAL != value))
				{
					this.SendPropertyChanging();
					this._ID_KIZ_CANCEL_GLOBAL = value;
					this.SendPropertyChanged("ID_KIZ_CANCEL_GLOBAL");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_KIZ_CANCEL_REASON", DbType="VarChar(256)")]
		public string KIZ_CANCEL_REASON
		{
			get
			{
				return this._KIZ_CANCEL_REASON;
			}
			set
			{
				if ((this._KIZ_CANCEL_REASON != value))
				{
					this.SendPropertyChanging();
					this._KIZ_CANCEL_REASON = value;
					this.SendPropertyChanged("KIZ_CANCEL_REASON");
				}
			}
		}
		
		/// <summary>
		/// ThisKey names the local ID_CONTRACTOR_TO and OtherKey the CONTRACTOR.ID_CONTRACTOR it
		/// matches. IsForeignKey marks this side as the one holding the key, which is why the
		/// setter below copies the key into this row.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CONTRACTOR_INVOICE_OUT", Storage="_CONTRACTOR", ThisKey="ID_CONTRACTOR_TO", OtherKey="ID_CONTRACTOR", IsForeignKey=true)]
		public CONTRACTOR CONTRACTOR
		{
			get
			{
				// Reading Entity on an attached invoice may load the contractor on first access.
				// After that HasLoadedOrAssignedValue is true and the ID_CONTRACTOR_TO setter
				// throws on any change.
				return this._CONTRACTOR.Entity;
			}
			set
			{
				CONTRACTOR previousValue = this._CONTRACTOR.Entity;
				// The second condition lets an assignment through even when value equals the
				// current entity. For example, setting null on a fresh invoice proceeds, marks the
				// reference as assigned and writes zero into the key.
				if (((previousValue != value) 
							|| (this._CONTRACTOR.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Entity is cleared before Remove is called on the old contractor's
						// INVOICE_OUTs. If that removal sets CONTRACTOR again with null, the
						// nested call finds previousValue and value equal with the reference
						// already assigned, and returns at the condition above instead of
						// recursing.
						this._CONTRACTOR.Entity = null;
						previousValue.INVOICE_OUTs.Remove(this);
					}
					this._CONTRACTOR.Entity = value;
					if ((value != null))
					{
						// Adds this invoice to the new contractor's INVOICE_OUTs, then copies its
						// ID_CONTRACTOR into the backing field directly. For example, a contractor
						// with ID_CONTRACTOR 42 leaves _ID_CONTRACTOR_TO at 42; the public setter
						// is skipped because it would throw now that the reference is assigned.
						value.INVOICE_OUTs.Add(this);
						this._ID_CONTRACTOR_TO = value.ID_CONTRACTOR;
					}
					else
					{
						// Clearing the association writes default(long), zero, into the key,
						// because the field is a non-nullable long and cannot hold null.
						this._ID_CONTRACTOR_TO = default(long);
					}
					// Only a CONTRACTOR change is announced, and no event names ID_CONTRACTOR_TO
					// even though its value may have changed too.
					this.SendPropertyChanged("CONTRACTOR");
				}
			}
		}
		
		/// <summary>
		/// Same pattern as CONTRACTOR, but keyed by ID_PAYER and kept in step with the contractor's
		/// INVOICE_OUTs1 collection instead of INVOICE_OUTs.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CONTRACTOR_INVOICE_OUT1", Storage="_CONTRACTOR1", ThisKey="ID_PAYER", OtherKey="ID_CONTRACTOR", IsForeignKey=true)]
		public CONTRACTOR CONTRACTOR1
		{
			get
			{
				return this._CONTRACTOR1.Entity;
			}
			set
			{
				CONTRACTOR previousValue = this._CONTRACTOR1.Entity;
				if (((previousValue != value) 
							|| (this._CONTRACTOR1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._CONTRACTOR1.Entity = null;
						// Clears the reference before removing this invoice from the old payer's
						// INVOICE_OUTs1, for the same re-entry reason as in CONTRACTOR.
						previousValue.INVOICE_OUTs1.Remove(this);
					}
					this._CONTRACTOR1.Entity = value;
					if ((value != null))
					{
						value.INVOICE_OUTs1.Add(this);
						// Writes the payer key straight into _ID_PAYER, bypassing the ID_PAYER
						// setter that would throw while CONTRACTOR1 is assigned.
						this._ID_PAYER = value.ID_CONTRACTOR;
					}
					else
					{
						this._ID_PAYER = default(long);
					}
					// As with CONTRACTOR, only the association name is announced, never ID_PAYER.
					this.SendPropertyChanged("CONTRACTOR1");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raises PropertyChanging with the shared empty-name args and does nothing when there are
		/// no subscribers. Being virtual, a subclass can change what every setter does before it
		/// writes.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike SendPropertyChanging, this allocates new args on each call so handlers receive
		/// the exact property name passed by the setter.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
