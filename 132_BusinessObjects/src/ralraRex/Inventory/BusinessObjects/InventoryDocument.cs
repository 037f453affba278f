using System;
using System.Collections.Generic;
using ralraRex.Interfaces;
using System.Collections;

namespace ralraRex.Inventory.BusinessObjects
{
	[Serializable]
	// сериализация необходима в связи с доработкой по спискам быстрого доступа
	public class InventoryDocument : DocumentBusinessObject
	{
		protected Int64 idInventory;

		protected Guid idInventoryGlobal;

		/// <summary>
		/// Код базового документа инвентаризации (документ, по которому создается данный)
		/// </summary>
		protected Int64 idBaseInventory;

		protected DateTime date;

		protected String mnemocode;

		protected Int64 idInventoryType;

		protected String documentType;

		protected Int64 idStore;

		protected String comment;

		protected String documentState;

		
		// Данные по созданию/модификации/...
		protected Int64 idFolder;

		protected DateTime dateModifiedState; 

		protected DateTime dateModified;
		
		protected Int64 idUserCreator;
		
		protected Int64 idUserModifier;

		// Детализация документа
		protected IList items;

		public InventoryDocument()
		{
			// Setting Type here fills documentType with a valid code. Without it the Type getter
			// would throw on a new object, because InventoryDocumentType rejects a null code.
			Type = EInventoryDocumentType.Inventory;
			State = EDocumentState.UNPOSTED;
			Items = new List<InventoryItem>();
			// Each instance gets its own global Guid, including copies made through the copy
			// constructor.
			IdInventoryGlobal = Guid.NewGuid();
		}

		/// <summary>
		/// Builds a follow-up document from an existing one. Identity, number, users and
		/// modification dates are not carried over: the copy gets a fresh global Guid from this(),
		/// a zero IdInventory, a null Mnemocode, and always starts UNPOSTED whatever the source
		/// state.
		/// </summary>
		public InventoryDocument(InventoryDocument doc)
			: this()
		{
			IdBaseInventory = doc.IdInventory;
			Date = doc.Date;
			Type = doc.Type;
			IdStore = doc.IdStore;
			IdInventoryType = doc.IdInventoryType;
			Comment = doc.Comment;
			DocumentState = EDocumentState.UNPOSTED;
			IdFolder = doc.IdFolder;
			// Lines are deep-copied into a new list, so editing the copy never touches the source
			// lines. Every element of doc.Items must be an InventoryItem, or the foreach cast
			// throws InvalidCastException.
			Items = new List<InventoryItem>(doc.Items.Count);
			foreach (InventoryItem item in doc.Items)
				Items.Add(new InventoryItem(item));
		}

		
		/// <summary>
		/// Код документа (не путать с номером)
		/// </summary>
		public Int64 IdInventory
		{
			get { return idInventory; }
			set { idInventory = value; }
		}

		public Guid IdInventoryGlobal
		{
			get { return idInventoryGlobal; }
			set { idInventoryGlobal = value; }
		}
		
		
    	/// <summary>
		/// Код базового документа инвентаризации (документ, по которому создается данный)
    	/// </summary>
    	public Int64 IdBaseInventory
    	{
    		get { return idBaseInventory; }
    		set { idBaseInventory = value; }
    	}

		/// <summary>
		/// Дата создания документа
		/// </summary>
		public DateTime Date
		{
			get { return date; }
			set { date = value; }
		}

		/// <summary>
		/// Номер документа
		/// </summary>
		public String Mnemocode
		{
			get { return mnemocode; }
			set { mnemocode = value; }
		}

		// Код типа документа инвентаризации
		public Int64 IdInventoryType
		{
			get { return idInventoryType; }
			set { idInventoryType = value; }
		}
		/// <summary>
		/// Тип кнвентаризации
		/// </summary>
		public EInventoryDocumentType Type
		{
			// The stored code is parsed on every read, so a documentType outside the
			// INV/MIS/SUR/INV_ADD table makes this getter throw ArgumentException.
			get { return (new InventoryDocumentType(documentType)).Type; }
			set { documentType = (new InventoryDocumentType(value)).Code; }
		}
		
