#pragma warning disable 1591
namespace ralraRex.UpdateServer.Tasks.AutoExportPrintForms
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ACT_RETURN_TO_BUYER")]
	public partial class ACT_RETURN_TO_BUYER : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private long _ID_ACT_RETURN_TO_BUYER;
		
		private long _ID_CONTRACTOR_TO;
		
		private long _ID_STORE_TO;
		
		private long _ID_CONTRACTOR_FROM;
		
		private System.DateTime _DATE;
		
		private string _DOCUMENT_STATE;
		
		private System.Nullable<long> _ID_TABLE_DATA_DOCUMENT_BASE;
		
		private System.Nullable<long> _ID_DOCUMENT_BASE;
		
		private System.Guid _ID_ACT_RETURN_TO_BUYER_GLOBAL;
		
		private string _INCOMING_NUMBER;
		
		private System.Nullable<System.DateTime> _INCOMING_DATE;
		
		private string _INCOMING_BILL_NUMBER;
		
		private System.Nullable<System.DateTime> _INCOMING_BILL_DATE;
		
		private System.Nullable<System.Guid> _ID_DOCUMENT_BASE_GLOBAL;

		private System.Nullable<System.Boolean> _IS_AUTOEXPORTED;
		
		private EntityRef<ACT_RETURN_TO_BUYER> _ACT_RETURN_TO_BUYER2;
		
		private EntitySet<ACT_RETURN_TO_BUYER_ITEM> _ACT_RETURN_TO_BUYER_ITEMs;
		
		private EntitySet<ACT_RETURN_TO_BUYER_ITEM> _ACT_RETURN_TO_BUYER_ITEMs1;
		
		private EntityRef<ACT_RETURN_TO_BUYER> _ACT_RETURN_TO_BUYER1;
		
		private EntityRef<CONTRACTOR> _CONTRACTOR_FROM;
		
		private EntityRef<CONTRACTOR> _CONTRACTOR_TO;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnID_ACT_RETURN_TO_BUYERChanging(long value);
		partial void OnID_ACT_RETURN_TO_BUYERChanged();
		partial void OnID_CONTRACTOR_TOChanging(long value);
		partial void OnID_CONTRACTOR_TOChanged();
		partial void OnID_STORE_TOChanging(long value);
		partial void OnID_STORE_TOChanged();
		partial void OnID_CONTRACTOR_FROMChanging(long value);
		partial void OnID_CONTRACTOR_FROMChanged();
		partial void OnDATEChanging(System.DateTime value);
		partial void OnDATEChanged();
		partial void OnDOCUMENT_STATEChanging(string value);
		partial void OnDOCUMENT_STATEChanged();
		partial void OnID_TABLE_DATA_DOCUMENT_BASEChanging(System.Nullable<long> value);
		partial void OnID_TABLE_DATA_DOCUMENT_BASEChanged();
		partial void OnID_DOCUMENT_BASEChanging(System.Nullable<long> value);
		partial void OnID_DOCUMENT_BASEChanged();
		partial void OnID_ACT_RETURN_TO_BUYER_GLOBALChanging(System.Guid value);
		partial void OnID_ACT_RETURN_TO_BUYER_GLOBALChanged();
		partial void OnINCOMING_NUMBERChanging(string value);
		partial void OnINCOMING_NUMBERChanged();
		partial void OnINCOMING_DATEChanging(System.Nullable<System.DateTime> value);
		partial void OnINCOMING_DATEChanged();
		partial void OnINCOMING_BILL_NUMBERChanging(string value);
		partial void OnINCOMING_BILL_NUMBERChanged();
		partial void OnINCOMING_BILL_DATEChanging(System.Nullable<System.DateTime> value);
		partial void OnINCOMING_BILL_DATEChanged();
		partial void OnID_DOCUMENT_BASE_GLOBALChanging(System.Nullable<System.Guid> value);
		partial void OnID_DOCUMENT_BASE_GLOBALChanged();
		partial void OnIS_AUTOEXPORTEDChanging(System.Nullable<bool> value);
		partial void OnIS_AUTOEXPORTEDChanged();
		#endregion
		
		public ACT_RETURN_TO_BUYER()
		{
			this._ACT_RETURN_TO_BUYER2 = default(EntityRef<ACT_RETURN_TO_BUYER>);
			this._ACT_RETURN_TO_BUYER_ITEMs = new EntitySet<ACT_RETURN_TO_BUYER_ITEM>(new Action<ACT_RETURN_TO_BUYER_ITEM>(this.attach_ACT_RETURN_TO_BUYER_ITEMs), new Action<ACT_RETURN_TO_BUYER_ITEM>(this.detach_ACT_RETURN_TO_BUYER_ITEMs));
			this._ACT_RETURN_TO_BUYER_ITEMs1 = new EntitySet<ACT_RETURN_TO_BUYER_ITEM>(new Action<ACT_RETURN_TO_BUYER_ITEM>(this.attach_ACT_RETURN_TO_BUYER_ITEMs1), new Action<ACT_RETURN_TO_BUYER_ITEM>(this.detach_ACT_RETURN_TO_BUYER_ITEMs1));
			this._ACT_RETURN_TO_BUYER1 = default(EntityRef<ACT_RETURN_TO_BUYER>);
			this._CONTRACTOR_FROM = default(EntityRef<CONTRACTOR>);
			this._CONTRACTOR_TO = default(EntityRef<CONTRACTOR>);
			OnCreated();
		}

		/// <summary>
		/// Собрать строку для формирования хэша. Письмо V82/2019-13860 пп. 2
		/// </summary>
		public string GetChecksumData()
		{
			// Реквизиты сводной части накладной
			var headData = new List<string>();
			var headFields = new string[]
			{
				INCOMING_NUMBER,
				INCOMING_DATE.HasValue ? INCOMING_DATE.Value.ToString("yyyy-MM-dd") : string.Empty,
				INCOMING_BILL_NUMBER,
				INCOMING_BILL_DATE.HasValue ? INCOMING_BILL_DATE.Value.ToString("yyyy-MM-dd") : string.Empty,
			};
			var headdata = string.Join(";", headFields);

			// Реквизиты сведений о товарах
			foreach (var item in Items)
			{
				headData.Add(
					string.Join(";",
						item.Goods.CODE,
						item.QUANTITY.ToString("#0"),
						item.SUPPLIER_PRICE_PER_UNIT.HasValue ? item.SUPPLIER_PRICE_PER_UNIT.Value.ToString("#0.00", System.Globalization.CultureInfo.InvariantCulture) : string.Empty,
						item.VAT_SUP.ToString("#0")
					)
				);
			}

			// Сортировка источника для ASCII сравнения
			headData.Sort(string.CompareOrdinal);

			var result = string.Join(";", new string[] {headdata, string.Join(";", headData)});
			return result;
		}		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_ACT_RETURN_TO_BUYER", AutoSync=AutoSync.OnInsert, DbType="BigInt NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public long ID_ACT_RETURN_TO_BUYER
		{
			get
			{
				return this._ID_ACT_RETURN_TO_BUYER;
			}
			set
			{
				if ((this._ID_ACT_RETURN_TO_BUYER != value))
				{
					if (this._ACT_RETURN_TO_BUYER1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnID_ACT_RETURN_TO_BUYERChanging(value);
					this.SendPropertyChanging();
					this._ID_ACT_RETURN_TO_BUYER = value;
					this.SendPropertyChanged("ID_ACT_RETURN_TO_BUYER");
					this.OnID_ACT_RETURN_TO_BUYERChanged();
				}
			}
		}
		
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
					if (this._CONTRACTOR_TO.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnID_CONTRACTOR_TOChanging(value);
					this.SendPropertyChanging();
					this._ID_CONTRACTOR_TO = value;
					this.SendPropertyChanged("ID_CONTRACTOR_TO");
					this.OnID_CONTRACTOR_TOChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_STORE_TO", DbType="BigInt NOT NULL")]
		public long ID_STORE_TO
		{
			get
			{
				return this._ID_STORE_TO;
			}
			set
			{
				if ((this._ID_STORE_TO != value))
				{
					this.OnID_STORE_TOChanging(value);
					this.SendPropertyChanging();
					this._ID_STORE_TO = value;
					this.SendPropertyChanged("ID_STORE_TO");
					this.OnID_STORE_TOChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_CONTRACTOR_FROM", DbType="BigInt NOT NULL")]
		public long ID_CONTRACTOR_FROM
		{
			get
			{
				return this._ID_CONTRACTOR_FROM;
			}
			set
			{
				if ((this._ID_CONTRACTOR_FROM != value))
				{
					if (this._CONTRACTOR_FROM.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnID_CONTRACTOR_FROMChanging(value);
					this.SendPropertyChanging();
					this._ID_CONTRACTOR_FROM = value;
					this.SendPropertyChanged("ID_CONTRACTOR_FROM");
					this.OnID_CONTRACTOR_FROMChanged();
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
					this.OnDATEChanging(value);
					this.SendPropertyChanging();
					this._DATE = value;
					this.SendPropertyChanged("DATE");
					this.OnDATEChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DOCUMENT_STATE", DbType="VarChar(8) NOT NULL", CanBeNull=false)]
		public string DOCUMENT_STATE
		{
			get
			{
				return this._DOCUMENT_STATE;
			}
			set
			{
				if ((this._DOCUMENT_STATE != value))
				{
					this.OnDOCUMENT_STATEChanging(value);
					this.SendPropertyChanging();
					this._DOCUMENT_STATE = value;
					this.SendPropertyChanged("DOCUMENT_STATE");
					this.OnDOCUMENT_STATEChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_TABLE_DATA_DOCUMENT_BASE", DbType="BigInt")]
		public System.Nullable<long> ID_TABLE_DATA_DOCUMENT_BASE
		{
			get
			{
				return this._ID_TABLE_DATA_DOCUMENT_BASE;
			}
			set
			{
				if ((this._ID_TABLE_DATA_DOCUMENT_BASE != value))
				{
					this.OnID_TABLE_DATA_DOCUMENT_BASEChanging(value);
					this.SendPropertyChanging();
					this._ID_TABLE_DATA_DOCUMENT_BASE = value;
					this.SendPropertyChanged("ID_TABLE_DATA_DOCUMENT_BASE");
					this.OnID_TABLE_DATA_DOCUMENT_BASEChanged();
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
					this.OnID_DOCUMENT_BASEChanging(value);
					this.SendPropertyChanging();
					this._ID_DOCUMENT_BASE = value;
					this.SendPropertyChanged("ID_DOCUMENT_BASE");
					this.OnID_DOCUMENT_BASEChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_ACT_RETURN_TO_BUYER_GLOBAL", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ID_ACT_RETURN_TO_BUYER_GLOBAL
		{
			get
			{
				return this._ID_ACT_RETURN_TO_BUYER_GLOBAL;
			}
			set
			{
				if ((this._ID_ACT_RETURN_TO_BUYER_GLOBAL != value))
				{
					this.OnID_ACT_RETURN_TO_BUYER_GLOBALChanging(value);
					this.SendPropertyChanging();
					this._ID_ACT_RETURN_TO_BUYER_GLOBAL = value;
					this.SendPropertyChanged("ID_ACT_RETURN_TO_BUYER_GLOBAL");
					this.OnID_ACT_RETURN_TO_BUYER_GLOBALChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_INCOMING_NUMBER", DbType="VarChar(50)")]
		public string INCOMING_NUMBER
		{
			get
			{
				return this._INCOMING_NUMBER;
			}
			set
			{
				if ((this._INCOMING_NUMBER != value))
				{
					this.OnINCOMING_NUMBERChanging(value);
					this.SendPropertyChanging();
					this._INCOMING_NUMBER = value;
					this.SendPropertyChanged("INCOMING_NUMBER");
					this.OnINCOMING_NUMBERChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_INCOMING_DATE", DbType="DateTime")]
		public System.Nullable<System.DateTime> INCOMING_DATE
		{
			get
			{
				return this._INCOMING_DATE;
			}
			set
			{
				if ((this._INCOMING_DATE != value))
				{
					this.OnINCOMING_DATEChanging(value);
					this.SendPropertyChanging();
					this._INCOMING_DATE = value;
					this.SendPropertyChanged("INCOMING_DATE");
					this.OnINCOMING_DATEChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_INCOMING_BILL_NUMBER", DbType="VarChar(50)")]
		public string INCOMING_BILL_NUMBER
		{
			get
			{
				return this._INCOMING_BILL_NUMBER;
			}
			set
			{
				if ((this._INCOMING_BILL_NUMBER != value))
				{
					this.OnINCOMING_BILL_NUMBERChanging(value);
					this.SendPropertyChanging();
					this._INCOMING_BILL_NUMBER = value;
					this.SendPropertyChanged("INCOMING_BILL_NUMBER");
					this.OnINCOMING_BILL_NUMBERChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_INCOMING_BILL_DATE", DbType="DateTime")]
		public System.Nullable<System.DateTime> INCOMING_BILL_DATE
		{
			get
			{
				return this._INCOMING_BILL_DATE;
			}
			set
			{
				if ((this._INCOMING_BILL_DATE != value))
				{
					this.OnINCOMING_BILL_DATEChanging(value);
					this.SendPropertyChanging();
					this._INCOMING_BILL_DATE = value;
					this.SendPropertyChanged("INCOMING_BILL_DATE");
					this.OnINCOMING_BILL_DATEChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_DOCUMENT_BASE_GLOBAL", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ID_DOCUMENT_BASE_GLOBAL
		{
			get
			{
				return this._ID_DOCUMENT_BASE_GLOBAL;
			}
			set
			{
				if ((this._ID_DOCUMENT_BASE_GLOBAL != value))
				{
					this.OnID_DOCUMENT_BASE_GLOBALChanging(value);
					this.SendPropertyChanging();
					this._ID_DOCUMENT_BASE_GLOBAL = value;
					this.SendPropertyChanged("ID_DOCUMENT_BASE_GLOBAL");
					this.OnID_DOCUMENT_BASE_GLOBALChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IS_AUTOEXPORTED", DbType="Bit")]
		public System.Nullable<bool> IS_AUTOEXPORTED
		{
			get
			{
				return this._IS_AUTOEXPORTED;
			}
			set
			{
				if ((this._IS_AUTOEXPORTED != value))
				{
					this.OnIS_AUTOEXPORTEDChanging(value);
					this.SendPropertyChanging();
					this._IS_AUTOEXPORTED = value;
					this.SendPropertyChanged("IS_AUTOEXPORTED");
					this.OnIS_AUTOEXPORTEDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ACT_RETURN_TO_BUYER_ACT_RETURN_TO_BUYER", Storage="_ACT_RETURN_TO_BUYER2", ThisKey="ID_ACT_RETURN_TO_BUYER", OtherKey="ID_ACT_RETURN_TO_BUYER", IsUnique=true, IsForeignKey=false)]
		public ACT_RETURN_TO_BUYER ACT_RETURN_TO_BUYER2
		{
			get
			{
				return this._ACT_RETURN_TO_BUYER2.Entity;
			}
			set
			{
				ACT_RETURN_TO_BUYER previousValue = this._ACT_RETURN_TO_BUYER2.Entity;
				if (((previousValue != value) 
							|| (this._ACT_RETURN_TO_BUYER2.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._ACT_RETURN_TO_BUYER2.Entity = null;
						previousValue.ACT_RETURN_TO_BUYER1 = null;
					}
					this._ACT_RETURN_TO_BUYER2.Entity = value;
					if ((value != null))
					{
						value.ACT_RETURN_TO_BUYER1 = this;
					}
					this.SendPropertyChanged("ACT_RETURN_TO_BUYER2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ACT_RETURN_TO_BUYER_ACT_RETURN_TO_BUYER_ITEM", Storage="_ACT_RETURN_TO_BUYER_ITEMs", ThisKey="ID_ACT_RETURN_TO_BUYER_GLOBAL", OtherKey="ID_ACT_RETURN_TO_BUYER_GLOBAL")]
		public EntitySet<ACT_RETURN_TO_BUYER_ITEM> ACT_RETURN_TO_BUYER_ITEMs
		{
			get
			{
				return this._ACT_RETURN_TO_BUYER_ITEMs;
			}
			set
			{
				this._ACT_RETURN_TO_BUYER_ITEMs.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ACT_RETURN_TO_BUYER_ACT_RETURN_TO_BUYER_ITEM1", Storage="_ACT_RETURN_TO_BUYER_ITEMs1", ThisKey="ID_ACT_RETURN_TO_BUYER", OtherKey="ID_ACT_RETURN_TO_BUYER")]
		public EntitySet<ACT_RETURN_TO_BUYER_ITEM> Items
		{
			get
			{
				return this._ACT_RETURN_TO_BUYER_ITEMs1;
			}
			set
			{
				this._ACT_RETURN_TO_BUYER_ITEMs1.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ACT_RETURN_TO_BUYER_ACT_RETURN_TO_BUYER", Storage="_ACT_RETURN_TO_BUYER1", ThisKey="ID_ACT_RETURN_TO_BUYER", OtherKey="ID_ACT_RETURN_TO_BUYER", IsForeignKey=true)]
		public ACT_RETURN_TO_BUYER ACT_RETURN_TO_BUYER1
		{
			get
			{
				return this._ACT_RETURN_TO_BUYER1.Entity;
			}
			set
			{
				ACT_RETURN_TO_BUYER previousValue = this._ACT_RETURN_TO_BUYER1.Entity;
				if (((previousValue != value) 
							|| (this._ACT_RETURN_TO_BUYER1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._ACT_RETURN_TO_BUYER1.Entity = null;
						previousValue.ACT_RETURN_TO_BUYER2 = null;
					}
					this._ACT_RETURN_TO_BUYER1.Entity = value;
					if ((value != null))
					{
						value.ACT_RETURN_TO_BUYER2 = this;
						this._ID_ACT_RETURN_TO_BUYER = value.ID_ACT_RETURN_TO_BUYER;
					}
					else
					{
						this._ID_ACT_RETURN_TO_BUYER = default(long);
					}
					this.SendPropertyChanged("ACT_RETURN_TO_BUYER1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CONTRACTOR_ACT_RETURN_TO_BUYER1", Storage="_CONTRACTOR_FROM", ThisKey="ID_CONTRACTOR_FROM", OtherKey="ID_CONTRACTOR", IsForeignKey=true)]
		public CONTRACTOR CONTRACTOR_FROM
		{
			get
			{
				return this._CONTRACTOR_FROM.Entity;
			}
			set
			{
				CONTRACTOR previousValue = this._CONTRACTOR_FROM.Entity;
				if (((previousValue != value) 
							|| (this._CONTRACTOR_FROM.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._CONTRACTOR_FROM.Entity = null;
						previousValue.ACT_RETURN_TO_BUYERs1.Remove(this);
					}
					this._CONTRACTOR_FROM.Entity = value;
					if ((value != null))
					{
						value.ACT_RETURN_TO_BUYERs1.Add(this);
						this._ID_CONTRACTOR_FROM = value.ID_CONTRACTOR;
					}
					else
					{
						this._ID_CONTRACTOR_FROM = default(long);
					}
					this.SendPropertyChanged("CONTRACTOR_FROM");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CONTRACTOR_ACT_RETURN_TO_BUYER2", Storage="_CONTRACTOR_TO", ThisKey="ID_CONTRACTOR_TO", OtherKey="ID_CONTRACTOR", IsForeignKey=true)]
		public CONTRACTOR CONTRACTOR_TO
		{
			get
			{
				return this._CONTRACTOR_TO.Entity;
			}
			set
			{
				CONTRACTOR previousValue = this._CONTRACTOR_TO.Entity;
				if (((previousValue != value) 
							|| (this._CONTRACTOR_TO.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._CONTRACTOR_TO.Entity = null;
						previousValue.ACT_RETURN_TO_BUYERs2.Remove(this);
					}
					this._CONTRACTOR_TO.Entity = value;
					if ((value != null))
					{
						value.ACT_RETURN_TO_BUYERs2.Add(this);
						this._ID_CONTRACTOR_TO = value.ID_CONTRACTOR;
					}
					else
					{
						this._ID_CONTRACTOR_TO = default(long);
					}
					this.SendPropertyChanged("CONTRACTOR_TO");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void attach_ACT_RETURN_TO_BUYER_ITEMs(ACT_RETURN_TO_BUYER_ITEM entity)
		{
			this.SendPropertyChanging();
			entity.ACT_RETURN_TO_BUYER = this;
		}
		
		private void detach_ACT_RETURN_TO_BUYER_ITEMs(ACT_RETURN_TO_BUYER_ITEM entity)
		{
			this.SendPropertyChanging();
			entity.ACT_RETURN_TO_BUYER = null;
		}
		
		private void attach_ACT_RETURN_TO_BUYER_ITEMs1(ACT_RETURN_TO_BUYER_ITEM entity)
		{
			this.SendPropertyChanging();
			entity.Parent = this;
		}
		
		private void detach_ACT_RETURN_TO_BUYER_ITEMs1(ACT_RETURN_TO_BUYER_ITEM entity)
		{
			this.SendPropertyChanging();
			entity.Parent = null;
		}
	}
}
#pragma warning restore 1591
