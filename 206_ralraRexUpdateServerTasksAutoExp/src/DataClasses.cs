/*
 * Maps three database tables to LINQ to SQL entity classes: contractors, goods and the items of a
 * return-to-buyer act. Column properties follow one pattern: write only on a real change and raise
 * a changing notification before the field write and a changed notification after it. Each
 * association is kept in step from both ends. A collection side is an EntitySet whose attach and
 * detach callbacks set the matching reference on the added or removed entity. A reference side is
 * an EntityRef whose setter updates the other side's collection and copies the foreign key. Once a
 * reference has been loaded or assigned, setting its foreign-key column directly throws, so
 * relations must be changed through the reference property.
 */
namespace ralraRex.UpdateServer.Tasks.AutoExportPrintForms
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CONTRACTOR")]
	public partial class CONTRACTOR : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name is passed to every changing notification
		/// of this class, so no allocation happens per write, but listeners cannot tell from it
		/// which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Backing field of the primary key; the column is an IDENTITY, so the database assigns it
		/// and AutoSync.OnInsert reads it back after an insert.
		/// </summary>
		private long _ID_CONTRACTOR;
		
		private string _NAME;
		
		/// <summary>
		/// Acts whose ID_CONTRACTOR_FROM equals this contractor's ID_CONTRACTOR, kept in step by
		/// the attach and detach callbacks below.
		/// </summary>
		private EntitySet<ACT_RETURN_TO_BUYER> _ACT_RETURN_TO_BUYERs1;
		
		/// <summary>
		/// Acts whose ID_CONTRACTOR_TO equals this contractor's ID_CONTRACTOR.
		/// </summary>
		private EntitySet<ACT_RETURN_TO_BUYER> _ACT_RETURN_TO_BUYERs2;
		
		/// <summary>
		/// Invoices whose ID_CONTRACTOR_TO equals this contractor's ID_CONTRACTOR.
		/// </summary>
		private EntitySet<INVOICE_OUT> _INVOICE_OUTs;
		
		/// <summary>
		/// Invoices whose ID_PAYER equals this contractor's ID_CONTRACTOR, so one contractor can
		/// appear in two invoice sets through different columns.
		/// </summary>
		private EntitySet<INVOICE_OUT> _INVOICE_OUTs1;
		
    #region Extensibility Method Definitions
    /// <summary>
    /// Optional hooks for another part of this partial class; where no body is supplied, the calls
    /// to them do nothing.
    /// </summary>
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnID_CONTRACTORChanging(long value);
    partial void OnID_CONTRACTORChanged();
    partial void OnNAMEChanging(string value);
    partial void OnNAMEChanged();
    #endregion
		
		/// <summary>
		/// Each EntitySet is given its attach and detach callbacks, which run whenever an entity is
		/// added to or removed from that set. OnCreated is called last, so a hook sees all sets
		/// already built.
		/// </summary>
		public CONTRACTOR()
		{
			this._ACT_RETURN_TO_BUYERs1 = new EntitySet<ACT_RETURN_TO_BUYER>(new Action<ACT_RETURN_TO_BUYER>(this.attach_ACT_RETURN_TO_BUYERs1), new Action<ACT_RETURN_TO_BUYER>(this.detach_ACT_RETURN_TO_BUYERs1));
			this._ACT_RETURN_TO_BUYERs2 = new EntitySet<ACT_RETURN_TO_BUYER>(new Action<ACT_RETURN_TO_BUYER>(this.attach_ACT_RETURN_TO_BUYERs2), new Action<ACT_RETURN_TO_BUYER>(this.detach_ACT_RETURN_TO_BUYERs2));
			this._INVOICE_OUTs = new EntitySet<INVOICE_OUT>(new Action<INVOICE_OUT>(this.attach_INVOICE_OUTs), new Action<INVOICE_OUT>(this.detach_INVOICE_OUTs));
			this._INVOICE_OUTs1 = new EntitySet<INVOICE_OUT>(new Action<INVOICE_OUT>(this.attach_INVOICE_OUTs1), new Action<INVOICE_OUT>(this.detach_INVOICE_OUTs1));
			OnCreated();
		}
		
		/// <summary>
		/// The setter does nothing when the value is unchanged. Otherwise the order is: Changing
		/// hook, PropertyChanging (before the write, while the old value can still be recorded),
		/// field write, PropertyChanged, then Changed hook. For example, setting 5 over 5 raises no
		/// events, while setting 7 over 5 raises both.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_CONTRACTOR", AutoSync=AutoSync.OnInsert, DbType="BigInt NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		public long ID_CONTRACTOR
		{
			get
			{
				return this._ID_CONTRACTOR;
			}
			set
			{
				if ((this._ID_CONTRACTOR != value))
				{
					this.OnID_CONTRACTORChanging(value);
					this.SendPropertyChanging();
					this._ID_CONTRACTOR = value;
					this.SendPropertyChanged("ID_CONTRACTOR");
					this.OnID_CONTRACTORChanged();
				}
			}
		}
		
		/// <summary>
		/// The column is NOT NULL with at most 255 characters; UpdateCheck.Never leaves it out of
		/// the optimistic concurrency check on update.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NAME", DbType="VarChar(255) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string NAME
		{
			get
			{
				return this._NAME;
			}
			set
			{
				if ((this._NAME != value))
				{
					this.OnNAMEChanging(value);
					this.SendPropertyChanging();
					this._NAME = value;
					this.SendPropertyChanged("NAME");
					this.OnNAMEChanged();
				}
			}
		}
		
		/// <summary>
		/// Assigning a collection calls Assign, which replaces the set's contents, so the detach
		/// and attach callbacks run for removed and added acts.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CONTRACTOR_ACT_RETURN_TO_BUYER1", Storage="_ACT_RETURN_TO_BUYERs1", ThisKey="ID_CONTRACTOR", OtherKey="ID_CONTRACTOR_FROM")]
		public EntitySet<ACT_RETURN_TO_BUYER> ACT_RETURN_TO_BUYERs1
		{
			get
			{
				return this._ACT_RETURN_TO_BUYERs1;
			}
			set
			{
				this._ACT_RETURN_TO_BUYERs1.Assign(value);
			}
		}
		
		/// <summary>
		/// Same as ACT_RETURN_TO_BUYERs1, but joined through ID_CONTRACTOR_TO.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CONTRACTOR_ACT_RETURN_TO_BUYER2", Storage="_ACT_RETURN_TO_BUYERs2", ThisKey="ID_CONTRACTOR", OtherKey="ID_CONTRACTOR_TO")]
		public EntitySet<ACT_RETURN_TO_BUYER> ACT_RETURN_TO_BUYERs2
		{
			get
			{
				return this._ACT_RETURN_TO_BUYERs2;
			}
			set
			{
				this._ACT_RETURN_TO_BUYERs2.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CONTRACTOR_INVOICE_OUT", Storage="_INVOICE_OUTs", ThisKey="ID_CONTRACTOR", OtherKey="ID_CONTRACTOR_TO")]
		public EntitySet<INVOICE_OUT> INVOICE_OUTs
		{
			get
			{
				return this._INVOICE_OUTs;
			}
			set
			{
				this._INVOICE_OUTs.Assign(value);
			}
		}
		
		/// <summary>
		/// Joins through ID_PAYER, whereas INVOICE_OUTs joins through ID_CONTRACTOR_TO.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CONTRACTOR_INVOICE_OUT1", Storage="_INVOICE_OUTs1", ThisKey="ID_CONTRACTOR", OtherKey="ID_PAYER")]
		public EntitySet<INVOICE_OUT> INVOICE_OUTs1
		{
			get
			{
				return this._INVOICE_OUTs1;
			}
			set
			{
				this._INVOICE_OUTs1.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raised before any field is written. The null check skips the call when no handler is
		/// subscribed.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing notification, this builds new arguments for each call so the changed
		/// property's name is carried.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Fires this contractor's changing notification, then points the added act's
		/// CONTRACTOR_FROM back at this contractor so both ends agree.
		/// </summary>
		private void attach_ACT_RETURN_TO_BUYERs1(ACT_RETURN_TO_BUYER entity)
		{
			this.SendPropertyChanging();
			entity.CONTRACTOR_FROM = this;
		}
		
		/// <summary>
		/// Clears the removed act's CONTRACTOR_FROM so it no longer points to this contractor.
		/// </summary>
		private void detach_ACT_RETURN_TO_BUYERs1(ACT_RETURN_TO_BUYER entity)
		{
			this.SendPropertyChanging();
			entity.CONTRACTOR_FROM = null;
		}
		
		private void attach_ACT_RETURN_TO_BUYERs2(ACT_RETURN_TO_BUYER entity)
		{
			this.SendPropertyChanging();
			entity.CONTRACTOR_TO = this;
		}
		
		private void detach_ACT_RETURN_TO_BUYERs2(ACT_RETURN_TO_BUYER entity)
		{
			this.SendPropertyChanging();
			entity.CONTRACTOR_TO = null;
		}
		
		private void attach_INVOICE_OUTs(INVOICE_OUT entity)
		{
			this.SendPropertyChanging();
			entity.CONTRACTOR = this;
		}
		
		private void detach_INVOICE_OUTs(INVOICE_OUT entity)
		{
			this.SendPropertyChanging();
			entity.CONTRACTOR = null;
		}
		
		/// <summary>
		/// The INVOICE_OUTs1 set is paired with the CONTRACTOR1 reference, just as INVOICE_OUTs is
		/// paired with CONTRACTOR.
		/// </summary>
		private void attach_INVOICE_OUTs1(INVOICE_OUT entity)
		{
			this.SendPropertyChanging();
			entity.CONTRACTOR1 = this;
		}
		
		private void detach_INVOICE_OUTs1(INVOICE_OUT entity)
		{
			this.SendPropertyChanging();
			entity.CONTRACTOR1 = null;
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ACT_RETURN_TO_BUYER_ITEM")]
	public partial class ACT_RETURN_TO_BUYER_ITEM : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private long _ID_ACT_RETURN_TO_BUYER_ITEM;
		
		/// <summary>
		/// Numeric key matched by the Parent association; it is written directly by the Parent
		/// setter.
		/// </summary>
		private long _ID_ACT_RETURN_TO_BUYER;
		
		private decimal _QUANTITY;
		
		private System.Nullable<long> _ID_GOODS;
		
		private System.Nullable<decimal> _SUPPLIER_PRICE_PER_UNIT;
		
		/// <summary>
		/// Non-null GUID identifying this item.
		/// </summary>
		private System.Guid _ID_ACT_RETURN_TO_BUYER_ITEM_GLOBAL;
		
		/// <summary>
		/// Nullable GUID matched by the ACT_RETURN_TO_BUYER association; it is written directly by
		/// that association's setter.
		/// </summary>
		private System.Nullable<System.Guid> _ID_ACT_RETURN_TO_BUYER_GLOBAL;
		
		private decimal _VAT_SUP;
		
		/// <summary>
		/// Two references to the same entity type through different keys: this one through the
		/// GUID, and _ACT_RETURN_TO_BUYER1 (exposed as Parent) through the numeric key.
		/// </summary>
		private EntityRef<ACT_RETURN_TO_BUYER> _ACT_RETURN_TO_BUYER;
		
		private EntityRef<ACT_RETURN_TO_BUYER> _ACT_RETURN_TO_BUYER1;
		
		private EntityRef<GOODS> _Goods;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnID_ACT_RETURN_TO_BUYER_ITEMChanging(long value);
    partial void OnID_ACT_RETURN_TO_BUYER_ITEMChanged();
    partial void OnID_ACT_RETURN_TO_BUYERChanging(long value);
    partial void OnID_ACT_RETURN_TO_BUYERChanged();
    partial void OnQUANTITYChanging(decimal value);
    partial void OnQUANTITYChanged();
    partial void OnID_GOODSChanging(System.Nullable<long> value);
    partial void OnID_GOODSChanged();
    partial void OnSUPPLIER_PRICE_PER_UNITChanging(System.Nullable<decimal> value);
    partial void OnSUPPLIER_PRICE_PER_UNITChanged();
    partial void OnID_ACT_RETURN_TO_BUYER_ITEM_GLOBALChanging(System.Guid value);
    partial void OnID_ACT_RETURN_TO_BUYER_ITEM_GLOBALChanged();
    partial void OnID_ACT_RETURN_TO_BUYER_GLOBALChanging(System.Nullable<System.Guid> value);
    partial void OnID_ACT_RETURN_TO_BUYER_GLOBALChanged();
    partial void OnVAT_SUPChanging(decimal value);
    partial void OnVAT_SUPChanged();
    #endregion
		
		/// <summary>
		/// Default EntityRefs are empty and count as neither loaded nor assigned, so the
		/// foreign-key setters accept writes until a reference is loaded or set.
		/// </summary>
		public ACT_RETURN_TO_BUYER_ITEM()
		{
			this._ACT_RETURN_TO_BUYER = default(EntityRef<ACT_RETURN_TO_BUYER>);
			this._ACT_RETURN_TO_BUYER1 = default(EntityRef<ACT_RETURN_TO_BUYER>);
			this._Goods = default(EntityRef<GOODS>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_ACT_RETURN_TO_BUYER_ITEM", AutoSync=AutoSync.OnInsert, DbType="BigInt NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		public long ID_ACT_RETURN_TO_BUYER_ITEM
		{
			get
			{
				return this._ID_ACT_RETURN_TO_BUYER_ITEM;
			}
			set
			{
				if ((this._ID_ACT_RETURN_TO_BUYER_ITEM != value))
				{
					this.OnID_ACT_RETURN_TO_BUYER_ITEMChanging(value);
					this.SendPropertyChanging();
					this._ID_ACT_RETURN_TO_BUYER_ITEM = value;
					this.SendPropertyChanged("ID_ACT_RETURN_TO_BUYER_ITEM");
					this.OnID_ACT_RETURN_TO_BUYER_ITEMChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_ACT_RETURN_TO_BUYER", DbType="BigInt NOT NULL", UpdateCheck=UpdateCheck.Never)]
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
					// Once Parent has been loaded or assigned, a direct key change would
					// contradict it, so the write is refused with an exception; change Parent
					// instead.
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
		
		/// <summary>
		/// Decimal(15,7) holds up to 8 integer digits and 7 fractional digits.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_QUANTITY", DbType="Decimal(15,7) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal QUANTITY
		{
			get
			{
				return this._QUANTITY;
			}
			set
			{
				if ((this._QUANTITY != value))
				{
					this.OnQUANTITYChanging(value);
					this.SendPropertyChanging();
					this._QUANTITY = value;
					this.SendPropertyChanged("QUANTITY");
					this.OnQUANTITYChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_GOODS", DbType="BigInt", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<long> ID_GOODS
		{
			get
			{
				return this._ID_GOODS;
			}
			set
			{
				if ((this._ID_GOODS != value))
				{
					// Refuses a direct key change once the Goods reference has been loaded or
					// assigned.
					if (this._Goods.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnID_GOODSChanging(value);
					this.SendPropertyChanging();
					this._ID_GOODS = value;
					this.SendPropertyChanged("ID_GOODS");
					this.OnID_GOODSChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SUPPLIER_PRICE_PER_UNIT", DbType="Money", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<decimal> SUPPLIER_PRICE_PER_UNIT
		{
			get
			{
				return this._SUPPLIER_PRICE_PER_UNIT;
			}
			set
			{
				if ((this._SUPPLIER_PRICE_PER_UNIT != value))
				{
					this.OnSUPPLIER_PRICE_PER_UNITChanging(value);
					this.SendPropertyChanging();
					this._SUPPLIER_PRICE_PER_UNIT = value;
					this.SendPropertyChanged("SUPPLIER_PRICE_PER_UNIT");
					this.OnSUPPLIER_PRICE_PER_UNITChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_ACT_RETURN_TO_BUYER_ITEM_GLOBAL", DbType="UniqueIdentifier NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public System.Guid ID_ACT_RETURN_TO_BUYER_ITEM_GLOBAL
		{
			get
			{
				return this._ID_ACT_RETURN_TO_BUYER_ITEM_GLOBAL;
			}
			set
			{
				if ((this._ID_ACT_RETURN_TO_BUYER_ITEM_GLOBAL != value))
				{
					this.OnID_ACT_RETURN_TO_BUYER_ITEM_GLOBALChanging(value);
					this.SendPropertyChanging();
					this._ID_ACT_RETURN_TO_BUYER_ITEM_GLOBAL = value;
					this.SendPropertyChanged("ID_ACT_RETURN_TO_BUYER_ITEM_GLOBAL");
					this.OnID_ACT_RETURN_TO_BUYER_ITEM_GLOBALChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_ACT_RETURN_TO_BUYER_GLOBAL", DbType="UniqueIdentifier", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<System.Guid> ID_ACT_RETURN_TO_BUYER_GLOBAL
		{
			get
			{
				return this._ID_ACT_RETURN_TO_BUYER_GLOBAL;
			}
			set
			{
				if ((this._ID_ACT_RETURN_TO_BUYER_GLOBAL != value))
				{
					// Refuses a direct GUID change once the ACT_RETURN_TO_BUYER reference has been
					// loaded or assigned.
					if (this._ACT_RETURN_TO_BUYER.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnID_ACT_RETURN_TO_BUYER_GLOBALChanging(value);
					this.SendPropertyChanging();
					this._ID_ACT_RETURN_TO_BUYER_GLOBAL = value;
					this.SendPropertyChanged("ID_ACT_RETURN_TO_BUYER_GLOBAL");
					this.OnID_ACT_RETURN_TO_BUYER_GLOBALChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VAT_SUP", DbType="Money NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal VAT_SUP
		{
			get
			{
				return this._VAT_SUP;
			}
			set
			{
				if ((this._VAT_SUP != value))
				{
					this.OnVAT_SUPChanging(value);
					this.SendPropertyChanging();
					this._VAT_SUP = value;
					this.SendPropertyChanged("VAT_SUP");
					this.OnVAT_SUPChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ACT_RETURN_TO_BUYER_ACT_RETURN_TO_BUYER_ITEM", Storage="_ACT_RETURN_TO_BUYER", ThisKey="ID_ACT_RETURN_TO_BUYER_GLOBAL", OtherKey="ID_ACT_RETURN_TO_BUYER_GLOBAL", IsForeignKey=true)]
		public ACT_RETURN_TO_BUYER ACT_RETURN_TO_BUYER
		{
			get
			{
				return this._ACT_RETURN_TO_BUYER.Entity;
			}
			set
			{
				// The body runs when the value differs or the reference was never loaded or
				// assigned, so even assigning null to an untouched reference marks it assigned.
				ACT_RETURN_TO_BUYER previousValue = this._ACT_RETURN_TO_BUYER.Entity;
				if (((previousValue != value) 
							|| (this._ACT_RETURN_TO_BUYER.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the old act's collection is told to
						// remove this item, so any call back into this setter sees it already
						// empty.
						this._ACT_RETURN_TO_BUYER.Entity = null;
						previousValue.ACT_RETURN_TO_BUYER_ITEMs.Remove(this);
					}
					this._ACT_RETURN_TO_BUYER.Entity = value;
					if ((value != null))
					{
						value.ACT_RETURN_TO_BUYER_ITEMs.Add(this);
						// The field is written directly because the guarded property setter would
						// throw now that the reference is assigned. For example, an act with GUID
						// g gives this item ID_ACT_RETURN_TO_BUYER_GLOBAL = g; passing null clears
						// it to null.
						this._ID_ACT_RETURN_TO_BUYER_GLOBAL = value.ID_ACT_RETURN_TO_BUYER_GLOBAL;
					}
					else
					{
						this._ID_ACT_RETURN_TO_BUYER_GLOBAL = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("ACT_RETURN_TO_BUYER");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ACT_RETURN_TO_BUYER_ACT_RETURN_TO_BUYER_ITEM1", Storage="_ACT_RETURN_TO_BUYER1", ThisKey="ID_ACT_RETURN_TO_BUYER", OtherKey="ID_ACT_RETURN_TO_BUYER", IsForeignKey=true)]
		public ACT_RETURN_TO_BUYER Parent
		{
			get
			{
				return this._ACT_RETURN_TO_BUYER1.Entity;
			}
			set
			{
				// Same synchronisation as ACT_RETURN_TO_BUYER, but through the act's Items
				// collection and the numeric key.
				ACT_RETURN_TO_BUYER previousValue = this._ACT_RETURN_TO_BUYER1.Entity;
				if (((previousValue != value) 
							|| (this._ACT_RETURN_TO_BUYER1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._ACT_RETURN_TO_BUYER1.Entity = null;
						previousValue.Items.Remove(this);
					}
					this._ACT_RETURN_TO_BUYER1.Entity = value;
					if ((value != null))
					{
						value.Items.Add(this);
						this._ID_ACT_RETURN_TO_BUYER = value.ID_ACT_RETURN_TO_BUYER;
					}
					else
					{
						// The key is non-nullable, so detaching from any parent leaves
						// ID_ACT_RETURN_TO_BUYER at 0 rather than null.
						this._ID_ACT_RETURN_TO_BUYER = default(long);
					}
					this.SendPropertyChanged("Parent");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="GOODS_ACT_RETURN_TO_BUYER_ITEM", Storage="_Goods", ThisKey="ID_GOODS", OtherKey="ID_GOODS", IsForeignKey=true)]
		public GOODS Goods
		{
			get
			{
				return this._Goods.Entity;
			}
			set
			{
				// Same pattern for goods: the item moves from the old goods' Item collection to
				// the new one and copies its ID_GOODS, or gets null when value is null.
				GOODS previousValue = this._Goods.Entity;
				if (((previousValue != value) 
							|| (this._Goods.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Goods.Entity = null;
						previousValue.Item.Remove(this);
					}
					this._Goods.Entity = value;
					if ((value != null))
					{
						value.Item.Add(this);
						this._ID_GOODS = value.ID_GOODS;
					}
					else
					{
						this._ID_GOODS = default(Nullable<long>);
					}
					this.SendPropertyChanged("Goods");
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
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.GOODS")]
	public partial class GOODS : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private long _ID_GOODS;
		
		private string _CODE;
		
		/// <summary>
		/// Items whose ID_GOODS equals this goods' ID_GOODS.
		/// </summary>
		private EntitySet<ACT_RETURN_TO_BUYER_ITEM> _Item;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnID_GOODSChanging(long value);
    partial void OnID_GOODSChanged();
    partial void OnCODEChanging(string value);
    partial void OnCODEChanged();
    #endregion
		
		/// <summary>
		/// The Item set is given the attach and detach callbacks before the OnCreated hook runs.
		/// </summary>
		public GOODS()
		{
			this._Item = new EntitySet<ACT_RETURN_TO_BUYER_ITEM>(new Action<ACT_RETURN_TO_BUYER_ITEM>(this.attach_Item), new Action<ACT_RETURN_TO_BUYER_ITEM>(this.detach_Item));
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_GOODS", AutoSync=AutoSync.OnInsert, DbType="BigInt NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		public long ID_GOODS
		{
			get
			{
				return this._ID_GOODS;
			}
			set
			{
				if ((this._ID_GOODS != value))
				{
					this.OnID_GOODSChanging(value);
					this.SendPropertyChanging();
					this._ID_GOODS = value;
					this.SendPropertyChanged("ID_GOODS");
					this.OnID_GOODSChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable code of at most 16 characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CODE", DbType="VarChar(16)", UpdateCheck=UpdateCheck.Never)]
		public string CODE
		{
			get
			{
				return this._CODE;
			}
			set
			{
				if ((this._CODE != value))
				{
					this.OnCODEChanging(value);
					this.SendPropertyChanging();
					this._CODE = value;
					this.SendPropertyChanged("CODE");
					this.OnCODEChanged();
				}
			}
		}
		
		/// <summary>
		/// Assign replaces the set's contents and runs attach_Item or detach_Item for each item
		/// added or removed.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="GOODS_ACT_RETURN_TO_BUYER_ITEM", Storage="_Item", ThisKey="ID_GOODS", OtherKey="ID_GOODS")]
		public EntitySet<ACT_RETURN_TO_BUYER_ITEM> Item
		{
			get
			{
				return this._Item;
			}
			set
			{
				this._Item.Assign(value);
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
		
		/// <summary>
		/// Setting the item's Goods to this copies this ID_GOODS into the item through the Goods
		/// setter; if the item already references this goods, that setter does nothing.
		/// </summary>
		private void attach_Item(ACT_RETURN_TO_BUYER_ITEM entity)
		{
			this.SendPropertyChanging();
			entity.Goods = this;
		}
		
		/// <summary>
		/// Setting Goods to null through its setter also resets the item's ID_GOODS to null.
		/// </summary>
		private void detach_Item(ACT_RETURN_TO_BUYER_ITEM entity)
		{
			this.SendPropertyChanging();
			entity.Goods = null;
		}
	}
}