		/// <summary>
		/// Код аптеки
		/// </summary>
		public Int64 IdStore
		{
			get { return idStore; }
			set { idStore = value; }
		}
		
		/// <summary>
		/// Комментарий
		/// </summary>
		public String Comment
		{
			get { return comment; }
			set { comment = value; }
		}
		
		/// <summary>
		/// Состояние документа в виде двухсимвольного кода
		/// </summary>
		public EDocumentState DocumentState
		{
			get { return (new ralraRex.Interfaces.DocumentState(documentState)).State; }
			set { documentState = (new ralraRex.Interfaces.DocumentState(value)).Mnemocode; }
		}

		/// <summary>
		/// Код папки с документами 
		/// </summary>
		public Int64 IdFolder
		{
			get { return idFolder; }
			set { idFolder = value; }
		}

		/// <summary>
		/// Дата изменения состояния документа (дата модификации для полей, связанных с состоянием)
		/// </summary>
		public DateTime DateStateModified
		{
			get { return dateModifiedState; }
			set { dateModifiedState = value; }
		}

		/// <summary>
		/// Дата последнего изменения документа /позиций документа (дата модификации документа)
		/// </summary>
		public DateTime DateModified
		{
			get { return dateModified; }
			set { dateModified = value; }
		}
		
		/// <summary>
		/// Код пользователя, создавшего документ
		/// </summary>
		public Int64 IdUserCreator
		{
			get { return idUserCreator; }
			set { idUserCreator = value; }
		}
		
		/// <summary>
		/// Код пользователя, закрывшего документ
		/// </summary>
		public Int64 IdUser
		{
			get { return idUserModifier; }
			set { idUserModifier = value; }
		}

		/// <summary>
		/// Untyped IList; the constructors store a List&lt;InventoryItem&gt;, and the copy
		/// constructor relies on that element type.
		/// </summary>
		public override IList Items
		{
			get { return items; }
			set { items = value; }
		}

		/// <summary>
		/// Returns the document number, which is null for a new or copied document until Mnemocode
		/// is assigned.
		/// </summary>
		public override Object Code
		{
			get { return Mnemocode; }
		}

		public override DateTime DATE_MODIFIED
		{
			get
			{
				return DateModified;
			}
			set
			{
				DateModified = value;
			}
		}

		public override DateTime DATE_MODIFIED_STATE
		{
			get
			{
				return DateStateModified;
			}
			set
			{
				DateStateModified = value;
			}
		}

		public override string DocumentType
		{
			get
			{
				// A fixed type name string, unrelated to the documentType code stored in the
				// field.
				return "ralraRex.Inventory.Server.Inventory_BL";
			}
		}

		public override EDocumentState State
		{
			get
			{
				return DocumentState;
			}
			set
			{
				DocumentState = value;
			}
		}

		public override Int64 TableData
		{
			get
			{
				return (Int64)EDataClassCode.Inventory;
			}
		}

		/// <summary>
		/// Builds a new one-element array on every read; a document always affects exactly its own
		/// store.
		/// </summary>
		public override long[] storesAffected
		{
			get
			{
				return new Int64[] { IdStore };
			}
		}
	}

	/// <summary>
	/// Two-way mapping between EInventoryDocumentType and the short code stored with the document.
	/// Both constructors throw ArgumentException for a value not in the table, so a new enum member
	/// needs a matching entry in the static constructor.
	/// </summary>
	public class InventoryDocumentType
	{
		/// <summary>
		/// Класс, инкапсулирующий поведение, общее для всех объектов InventoryDocumentType -
		/// преобразование типа в код и обратно.
		/// </summary>
		private class InventoryDocumentTypeFlyWeight
		{
			/// <summary>
			/// Тип реализованный классом
			/// </summary>
			private EInventoryDocumentType _type;

			/// <summary>
			/// Код реализующий тип
			/// </summary>
			private string _code;

			/// <summary>
			/// Конструктор инициализирующий поля класса.
			/// </summary>
			/// <param name="type">Тип реализованныйклассом</param>
			/// <param name="code">Код реализующий тип</param>
			public InventoryDocumentTypeFlyWeight(EInventoryDocumentType type, string code)
			{
				_type = type;
				_code = code;
			}

