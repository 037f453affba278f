/*
 * Holds one contractor as a flat record: a long key and a Guid, names and requisites, and tax,
 * licence, document-exchange, invoice-import and motivation settings. It also carries lists of
 * codes, group memberships and users, plus an IMPORT_EXPORT settings object. ToXml copies the
 * scalar fields, one child node each, under a node the caller supplies; the lists and
 * IMPORT_EXPORT are not part of that output. LoadDetail refills CONTRACTOR_GROUP_LIST through a
 * business-logic class found by its type name at run time and filtered by ID_CONTRACTOR, so the
 * key must be set before it is called. BusinessObjectId and BusinessObjectName hand ID_CONTRACTOR
 * and NAME to code that works through IBusinessObjectMembers.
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
	/// Контрагент: поставщик, покупатель или своя организация, с реквизитами,
	/// настройками электронного документооборота, приёма накладных и мотивации.
	/// </summary>
	[Serializable]
	public class CONTRACTOR : BusinessObject, IBusinessObjectMembers
	{
		#region Private fields
		/// <summary>
		/// Numeric key of the record. LoadDetail builds its filter from it, and BusinessObjectId
		/// reads and writes it.
		/// </summary>
		private long id_contractor;
		/// <summary>
		/// Guid identity kept next to the numeric key; ToXml writes both as separate nodes.
		/// </summary>
		private Guid id_contractor_global;
		private string name;
		private string full_name;
		private string inn;
		private bool use_vat;
		private bool is_comittent;
		private bool is_hub;
		private bool is_wholesale_markup_only;
		private bool trusted_supplier;
		private bool no_autocomplaint;
		/// <summary>
		/// Nullable so that "not set" can be told apart from 0; ToXml leaves the node out entirely
		/// while it is null.
		/// </summary>
		private short? kiz_acception_type;
		private string kiz_code;
		private string relation_name_2_co;
		private Guid id_replication_network;
		private decimal bonus_mz;
		private bool bonus_mz_active;
		private int sno;
		private long id_pricing_pricing_model;
		private int days_of_deferred_payment;
		private int days_of_delivery;
		private decimal encashment_procent;
		private decimal equairing_procent;
		/// <summary>
		/// The two begin dates are nullable, unlike med_date, farm_date and the licence dates
		/// below. ToXml writes the begin dates only when they hold a value.
		/// </summary>
		private DateTime? med_begin_date;
		private DateTime? farm_begin_date;
		/// <summary>
		/// A plain DateTime, so a contractor that never had it set carries DateTime.MinValue, and
		/// ToXml writes that value like any other date.
		/// </summary>
		private DateTime med_date;
		private DateTime farm_date;
		private DateTime lic2_date;
		private DateTime lic3_date;
		private bool edm_participant;
		private int edm_operator_type;
		private DateTime edm_start_date;
		private string edm_external_id;
		private string edm_box_id;
		private string edm_department_id;
		private string zdr_token;
		private string zdr_region_code;
		private string zdr_apt_code;
		private string esfi_export_path;
		private string import_provider;
		private string invoice_access_point;
		private string invoice_loader_settings_file_name;
		private string folder_invoice_import;
		private string bonuses;
		private int margin_code;
		private int skip_profit_check_type;
		private int bonus_unit_add_sale_internet_order;
		private decimal bonus_add_sale_internet_order;
		private bool motivation_active_internet_order;
		private bool motivation_active_add_sale_internet_order;
		private int period_regl_build_internet_order;
		private decimal sum_penalty_internet_order;
		private decimal sum_premium_internet_order;
		/// <summary>
		/// Created with the object, so a new contractor starts with an empty list of codes rather
		/// than null.
		/// </summary>
		private List<CONTRACTOR_CODE> contractor_codes = new List<CONTRACTOR_CODE>();
		/// <summary>
		/// Created empty with the object. LoadDetail clears and refills this same list instance in
		/// place, as long as the setter has not put another list, or null, here.
		/// </summary>
		private List<CONTRACTOR_2_CONTRACTOR_GROUP> contractor_group_list = new List<CONTRACTOR_2_CONTRACTOR_GROUP>();
		/// <summary>
		/// Rows of a generic client-side type rather than a typed business object; the Users
		/// property hands out this list and has no setter.
		/// </summary>
		private List<ralraRex.MetaData.Client.DataRowItem> users = new List<ralraRex.MetaData.Client.DataRowItem>();
		/// <summary>
		/// A long held among the string codes. ToXml writes it as a number, next to CODE and MCOD.
		/// </summary>
		private long a_cod;
		private string code;
		private string mcod;
		private string sbis_code;
		private string legal_pers;
		private string legal_pers_short;
		private string name_prefix;
		private string name_suffix;
		private string doc_prefix;
		private string contract_name;
		private string tax_reg_cert;
		private string director_fio;
		private string director_doc;
		private string buh_fio;
		private string buh_doc;
		private Guid id_mol;
		private bool is_filial;
		private string filial_name;
		private long id_contractor_parent;
		private Guid id_contractor_parent_global;
		private bool is_member_of_the_eec;
		private bool make_schet_factura;
		private bool check_contracts;
		private bool check_crc;
		private string med_lic;
		private string farm_lic;
		private string lic_2;
		private string lic_3;
		private string export_access_point;
		private string update_inform_access_point;
		private decimal motivation_percent;
		private string kiz_host;
		private string kiz_client_id;
		private string kiz_client_secret;
		private string kiz_ef_host;
		private int kiz_ef_port;
		private bool kiz_ef_use;
		private bool kiz_is_fl;
		private bool import_from_mdlp;
		private DateTime date_deleted;
		/// <summary>
		/// Created with the object, so IMPORT_EXPORT is never null on a fresh contractor, unless a
		/// caller sets it to null.
		/// </summary>
		private CONTRACTOR_IMPORT_EXPORT import_export = new CONTRACTOR_IMPORT_EXPORT();
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_CONTRACTOR
		/// </summary>
		[TableKeyField()]
		public long ID_CONTRACTOR
		{
			// Read by BusinessObjectId and by LoadDetail's filter, so all three see the same key.
			get { return id_contractor; }
			// Changing the key does not touch CONTRACTOR_GROUP_LIST. After a change, the list
			// still holds the groups loaded for the old key until LoadDetail runs again.
			set { id_contractor = value; }
		}

		/// <summary>
		/// ID_CONTRACTOR_GLOBAL
		/// </summary>
		[TableField()]
		public Guid ID_CONTRACTOR_GLOBAL
		{
			// Global identity, independent of the numeric key. Nothing in this class keeps the two
			// in step.
			get { return id_contractor_global; }
			set { id_contractor_global = value; }
		}

		/// <summary>
		/// NAME
		/// </summary>
		[TableField()]
		public string NAME
		{
			// Also served as BusinessObjectName, so a change here shows up wherever the contractor
			// is listed through IBusinessObjectMembers.
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// FULL_NAME
		/// </summary>
		[TableField()]
		public string FULL_NAME
		{
			get { return full_name; }
			set { full_name = value; }
		}

		/// <summary>
		/// INN
		/// </summary>
		[TableField()]
		public string INN
		{
			get { return inn; }
			set { inn = value; }
		}

		/// <summary>
		/// USE_VAT
		/// </summary>
		[TableField()]
		public bool USE_VAT
		{
			get { return use_vat; }
			set { use_vat = value; }
		}

		/// <summary>
		/// IS_COMITTENT
		/// </summary>
		[TableField()]
		public bool IS_COMITTENT
		{
			get { return is_comittent; }
			set { is_comittent = value; }
		}

		/// <summary>
		/// IS_HUB
		/// </summary>
		[TableField()]
		public bool IS_HUB
		{
			get { return is_hub; }
			set { is_hub = value; }
		}

		/// <summary>
		/// IS_WHOLESALE_MARKUP_ONLY
		/// </summary>
		[TableField()]
		public bool IS_WHOLESALE_MARKUP_ONLY
		{
			get { return is_wholesale_markup_only; }
			set { is_wholesale_markup_only = value; }
		}

		/// <summary>
		/// TRUSTED_SUPPLIER
		/// </summary>
		[TableField()]
		public bool TRUSTED_SUPPLIER
		{
			get { return trusted_supplier; }
			set { trusted_supplier = value; }
		}

		/// <summary>
		/// NO_AUTOCOMPLAINT
		/// </summary>
		[TableField()]
		public bool NO_AUTOCOMPLAINT
		{
			get { return no_autocomplaint; }
			set { no_autocomplaint = value; }
		}

		/// <summary>
		/// KIZ_ACCEPTION_TYPE
		/// </summary>
		[TableField()]
		public short? KIZ_ACCEPTION_TYPE
		{
			// Null means the value was never given, which is not the same as 0. For example, 0
			// produces a KIZ_ACCEPTION_TYPE node holding 0 in ToXml, while null produces no node.
			get { return kiz_acception_type; }
			set { kiz_acception_type = value; }
		}

		/// <summary>
		/// KIZ_CODE
		/// </summary>
		[TableField()]
		public string KIZ_CODE
		{
			get { return kiz_code; }
			set { kiz_code = value; }
		}

		/// <summary>
		/// RELATION_NAME_2_CO
		/// </summary>
		[TableField()]
		public string RELATION_NAME_2_CO
		{
			get { return relation_name_2_co; }
			set { relation_name_2_co = value; }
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
		/// BONUS_MZ
		/// </summary>
		[TableField()]
		public decimal BONUS_MZ
		{
			get { return bonus_mz; }
			set { bonus_mz = value; }
		}

		/// <summary>
		/// BONUS_MZ_ACTIVE
		/// </summary>
		[TableField()]
		public bool BONUS_MZ_ACTIVE
		{
			get { return bonus_mz_active; }
			set { bonus_mz_active = value; }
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
		/// DAYS_OF_DEFERRED_PAYMENT
		/// </summary>
		[TableField()]
		public int DAYS_OF_DEFERRED_PAYMENT
		{
			get { return days_of_deferred_payment; }
			set { days_of_deferred_payment = value; }
		}

		/// <summary>
		/// DAYS_OF_DELIVERY
		/// </summary>
		[TableField()]
		public int DAYS_OF_DELIVERY
		{
			get { return days_of_delivery; }
			set { days_of_delivery = value; }
		}

		/// <summary>
		/// ENCASHMENT_PROCENT
		/// </summary>
		[TableField()]
		public decimal ENCASHMENT_PROCENT
		{
			get { return encashment_procent; }
			set { encashment_procent = value; }
		}

		/// <summary>
		/// EQUAIRING_PROCENT
		/// </summary>
		[TableField()]
		public decimal EQUAIRING_PROCENT
		{
			get { return equairing_procent; }
			set { equairing_procent = value; }
		}

		/// <summary>
		/// MED_BEGIN_DATE
		/// </summary>
		[TableField()]
		public DateTime? MED_BEGIN_DATE
		{
			// Returns null while no date is set; ToXml then omits MED_BEGIN_DATE instead of
			// writing a placeholder date.
			get { return med_begin_date; }
			set { med_begin_date = value; }
		}

		/// <summary>
		/// FARM_BEGIN_DATE
		/// </summary>
		[TableField()]
		public DateTime? FARM_BEGIN_DATE
		{
			// Same rule as MED_BEGIN_DATE: null means no FARM_BEGIN_DATE node in the XML.
			get { return farm_begin_date; }
			set { farm_begin_date = value; }
		}

		/// <summary>
		/// MED_DATE
		/// </summary>
		[TableField()]
		public DateTime MED_DATE
		{
			// Unlike MED_BEGIN_DATE, this cannot be null, so "no date" reaches the XML as
			// DateTime.MinValue.
			get { return med_date; }
			set { med_date = value; }
		}

		/// <summary>
		/// FARM_DATE
		/// </summary>
		[TableField()]
		public DateTime FARM_DATE
		{
			get { return farm_date; }
			set { farm_date = value; }
		}

		/// <summary>
		/// LIC2_DATE
		/// </summary>
		[TableField()]
		public DateTime LIC2_DATE
		{
			get { return lic2_date; }
			set { lic2_date = value; }
		}

		/// <summary>
		/// LIC3_DATE
		/// </summary>
		[TableField()]
		public DateTime LIC3_DATE
		{
			get { return lic3_date; }
			set { lic3_date = value; }
		}

		/// <summary>
		/// EDM_PARTICIPANT
		/// </summary>
		[TableField()]
		public bool EDM_PARTICIPANT
		{
			get { return edm_participant; }
			set { edm_participant = value; }
		}

		/// <summary>
		/// EDM_OPERATOR_TYPE
		/// </summary>
		[TableField()]
		public int EDM_OPERATOR_TYPE
		{
			get { return edm_operator_type; }
			set { edm_operator_type = value; }
		}

		/// <summary>
		/// EDM_START_DATE
		/// </summary>
		[TableField()]
		public DateTime EDM_START_DATE
		{
			// Non-nullable like MED_DATE; an unset start date is DateTime.MinValue and is still
			// written by ToXml.
			get { return edm_start_date; }
			set { edm_start_date = value; }
		}

		/// <summary>
		/// EDM_EXTERNAL_ID
		/// </summary>
		[TableField()]
		public string EDM_EXTERNAL_ID
		{
			get { return edm_external_id; }
			set { edm_external_id = value; }
		}

		/// <summary>
		/// EDM_BOX_ID
		/// </summary>
		[TableField()]
		public string EDM_BOX_ID
		{
			get { return edm_box_id; }
			set { edm_box_id = value; }
		}

		/// <summary>
		/// EDM_DEPARTMENT_ID
		/// </summary>
		[TableField()]
		public string EDM_DEPARTMENT_ID
		{
			get { return edm_department_id; }
			set { edm_department_id = value; }
		}

		/// <summary>
		/// ZDR_TOKEN
		/// </summary>
		[TableField()]
		public string ZDR_TOKEN
		{
			get { return zdr_token; }
			set { zdr_token = value; }
		}

		/// <summary>
		/// ZDR_REGION_CODE
		/// </summary>
		[TableField()]
		public string ZDR_REGION_CODE
		{
			get { return zdr_region_code; }
			set { zdr_region_code = value; }
		}

		/// <summary>
		/// ZDR_APT_CODE
		/// </summary>
		[TableField()]
		public string ZDR_APT_CODE
		{
			get { return zdr_apt_code; }
			set { zdr_apt_code = value; }
		}

		/// <summary>
		/// ESFI_EXPORT_PATH
		/// </summary>
		[TableField()]
		public string ESFI_EXPORT_PATH
		{
			get { return esfi_export_path; }
			set { esfi_export_path = value; }
		}

		/// <summary>
		/// IMPORT_PROVIDER
		/// </summary>
		[TableField()]
		public string IMPORT_PROVIDER
		{
			get { return import_provider; }
			set { import_provider = value; }
		}

		/// <summary>
		/// INVOICE_ACCESS_POINT
		/// </summary>
		[TableField()]
		public string INVOICE_ACCESS_POINT
		{
			get { return invoice_access_point; }
			set { invoice_access_point = value; }
		}

		/// <summary>
		/// INVOICE_LOADER_SETTINGS_FILE_NAME
		/// </summary>
		[TableField()]
		public string INVOICE_LOADER_SETTINGS_FILE_NAME
		{
			get { return invoice_loader_settings_file_name; }
			set { invoice_loader_settings_file_name = value; }
		}

		/// <summary>
		/// FOLDER_INVOICE_IMPORT
		/// </summary>
		[TableField()]
		public string FOLDER_INVOICE_IMPORT
		{
			get { return folder_invoice_import; }
			set { folder_invoice_import = value; }
		}

		/// <summary>
		/// BONUSES
		/// </summary>
		[TableField()]
		public string BONUSES
		{
			get { return bonuses; }
			set { bonuses = value; }
		}

		/// <summary>
		/// MARGIN_CODE
		/// </summary>
		[TableField()]
		public int MARGIN_CODE
		{
			get { return margin_code; }
			set { margin_code = value; }
		}

		/// <summary>
		/// SKIP_PROFIT_CHECK_TYPE
		/// </summary>
		[TableField()]
		public int SKIP_PROFIT_CHECK_TYPE
		{
			get { return skip_profit_check_type; }
			set { skip_profit_check_type = value; }
		}

		/// <summary>
		/// BONUS_UNIT_ADD_SALE_INTERNET_ORDER
		/// </summary>
		[TableField()]
		public int BONUS_UNIT_ADD_SALE_INTERNET_ORDER
		{
			get { return bonus_unit_add_sale_internet_order; }
			set { bonus_unit_add_sale_internet_order = value; }
		}

		/// <summary>
		/// BONUS_ADD_SALE_INTERNET_ORDER
		/// </summary>
		[TableField()]
		public decimal BONUS_ADD_SALE_INTERNET_ORDER
		{
			get { return bonus_add_sale_internet_order; }
			set { bonus_add_sale_internet_order = value; }
		}

		/// <summary>
		/// MOTIVATION_ACTIVE_INTERNET_ORDER
		/// </summary>
		[TableField()]
		public bool MOTIVATION_ACTIVE_INTERNET_ORDER
		{
			get { return motivation_active_internet_order; }
			set { motivation_active_internet_order = value; }
		}

		/// <summary>
		/// MOTIVATION_ACTIVE_ADD_SALE_INTERNET_ORDER
		/// </summary>
		[TableField()]
		public bool MOTIVATION_ACTIVE_ADD_SALE_INTERNET_ORDER
		{
			get { return motivation_active_add_sale_internet_order; }
			set { motivation_active_add_sale_internet_order = value; }
		}

		/// <summary>
		/// PERIOD_REGL_BUILD_INTERNET_ORDER
		/// </summary>
		[TableField()]
		public int PERIOD_REGL_BUILD_INTERNET_ORDER
		{
			get { return period_regl_build_internet_order; }
			set { period_regl_build_internet_order = value; }
		}

		/// <summary>
		/// SUM_PENALTY_INTERNET_ORDER
		/// </summary>
		[TableField()]
		public decimal SUM_PENALTY_INTERNET_ORDER
		{
			get { return sum_penalty_internet_order; }
			set { sum_penalty_internet_order = value; }
		}

		/// <summary>
		/// SUM_PREMIUM_INTERNET_ORDER
		/// </summary>
		[TableField()]
		public decimal SUM_PREMIUM_INTERNET_ORDER
		{
			get { return sum_premium_internet_order; }
			set { sum_premium_internet_order = value; }
		}

		/// <summary>
		/// CONTRACTOR_CODES
		/// </summary>
		public List<CONTRACTOR_CODE> CONTRACTOR_CODES
		{
			// The list instance created with the object, or the last one given to the setter.
			get { return contractor_codes; }
			// Accepts any list, null included. The list assigned here replaces the one created
			// with the object.
			set { contractor_codes = value; }
		}

		/// <summary>
		/// CONTRACTOR_GROUP_LIST
		/// </summary>
		public List<CONTRACTOR_2_CONTRACTOR_GROUP> CONTRACTOR_GROUP_LIST
		{
			// LoadDetail fills this list. Code holding the reference sees the reload, since
			// LoadDetail clears and refills the list rather than assigning a new one.
			get { return contractor_group_list; }
			// Assigning null here makes a later LoadDetail fail at its Clear call, so LoadDetail
			// requires this list to be non-null.
			set { contractor_group_list = value; }
		}

		/// <summary>
		/// The users bound to the contractor (USP_CONTRACTOR_LOAD's second result set).
		/// </summary>
		public List<ralraRex.MetaData.Client.DataRowItem> Users
		{
			// No setter: callers can add to or clear the list, but the reference set when the
			// object was created always stays in place.
			get { return users; }
		}

		/// <summary>
		/// A_COD
		/// </summary>
		[TableField()]
		public long A_COD
		{
			get { return a_cod; }
			set { a_cod = value; }
		}

		/// <summary>
		/// CODE
		/// </summary>
		[TableField()]
		public string CODE
		{
			get { return code; }
			set { code = value; }
		}

		/// <summary>
		/// MCOD
		/// </summary>
		[TableField()]
		public string MCOD
		{
			get { return mcod; }
			set { mcod = value; }
		}

		/// <summary>
		/// SBIS_CODE
		/// </summary>
		[TableField()]
		public string SBIS_CODE
		{
			get { return sbis_code; }
			set { sbis_code = value; }
		}

		/// <summary>
		/// LEGAL_PERS
		/// </summary>
		[TableField()]
		public string LEGAL_PERS
		{
			get { return legal_pers; }
			set { legal_pers = value; }
		}

		/// <summary>
		/// LEGAL_PERS_SHORT
		/// </summary>
		[TableField()]
		public string LEGAL_PERS_SHORT
		{
			get { return legal_pers_short; }
			set { legal_pers_short = value; }
		}

		/// <summary>
		/// NAME_PREFIX
		/// </summary>
		[TableField()]
		public string NAME_PREFIX
		{
			get { return name_prefix; }
			set { name_prefix = value; }
		}

		/// <summary>
		/// NAME_SUFFIX
		/// </summary>
		[TableField()]
		public string NAME_SUFFIX
		{
			get { return name_suffix; }
			set { name_suffix = value; }
		}

		/// <summary>
		/// DOC_PREFIX
		/// </summary>
		[TableField()]
		public string DOC_PREFIX
		{
			get { return doc_prefix; }
			set { doc_prefix = value; }
		}

		/// <summary>
		/// CONTRACT_NAME
		/// </summary>
		[TableField()]
		public string CONTRACT_NAME
		{
			get { return contract_name; }
			set { contract_name = value; }
		}

		/// <summary>
		/// TAX_REG_CERT
		/// </summary>
		[TableField()]
		public string TAX_REG_CERT
		{
			get { return tax_reg_cert; }
			set { tax_reg_cert = value; }
		}

		/// <summary>
		/// DIRECTOR_FIO
		/// </summary>
		[TableField()]
		public string DIRECTOR_FIO
		{
			get { return director_fio; }
			set { director_fio = value; }
		}

		/// <summary>
		/// DIRECTOR_DOC
		/// </summary>
		[TableField()]
		public string DIRECTOR_DOC
		{
			get { return director_doc; }
			set { director_doc = value; }
		}

		/// <summary>
		/// BUH_FIO
		/// </summary>
		[TableField()]
		public string BUH_FIO
		{
			get { return buh_fio; }
			set { buh_fio = value; }
		}

		/// <summary>
		/// BUH_DOC
		/// </summary>
		[TableField()]
		public string BUH_DOC
		{
			get { return buh_doc; }
			set { buh_doc = value; }
		}

		/// <summary>
		/// ID_MOL
		/// </summary>
		[TableField()]
		public Guid ID_MOL
		{
			get { return id_mol; }
			set { id_mol = value; }
		}

		/// <summary>
		/// IS_FILIAL
		/// </summary>
		[TableField()]
		public bool IS_FILIAL
		{
			get { return is_filial; }
			set { is_filial = value; }
		}

		/// <summary>
		/// FILIAL_NAME
		/// </summary>
		[TableField()]
		public string FILIAL_NAME
		{
			get { return filial_name; }
			set { filial_name = value; }
		}

		/// <summary>
		/// ID_CONTRACTOR_PARENT
		/// </summary>
		[TableField()]
		public long ID_CONTRACTOR_PARENT
		{
			get { return id_contractor_parent; }
			set { id_contractor_parent = value; }
		}

		/// <summary>
		/// ID_CONTRACTOR_PARENT_GLOBAL
		/// </summary>
		[TableField()]
		public Guid ID_CONTRACTOR_PARENT_GLOBAL
		{
			get { return id_contractor_parent_global; }
			set { id_contractor_parent_global = value; }
		}

		/// <summary>
		/// IS_MEMBER_OF_THE_EEC
		/// </summary>
		[TableField()]
		public bool IS_MEMBER_OF_THE_EEC
		{
			get { return is_member_of_the_eec; }
			set { is_member_of_the_eec = value; }
		}

		/// <summary>
		/// MAKE_SCHET_FACTURA
		/// </summary>
		[TableField()]
		public bool MAKE_SCHET_FACTURA
		{
			get { return make_schet_factura; }
			set { make_schet_factura = value; }
		}

		/// <summary>
		/// CHECK_CONTRACTS
		/// </summary>
		[TableField()]
		public bool CHECK_CONTRACTS
		{
			get { return check_contracts; }
			set { check_contracts = value; }
		}

		/// <summary>
		/// CHECK_CRC
		/// </summary>
		[TableField()]
		public bool CHECK_CRC
		{
			get { return check_crc; }
			set { check_crc = value; }
		}

		/// <summary>
		/// MED_LIC
		/// </summary>
		[TableField()]
		public string MED_LIC
		{
			get { return med_lic; }
			set { med_lic = value; }
		}

		/// <summary>
		/// FARM_LIC
		/// </summary>
		[TableField()]
		public string FARM_LIC
		{
			get { return farm_lic; }
			set { farm_lic = value; }
		}

		/// <summary>
		/// LIC_2
		/// </summary>
		[TableField()]
		public string LIC_2
		{
			get { return lic_2; }
			set { lic_2 = value; }
		}

		/// <summary>
		/// LIC_3
		/// </summary>
		[TableField()]
		public string LIC_3
		{
			get { return lic_3; }
			set { lic_3 = value; }
		}

		/// <summary>
		/// EXPORT_ACCESS_POINT
		/// </summary>
		[TableField()]
		public string EXPORT_ACCESS_POINT
		{
			get { return export_access_point; }
			set { export_access_point = value; }
		}

		/// <summary>
		/// UPDATE_INFORM_ACCESS_POINT
		/// </summary>
		[TableField()]
		public string UPDATE_INFORM_ACCESS_POINT
		{
			get { return update_inform_access_point; }
			set { update_inform_access_point = value; }
		}

		/// <summary>
		/// MOTIVATION_PERCENT
		/// </summary>
		[TableField()]
		public decimal MOTIVATION_PERCENT
		{
			get { return motivation_percent; }
			set { motivation_percent = value; }
		}

		/// <summary>
		/// KIZ_HOST
		/// </summary>
		[TableField()]
		public string KIZ_HOST
		{
			get { return kiz_host; }
			set { kiz_host = value; }
		}

		/// <summary>
		/// KIZ_CLIENT_ID
		/// </summary>
		[TableField()]
		public string KIZ_CLIENT_ID
		{
			get { return kiz_client_id; }
			set { kiz_client_id = value; }
		}

		/// <summary>
		/// KIZ_CLIENT_SECRET
		/// </summary>
		[TableField()]
		public string KIZ_CLIENT_SECRET
		{
			get { return kiz_client_secret; }
			set { kiz_client_secret = value; }
		}

		/// <summary>
		/// KIZ_EF_HOST
		/// </summary>
		[TableField()]
		public string KIZ_EF_HOST
		{
			get { return kiz_ef_host; }
			set { kiz_ef_host = value; }
		}

		/// <summary>
		/// KIZ_EF_PORT
		/// </summary>
		[TableField()]
		public int KIZ_EF_PORT
		{
			get { return kiz_ef_port; }
			set { kiz_ef_port = value; }
		}

		/// <summary>
		/// KIZ_EF_USE
		/// </summary>
		[TableField()]
		public bool KIZ_EF_USE
		{
			get { return kiz_ef_use; }
			set { kiz_ef_use = value; }
		}

		/// <summary>
		/// KIZ_IS_FL
		/// </summary>
		[TableField()]
		public bool KIZ_IS_FL
		{
			get { return kiz_is_fl; }
			set { kiz_is_fl = value; }
		}

		/// <summary>
		/// IMPORT_FROM_MDLP
		/// </summary>
		[TableField()]
		public bool IMPORT_FROM_MDLP
		{
			get { return import_from_mdlp; }
			set { import_from_mdlp = value; }
		}

		/// <summary>
		/// DATE_DELETED
		/// </summary>
		[TableField()]
		public DateTime DATE_DELETED
		{
			// Non-nullable: a contractor that has not been deleted keeps the default
			// DateTime.MinValue unless something sets a date.
			get { return date_deleted; }
			set { date_deleted = value; }
		}

		/// <summary>
		/// Settings of the exchange with the external order module (paths, files and keys).
		/// </summary>
		public CONTRACTOR_IMPORT_EXPORT IMPORT_EXPORT
		{
			// Returns the object created with the contractor, or whatever the setter last
			// assigned.
			get { return import_export; }
			set { import_export = value; }
		}

		#endregion

		/// <summary>
		/// Writes every stored field as a child node of root, named as its property.
		/// </summary>
		public void ToXml(XmlDocument doc, XmlNode root)
		{
			// Each call adds one child under root, named by the literal string rather than by the
			// property. Renaming a property does not rename its node, and adding a field needs its
			// own line here.
			Utils.AddNode(root, "ID_CONTRACTOR", ID_CONTRACTOR);
			Utils.AddNode(root, "ID_CONTRACTOR_GLOBAL", ID_CONTRACTOR_GLOBAL);
			Utils.AddNode(root, "NAME", NAME);
			Utils.AddNode(root, "FULL_NAME", FULL_NAME);
			Utils.AddNode(root, "INN", INN);
			Utils.AddNode(root, "USE_VAT", USE_VAT);
			Utils.AddNode(root, "IS_COMITTENT", IS_COMITTENT);
			Utils.AddNode(root, "IS_HUB", IS_HUB);
			Utils.AddNode(root, "IS_WHOLESALE_MARKUP_ONLY", IS_WHOLESALE_MARKUP_ONLY);
			Utils.AddNode(root, "TRUSTED_SUPPLIER", TRUSTED_SUPPLIER);
			Utils.AddNode(root, "NO_AUTOCOMPLAINT", NO_AUTOCOMPLAINT);
			// Nullable values get a node only when set. With KIZ_ACCEPTION_TYPE = 3 the output
			// holds a KIZ_ACCEPTION_TYPE node with 3; with null there is no such node at all, not
			// an empty one.
			if (KIZ_ACCEPTION_TYPE.HasValue)
				Utils.AddNode(root, "KIZ_ACCEPTION_TYPE", KIZ_ACCEPTION_TYPE.Value);
			// From here on, string fields are passed straight through, null included; how a null
			// string is written is up to Utils.AddNode.
			Utils.AddNode(root, "KIZ_CODE", KIZ_CODE);
			Utils.AddNode(root, "RELATION_NAME_2_CO", RELATION_NAME_2_CO);
			Utils.AddNode(root, "ID_REPLICATION_NETWORK", ID_REPLICATION_NETWORK);
			Utils.AddNode(root, "BONUS_MZ", BONUS_MZ);
			Utils.AddNode(root, "BONUS_MZ_ACTIVE", BONUS_MZ_ACTIVE);
			Utils.AddNode(root, "SNO", SNO);
			Utils.AddNode(root, "ID_PRICING_PRICING_MODEL", ID_PRICING_PRICING_MODEL);
			Utils.AddNode(root, "DAYS_OF_DEFERRED_PAYMENT", DAYS_OF_DEFERRED_PAYMENT);
			Utils.AddNode(root, "DAYS_OF_DELIVERY", DAYS_OF_DELIVERY);
			Utils.AddNode(root, "ENCASHMENT_PROCENT", ENCASHMENT_PROCENT);
			Utils.AddNode(root, "EQUAIRING_PROCENT", EQUAIRING_PROCENT);
			// The two nullable begin dates follow the same rule as KIZ_ACCEPTION_TYPE: absent node
			// when null, the date itself when set.
			if (MED_BEGIN_DATE.HasValue)
				Utils.AddNode(root, "MED_BEGIN_DATE", MED_BEGIN_DATE.Value);
			if (FARM_BEGIN_DATE.HasValue)
				Utils.AddNode(root, "FARM_BEGIN_DATE", FARM_BEGIN_DATE.Value);
			// The non-nullable dates from here to LIC3_DATE are written unconditionally,
			// DateTime.MinValue included.
			Utils.AddNode(root, "MED_DATE", MED_DATE);
			Utils.AddNode(root, "FARM_DATE", FARM_DATE);
			Utils.AddNode(root, "LIC2_DATE", LIC2_DATE);
			Utils.AddNode(root, "LIC3_DATE", LIC3_DATE);
			Utils.AddNode(root, "EDM_PARTICIPANT", EDM_PARTICIPANT);
			Utils.AddNode(root, "EDM_OPERATOR_TYPE", EDM_OPERATOR_TYPE);
			Utils.AddNode(root, "EDM_START_DATE", EDM_START_DATE);
			Utils.AddNode(root, "EDM_EXTERNAL_ID", EDM_EXTERNAL_ID);
			Utils.AddNode(root, "EDM_BOX_ID", EDM_BOX_ID);
			Utils.AddNode(root, "EDM_DEPARTMENT_ID", EDM_DEPARTMENT_ID);
			Utils.AddNode(root, "ZDR_TOKEN", ZDR_TOKEN);
			Utils.AddNode(root, "ZDR_REGION_CODE", ZDR_REGION_CODE);
			Utils.AddNode(root, "ZDR_APT_CODE", ZDR_APT_CODE);
			Utils.AddNode(root, "ESFI_EXPORT_PATH", ESFI_EXPORT_PATH);
			Utils.AddNode(root, "IMPORT_PROVIDER", IMPORT_PROVIDER);
			Utils.AddNode(root, "INVOICE_ACCESS_POINT", INVOICE_ACCESS_POINT);
			Utils.AddNode(root, "INVOICE_LOADER_SETTINGS_FILE_NAME", INVOICE_LOADER_SETTINGS_FILE_NAME);
			Utils.AddNode(root, "FOLDER_INVOICE_IMPORT", FOLDER_INVOICE_IMPORT);
			Utils.AddNode(root, "BONUSES", BONUSES);
			Utils.AddNode(root, "MARGIN_CODE", MARGIN_CODE);
			Utils.AddNode(root, "SKIP_PROFIT_CHECK_TYPE", SKIP_PROFIT_CHECK_TYPE);
			Utils.AddNode(root, "BONUS_UNIT_ADD_SALE_INTERNET_ORDER", BONUS_UNIT_ADD_SALE_INTERNET_ORDER);
			Utils.AddNode(root, "BONUS_ADD_SALE_INTERNET_ORDER", BONUS_ADD_SALE_INTERNET_ORDER);
			Utils.AddNode(root, "MOTIVATION_ACTIVE_INTERNET_ORDER", MOTIVATION_ACTIVE_INTERNET_ORDER);
			Utils.AddNode(root, "MOTIVATION_ACTIVE_ADD_SALE_INTERNET_ORDER", MOTIVATION_ACTIVE_ADD_SALE_INTERNET_ORDER);
			Utils.AddNode(root, "PERIOD_REGL_BUILD_INTERNET_ORDER", PERIOD_REGL_BUILD_INTERNET_ORDER);
			Utils.AddNode(root, "SUM_PENALTY_INTERNET_ORDER", SUM_PENALTY_INTERNET_ORDER);
			Utils.AddNode(root, "SUM_PREMIUM_INTERNET_ORDER", SUM_PREMIUM_INTERNET_ORDER);
			// The code and requisite fields follow the motivation settings; the node order follows
			// these lines, not the order of the properties above.
			Utils.AddNode(root, "A_COD", A_COD);
			Utils.AddNode(root, "CODE", CODE);
			Utils.AddNode(root, "MCOD", MCOD);
			Utils.AddNode(root, "SBIS_CODE", SBIS_CODE);
			Utils.AddNode(root, "LEGAL_PERS", LEGAL_PERS);
			Utils.AddNode(root, "LEGAL_PERS_SHORT", LEGAL_PERS_SHORT);
			Utils.AddNode(root, "NAME_PREFIX", NAME_PREFIX);
			Utils.AddNode(root, "NAME_SUFFIX", NAME_SUFFIX);
			Utils.AddNode(root, "DOC_PREFIX", DOC_PREFIX);
			Utils.AddNode(root, "CONTRACT_NAME", CONTRACT_NAME);
			Utils.AddNode(root, "TAX_REG_CERT", TAX_REG_CERT);
			Utils.AddNode(root, "DIRECTOR_FIO", DIRECTOR_FIO);
			Utils.AddNode(root, "DIRECTOR_DOC", DIRECTOR_DOC);
			Utils.AddNode(root, "BUH_FIO", BUH_FIO);
			Utils.AddNode(root, "BUH_DOC", BUH_DOC);
			// Guid fields such as ID_MOL are written unconditionally, like the other non-nullable
			// values.
			Utils.AddNode(root, "ID_MOL", ID_MOL);
			Utils.AddNode(root, "IS_FILIAL", IS_FILIAL);
			Utils.AddNode(root, "FILIAL_NAME", FILIAL_NAME);
			Utils.AddNode(root, "ID_CONTRACTOR_PARENT", ID_CONTRACTOR_PARENT);
			Utils.AddNode(root, "ID_CONTRACTOR_PARENT_GLOBAL", ID_CONTRACTOR_PARENT_GLOBAL);
			Utils.AddNode(root, "IS_MEMBER_OF_THE_EEC", IS_MEMBER_OF_THE_EEC);
			Utils.AddNode(root, "MAKE_SCHET_FACTURA", MAKE_SCHET_FACTURA);
			Utils.AddNode(root, "CHECK_CONTRACTS", CHECK_CONTRACTS);
			Utils.AddNode(root, "CHECK_CRC", CHECK_CRC);
			Utils.AddNode(root, "MED_LIC", MED_LIC);
			Utils.AddNode(root, "FARM_LIC", FARM_LIC);
			Utils.AddNode(root, "LIC_2", LIC_2);
			Utils.AddNode(root, "LIC_3", LIC_3);
			Utils.AddNode(root, "EXPORT_ACCESS_POINT", EXPORT_ACCESS_POINT);
			Utils.AddNode(root, "UPDATE_INFORM_ACCESS_POINT", UPDATE_INFORM_ACCESS_POINT);
			Utils.AddNode(root, "MOTIVATION_PERCENT", MOTIVATION_PERCENT);
			Utils.AddNode(root, "KIZ_HOST", KIZ_HOST);
			Utils.AddNode(root, "KIZ_CLIENT_ID", KIZ_CLIENT_ID);
			Utils.AddNode(root, "KIZ_CLIENT_SECRET", KIZ_CLIENT_SECRET);
			Utils.AddNode(root, "KIZ_EF_HOST", KIZ_EF_HOST);
			Utils.AddNode(root, "KIZ_EF_PORT", KIZ_EF_PORT);
			Utils.AddNode(root, "KIZ_EF_USE", KIZ_EF_USE);
			Utils.AddNode(root, "KIZ_IS_FL", KIZ_IS_FL);
			// IMPORT_FROM_MDLP is the last node written. CONTRACTOR_CODES, CONTRACTOR_GROUP_LIST,
			// Users and IMPORT_EXPORT get no nodes from this method.
			Utils.AddNode(root, "IMPORT_FROM_MDLP", IMPORT_FROM_MDLP);
		}


		/// <summary>
		/// The business logic that lists the contractor's group memberships (in the dictionary
		/// server, which sits above this assembly).
		/// </summary>
		private const string GroupListBL = "ralraRex.Dictionary.Server.CONTRACTOR_2_CONTRACTOR_GROUP_BL";

		/// <summary>
		/// Loads the groups the contractor belongs to into CONTRACTOR_GROUP_LIST, replacing what it
		/// held.
		/// </summary>
		public void LoadDetail()
		{
			// The type is looked up by its full name string at run time, so renaming or moving
			// that class breaks LoadDetail only when it runs, not at build time.
			Type blType = ralraRex.Interfaces.Utils.GetType(GroupListBL);
			// A null result means the lookup found no type by that name; the method stops before
			// touching the list, so its old contents remain.
			if (blType == null)
				throw new InvalidOperationException("Не загружена бизнес-логика " + GroupListBL);
			// Activator.CreateInstance needs a public parameterless constructor on the found type.
			// The cast requires the type to implement IDictionaryBL, or an InvalidCastException is
			// thrown here, still before the list is cleared.
			IDictionaryBL bl = (IDictionaryBL)Activator.CreateInstance(blType);
			// The list is emptied before the query runs, so if bl.List throws, the contractor is
			// left with no groups rather than the old ones.
			CONTRACTOR_GROUP_LIST.Clear();
			// The filter is built as text with the invariant culture. For example, ID_CONTRACTOR
			// 42 gives "ID_CONTRACTOR = 42". Each returned item is cast to
			// CONTRACTOR_2_CONTRACTOR_GROUP; an item of another type throws midway and leaves the
			// list partly filled.
			foreach (object item in bl.List("ID_CONTRACTOR = " + ID_CONTRACTOR.ToString(System.Globalization.CultureInfo.InvariantCulture)))
				CONTRACTOR_GROUP_LIST.Add((CONTRACTOR_2_CONTRACTOR_GROUP)item);
		}

		#region IBusinessObjectMembers
		/// <summary>
		/// Maps the generic object id onto ID_CONTRACTOR, with no separate storage.
		/// </summary>
		public long BusinessObjectId
		{
			// Returns whatever ID_CONTRACTOR holds, so code using this interface gets the same
			// number LoadDetail filters by.
			get { return ID_CONTRACTOR; }
			// Writing through the interface sets ID_CONTRACTOR itself, so the same caution about
			// stale groups after a key change applies here.
			set { ID_CONTRACTOR = value; }
		}

		/// <summary>
		/// Read-only through this interface; to change the displayed name, set NAME directly.
		/// </summary>
		public string BusinessObjectName
		{
			// Returns NAME as it stands, null included if NAME was never set.
			get { return NAME; }
		}
		#endregion
	}
}
