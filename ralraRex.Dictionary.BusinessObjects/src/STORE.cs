/*
 * Carries one store as a set of table-mapped values: a numeric key ID_STORE, a Guid
 * ID_STORE_GLOBAL, codes and names, links to a contractor, a store type and three pricing models,
 * and a block of flags and small integer settings. Every property is a plain get/set over its own
 * field. No value is checked, derived or defaulted beyond what the runtime gives a new object: 0,
 * false, Guid.Empty and null. Names such as CONTRACTOR_NAME and STORE_TYPE_MNEMOCODE sit beside
 * the ids they describe.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Склад аптеки: контрагент-владелец, тип склада, модели ценообразования и признаки
	/// учёта.
	/// </summary>
	[Serializable]
	public class STORE : BusinessObject
	{
		#region Private fields
		/// <summary>
		/// ID_STORE carries TableKeyField. Unlike STORE_CODE and STORE_TYPE here, STORE does not
		/// override PrimaryKey.
		/// </summary>
		private long id_store;
		/// <summary>
		/// STORE_CODE rows point at a store by this Guid, not by id_store.
		/// </summary>
		private Guid id_store_global;
		private string mnemocode;
		private string name;
		private long id_contractor;
		/// <summary>
		/// A text copy of the contractor's name kept next to id_contractor. Nothing in this class
		/// keeps the two in step.
		/// </summary>
		private string contractor_name;
		/// <summary>
		/// Holds the same Guid as STORE_TYPE.ID_STORE_TYPE_GLOBAL. store_type_mnemocode keeps that
		/// type's MNEMOCODE as a separate value that is never refreshed from the Guid here.
		/// </summary>
		private Guid id_store_type_global;
		private string store_type_mnemocode;
		/// <summary>
		/// Three independent pricing model ids. On a new object each one is 0, the default for
		/// long, until a caller sets it.
		/// </summary>
		private long id_pricing_pricing_model;
		private long id_pricing_model_opt_price;
		private long id_pricing_model_isg;
		private long id_external_contractor;
		/// <summary>
		/// Guid is a value type, so these links read Guid.Empty rather than null when unset.
		/// </summary>
		private Guid id_replication_network;
		private Guid inventory_custodian;
		/// <summary>
		/// All flags from here through is_use_pricing_model_sample_parameters are false on a new
		/// STORE until they are assigned.
		/// </summary>
		private bool is_accountable;
		private bool is_default;
		/// <summary>
		/// The int settings priority_distribution, edm_sending_type and sno have no range check in
		/// this class, so any integer is accepted.
		/// </summary>
		private int priority_distribution;
		private bool is_wholesale_accounting;
		private bool kiz_scanning;
		private bool is_reference_prices;
		private bool is_internal_barcode;
		private bool is_external_store;
		private bool is_hospital_apteka;
		private bool is_use_pricing_model_sample_parameters;
		private int edm_sending_type;
		private int sno;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_STORE
		/// </summary>
		[TableKeyField()]
		public long ID_STORE
		{
			get { return id_store; }
			set { id_store = value; }
		}

		/// <summary>
		/// ID_STORE_GLOBAL
		/// </summary>
		[TableField()]
		public Guid ID_STORE_GLOBAL
		{
			// This class never generates a Guid, so a new STORE holds Guid.Empty here until a
			// caller assigns one.
			get { return id_store_global; }
			set { id_store_global = value; }
		}

		/// <summary>
		/// MNEMOCODE
		/// </summary>
		[TableField()]
		public string MNEMOCODE
		{
			get { return mnemocode; }
			set { mnemocode = value; }
		}

		/// <summary>
		/// NAME
		/// </summary>
		[TableField()]
		public string NAME
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// ID_CONTRACTOR
		/// </summary>
		[TableField()]
		public long ID_CONTRACTOR
		{
			get { return id_contractor; }
			set { id_contractor = value; }
		}

		/// <summary>
		/// CONTRACTOR_NAME
		/// </summary>
		[TableField()]
		public string CONTRACTOR_NAME
		{
			get { return contractor_name; }
			set { contractor_name = value; }
		}

		/// <summary>
		/// ID_STORE_TYPE_GLOBAL
		/// </summary>
		[TableField()]
		public Guid ID_STORE_TYPE_GLOBAL
		{
			get { return id_store_type_global; }
			set { id_store_type_global = value; }
		}

		/// <summary>
		/// STORE_TYPE_MNEMOCODE
		/// </summary>
		[TableField()]
		public string STORE_TYPE_MNEMOCODE
		{
			get { return store_type_mnemocode; }
			set { store_type_mnemocode = value; }
		}

		/// <summary>
		/// ID_PRICING_PRICING_MODEL
		/// </summary>
		[TableField()]
		public long ID_PRICING_PRICING_MODEL
		{
			get { return id_pricing_pricing_model; }
			set { id_pricing_pricing_model = value; }
		}

		/// <summary>
		/// ID_PRICING_MODEL_OPT_PRICE
		/// </summary>
		[TableField()]
		public long ID_PRICING_MODEL_OPT_PRICE
		{
			get { return id_pricing_model_opt_price; }
			set { id_pricing_model_opt_price = value; }
		}

		/// <summary>
		/// ID_PRICING_MODEL_ISG
		/// </summary>
		[TableField()]
		public long ID_PRICING_MODEL_ISG
		{
			get { return id_pricing_model_isg; }
			set { id_pricing_model_isg = value; }
		}

		/// <summary>
		/// ID_EXTERNAL_CONTRACTOR
		/// </summary>
		[TableField()]
		public long ID_EXTERNAL_CONTRACTOR
		{
			get { return id_external_contractor; }
			set { id_external_contractor = value; }
		}

		/// <summary>
		/// ID_REPLICATION_NETWORK
		/// </summary>
		[TableField()]
		public Guid ID_REPLICATION_NETWORK
		{
			get { return id_replication_network; }
			set { id_replication_network = value; }
		}

		/// <summary>
		/// INVENTORY_CUSTODIAN
		/// </summary>
		[TableField()]
		public Guid INVENTORY_CUSTODIAN
		{
			get { return inventory_custodian; }
			set { inventory_custodian = value; }
		}

		/// <summary>
		/// IS_ACCOUNTABLE
		/// </summary>
		[TableField()]
		public bool IS_ACCOUNTABLE
		{
			get { return is_accountable; }
			set { is_accountable = value; }
		}

		/// <summary>
		/// IS_DEFAULT
		/// </summary>
		[TableField()]
		public bool IS_DEFAULT
		{
			get { return is_default; }
			set { is_default = value; }
		}

		/// <summary>
		/// PRIORITY_DISTRIBUTION
		/// </summary>
		[TableField()]
		public int PRIORITY_DISTRIBUTION
		{
			get { return priority_distribution; }
			set { priority_distribution = value; }
		}

		/// <summary>
		/// IS_WHOLESALE_ACCOUNTING
		/// </summary>
		[TableField()]
		public bool IS_WHOLESALE_ACCOUNTING
		{
			get { return is_wholesale_accounting; }
			set { is_wholesale_accounting = value; }
		}

		/// <summary>
		/// KIZ_SCANNING
		/// </summary>
		[TableField()]
		public bool KIZ_SCANNING
		{
			get { return kiz_scanning; }
			set { kiz_scanning = value; }
		}

		/// <summary>
		/// IS_REFERENCE_PRICES
		/// </summary>
		[TableField()]
		public bool IS_REFERENCE_PRICES
		{
			get { return is_reference_prices; }
			set { is_reference_prices = value; }
		}

		/// <summary>
		/// IS_INTERNAL_BARCODE
		/// </summary>
		[TableField()]
		public bool IS_INTERNAL_BARCODE
		{
			get { return is_internal_barcode; }
			set { is_internal_barcode = value; }
		}

		/// <summary>
		/// IS_EXTERNAL_STORE
		/// </summary>
		[TableField()]
		public bool IS_EXTERNAL_STORE
		{
			get { return is_external_store; }
			set { is_external_store = value; }
		}

		/// <summary>
		/// IS_HOSPITAL_APTEKA
		/// </summary>
		[TableField()]
		public bool IS_HOSPITAL_APTEKA
		{
			get { return is_hospital_apteka; }
			set { is_hospital_apteka = value; }
		}

		/// <summary>
		/// IS_USE_PRICING_MODEL_SAMPLE_PARAMETERS
		/// </summary>
		[TableField()]
		public bool IS_USE_PRICING_MODEL_SAMPLE_PARAMETERS
		{
			get { return is_use_pricing_model_sample_parameters; }
			set { is_use_pricing_model_sample_parameters = value; }
		}

		/// <summary>
		/// EDM_SENDING_TYPE
		/// </summary>
		[TableField()]
		public int EDM_SENDING_TYPE
		{
			get { return edm_sending_type; }
			set { edm_sending_type = value; }
		}

		/// <summary>
		/// SNO
		/// </summary>
		[TableField()]
		public int SNO
		{
			get { return sno; }
			set { sno = value; }
		}

		#endregion
	}
}