			/// <summary>
			/// Тип реализованный классом
			/// </summary>
			public EInventoryDocumentType Type
			{
				get { return _type; }
			}

			/// <summary>
			/// Код реализующий тип
			/// </summary>
			public string Code
			{
				get { return _code; }
			}
		}

		/// <summary>
		/// Массив типов документа инвентаризации
		/// </summary>
		static private List<InventoryDocumentTypeFlyWeight> _types;

		/// <summary>
		/// Значение объекта
		/// </summary>
		private InventoryDocumentTypeFlyWeight _value;

		/// <summary>
		/// Инициализация массива типов
		/// </summary>
		static InventoryDocumentType()
		{
			// The order of this list does not follow the enum numbering and does not matter.
			// Lookups take the first match, so types and codes must each stay unique.
			_types = new List<InventoryDocumentTypeFlyWeight>();
			_types.Add(new InventoryDocumentTypeFlyWeight(EInventoryDocumentType.Inventory, "INV"));
			_types.Add(new InventoryDocumentTypeFlyWeight(EInventoryDocumentType.MissingAct, "MIS"));
			_types.Add(new InventoryDocumentTypeFlyWeight(EInventoryDocumentType.SurplusAct, "SUR"));
			_types.Add(new InventoryDocumentTypeFlyWeight(EInventoryDocumentType.InventoryAdditional, "INV_ADD"));
			_types.Add(new InventoryDocumentTypeFlyWeight(EInventoryDocumentType.DEPENDENT, "DEP"));
		}

		/// <summary>
		/// Конструктор по коду типа
		/// </summary>
		/// <param name="type">Тип документа инвентаризации</param>
		public InventoryDocumentType(EInventoryDocumentType type)
		{
			foreach (InventoryDocumentTypeFlyWeight item in _types)
			{
				if (item.Type == type)
				{
					_value = item;
					return;
				}
			}
			throw new ArgumentException("Неподдерживаемый тип документа инвентаризации", "type");
		}

		/// <summary>
		/// Конструктор по значению
		/// </summary>
		/// <param name="code">Код типа</param>
		public InventoryDocumentType(string code)
		{
			// Comparison uses string ==, so it is ordinal and case-sensitive: "inv" is rejected. A
			// null code matches nothing and throws.
			foreach (InventoryDocumentTypeFlyWeight item in _types)
			{
				if (item.Code == code)
				{
					_value = item;
					return;
				}
			}
			throw new ArgumentException("Неподдерживаемый тип документа инвентаризации", "code");
		}

		/// <summary>
		/// Тип
		/// </summary>
		public EInventoryDocumentType Type
		{
			get { return _value.Type; }
		}

		/// <summary>
		/// Код
		/// </summary>
		public string Code
		{
			get { return _value.Code; }
		}
	}

	[Serializable]
	// сериализация необходима в связи с доработкой по спискам быстрого доступа
	public class InventoryItem : BusinessObject
    {
		protected Int64 idInventoryItem;

		protected Guid idInventoryItemGlobal;

		/// <summary>
		/// Код документа инвентаризации
		/// </summary>
		protected Int64 idInventory;

		/// <summary>
		/// возможно о чём-то намекает
		/// </summary>
		protected Int32 dependentDocumentNumber;

		/// <summary>
		/// Учётное количество в строке
		/// </summary>
		protected Int32 quantity;

		/// <summary>
		/// Фактическое количество в строке
		/// </summary>
		protected Int32 quantityStore;

		/// <summary>
		/// Признак необходимости учета партии
		/// </summary>
		protected Boolean hasLot;

		/// <summary>
		/// Код партии
		/// </summary>
		protected Int64 idLot;

		protected Int64 idScalingRatio;

		/// <summary>
		/// Код наименования
		/// </summary>
		protected Int64 idGoods;

		/// <summary>
		/// Код поставщика
		/// </summary>
		protected Int64 idSupplier;

		/// <summary>
		/// Признак необходимости учета серии
		/// </summary>
		protected Boolean hasSeries;

		/// <summary>
		/// Код серии
		/// </summary>
		protected Int64 idSeries;

		/// <summary>
		/// Номер серии
		/// </summary>
		protected String seriesNumber;

		/// <summary>
		/// Срок годности
		/// </summary>
		protected DateTime bestBefore;

		/// <summary>
		/// Цена за единицу в розницу в данной строке
		/// </summary>
		protected Decimal retailPrice;

		/// <summary>
		/// Цена за единицу для поставщика в данной строке
		/// </summary>
		protected Decimal supplierPrice;

		/// <summary>
		/// Код группы значений по умолчанию торговой НДС отвечающей за данную строку
		/// </summary>
		protected Int64 idTaxTypeRetail;

		/// <summary>
		/// Код группы значений по умолчанию НДС поставщика отвечающей за данную строку
		/// </summary>
		protected Int64 idTaxTypeSupplier;
		
		
		public InventoryItem()
		{
			IdInventoryItemGlobal = Guid.NewGuid();
		}

		/// <summary>
		/// Copies the goods, lot, series, quantity, price and tax data only. IdInventoryItem and
		/// IdInventory stay 0 and a new global Guid is generated, so the copy is a new row that is
		/// not yet attached to any document.
		/// </summary>
		public InventoryItem(InventoryItem item)
			: this()
		{
			HasLot = item.HasLot;
			IdLot = item.IdLot;
			IdScalingRatio = item.IdScalingRatio;
			Quantity = item.Quantity;
			QuantityStore = item.QuantityStore;
			IdGoods = item.IdGoods;
			IdSupplier = item.IdSupplier;
			HasSeries = item.HasSeries;
			IdSeries = item.IdSeries;
			SeriesNumber = item.SeriesNumber;
			BestBefore = item.BestBefore;
			RetailPrice = item.RetailPrice;
			SupplierPrice = item.SupplierPrice;
			IdTaxTypeRetail = item.IdTaxTypeRetail;
			IdTaxTypeSupplier = item.IdTaxTypeSupplier;
		}

		/// <summary>
		/// Код строки инвентаризации в БД
		/// </summary>
        public Int64 IdInventoryItem
        {
            get { return idInventoryItem; }
			set { idInventoryItem = value; }
        }

		public Guid IdInventoryItemGlobal
		{
			get { return idInventoryItemGlobal; }
			set { idInventoryItemGlobal = value; }
		}

        /// <summary>
        /// Код документа инвентаризации
        /// </summary>
        public Int64 IdInventory
        {
			get { return idInventory; }
			set { idInventory = value; }
        }
		
        /// <summary>
        /// возможно о чём-то намекает
        /// </summary>
        public Int32 DependentDocumentNumber
        {
			// Read-only, and the copy constructor does not carry it over.
			get { return dependentDocumentNumber; }
        }


        /// <summary>
        /// Признак необходимости учета партии
        /// </summary>
        public Boolean HasLot
        {
            get { return hasLot; }
        	set { hasLot = value; }
        }
        
        /// <summary>
        /// Код партии
        /// </summary>
        public Int64 IdLot
        {
            get { return idLot; }
            set { idLot = value; }
        }
        
        public Int64 IdScalingRatio
        {
            get { return idScalingRatio; }
        	set { idScalingRatio = value; }
        }
        
        /// <summary>
        /// Учётное количество в строке
        /// </summary>
    	public Int32 Quantity
        {
            get { return quantity; }
        	set { quantity = value; }
        }
    	
        /// <summary>
        /// Фактическое количество в строке
        /// </summary>
        public Int32 QuantityStore
        {
            get { return quantityStore; }
        	set { quantityStore = value; }
        }
    	
        /// <summary>
        /// Код наименования
        /// </summary>
        public Int64 IdGoods
        {
            get { return idGoods; }
        	set { idGoods = value; }
        }
    	
        /// <summary>
        /// Код поставщика
        /// </summary>
        public Int64 IdSupplier
        {
            get { return idSupplier; }
            set { idSupplier = value; }
        }
        
        /// <summary>
        /// Признак необходимости учета серии
        /// </summary>
        public Boolean HasSeries
        {
            get { return hasSeries; }
        	set { hasSeries = value; }
        }
        
        /// <summary>
        /// Код серии
        /// </summary>
        public Int64 IdSeries
        {
            get { return idSeries; }
        	set { idSeries = value; }
        }

        /// <summary>
        /// Номер серии
        /// </summary>
        public String SeriesNumber
        {
            get { return seriesNumber; }
        	set { seriesNumber = value; }
        }
        
        /// <summary>
        /// Срок годности
        /// </summary>
        public DateTime BestBefore
        {
            get { return bestBefore; }
        	set { bestBefore = value; }
        }
        
        /// <summary>
        /// Цена за единицу в розницу в данной строке
        /// </summary>
        public Decimal RetailPrice
        {
            get { return retailPrice; }
        	set { retailPrice = value; }
        }
        
        /// <summary>
        /// Цена за единицу для поставщика в данной строке
        /// </summary>
        public Decimal SupplierPrice
        {
            get { return supplierPrice; }
        	set { supplierPrice = value; }
        }
        
        /// <summary>
        /// Код группы значений по умолчанию торговой НДС отвечающей за данную строку
        /// </summary>
        public Int64 IdTaxTypeRetail
        {
            get { return idTaxTypeRetail; }
        	set { idTaxTypeRetail = value; }
        }
        
        /// <summary>
        /// Код группы значений по умолчанию НДС поставщика отвечающей за данную строку
        /// </summary>
        public Int64 IdTaxTypeSupplier
        {
            get { return idTaxTypeSupplier; }
        	set { idTaxTypeSupplier = value; }
        }

		/// <summary>
		/// The database row id, so it is 0 for unsaved items and for copies.
		/// </summary>
		public override long ObjectId
		{
			get { return IdInventoryItem; }
		}
	}

	/// <summary>
	/// Read-only shortage row for display. Only the main constructor fills the data properties;
	/// Comment is the one value that can be edited afterwards.
	/// </summary>
	public class InventoryShortageItem
		: ralraRex.MetaData.Core.MetaGe.ITableEditorItem
	{
		/// <summary>
		/// Leaves every property at its default: null strings, DateTime.MinValue and zero
		/// quantities.
		/// </summary>
		[Obsolete]
		public InventoryShortageItem()
		{
		}

		public InventoryShortageItem(
			string goodsName,
			string series,
			DateTime bestBefore,
			string gosContract,
			decimal quantityRem,
			decimal quantityRes,
			decimal quantityInventory
			)
		{
			GoodsName = goodsName;
			Series = series;
			BestBefore = bestBefore;
			GosContract = gosContract;
			QuantityRem = quantityRem;
			QuantityRes = quantityRes;
			QuantityInventory = quantityInventory;
		}

		public string GoodsName { get; private set; }

		/// <summary>
		/// номер серии
		/// </summary>
		public string Series { get; private set; }

		public DateTime BestBefore { get; private set; }

		public string GosContract { get; private set; }

		/// <summary>
		/// Остаток на сдачу
		/// </summary>
		public decimal QuantityRem { get; private set; }

		/// <summary>
		/// Остаток по незавершённым актам выполненных работ
		/// </summary>
		public decimal QuantityRes { get; private set; }

		public decimal QuantityInventory { get; private set; }

		public string Comment { get; set; }
	}

	[Serializable]
	// сериализация необходима в связи с доработкой по спискам быстрого доступа
	public class InventoryType : BusinessObject
	{
		protected Int64 idInventoryType;

		protected String name;

		/// <summary>
		/// Код типа инвенатризации
		/// </summary>
		public Int64 IdInventoryType
		{
			get { return idInventoryType; }
			set { idInventoryType = value; }
		}

		/// <summary>
		/// наименование типа инвентаризации
		/// </summary>
		public String Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// Identity comes from IdInventoryType, so it is 0 until a type is loaded or saved.
		/// </summary>
		public override long ObjectId
		{
			get { return IdInventoryType; }
		}
	}
}
