/*
 * Stores one set of general working settings: default contractor, supplier, store, unit, currency,
 * buyer and payer identifiers. It also holds behaviour flags such as creating goods from bar codes
 * and asking on exit. The set keeps a folder identifier and whether it serves as the default. All
 * values are plain get/set pairs with no validation, so any number or flag is accepted. The
 * identifiers default to 0 and the flags to false, except CanUse.
 */
using ralraRex.Interfaces;
using ralraRex.Security.BusinessObjects.Interfaces;
namespace ralraRex.Security.BusinessObjects
{
	/// <summary>
	/// База _IMS_USER_SETTINGS_COMMON (BusinessObject)
	/// Общие настройки (учреждения,подразделения,склад,единица измерения) 
	/// </summary>
	public class USER_SETTINGS_COMMON : BusinessObject
	{
		public USER_SETTINGS_COMMON()
		{
		}
 
		protected long idUserSettingsCommon;
		/// <summary>
		/// Identifiers of the default counterparties, store, unit and currency.
		/// </summary>
		protected long idContractor;
		protected long idSupplier;
		protected long idStore;
		protected long idUnit;
		protected long idCurrency;
		/// <summary>
		/// Behaviour flags, all false until set.
		/// </summary>
		protected bool autoGoodFromBarCode;
		protected bool exitQuery;
		/// <summary>
		/// Stored as decimal, so fractional values are accepted.
		/// </summary>
		protected decimal reservePeriod;
		protected long idBuyer;
		protected long idPayer;
		protected bool canCancelProc;
		protected long idFolder;
		protected bool useAsDefault;

		/// <summary>
		/// индетификатор общих настроек 
		/// </summary>
		public long ID_USER_SETTINGS_COMMON 
		{
			get{ return idUserSettingsCommon; }
			set{ idUserSettingsCommon = value; }
		}
		/// <summary>
		/// Default contractor identifier, 0 until set.
		/// </summary>
		public long ID_CONTRACTOR 
		{
			get{ return idContractor; }
			set{ idContractor = value; }
		}
		public long ID_SUPPLIER 
		{
			get{ return idSupplier; }
			set{ idSupplier = value; }
		}
		public long ID_STORE 
		{
			get{ return idStore; }
			set{ idStore = value; }
		}
		public long ID_UNIT 
		{
			get{ return idUnit; }
			set{ idUnit = value; }
		}
		public long ID_CURRENCY 
		{
			get{ return idCurrency; }
			set{ idCurrency = value; }
		}
		/// <summary>
		/// When true, goods are to be created from a scanned bar code.
		/// </summary>
		public bool AUTO_GOOD_FROM_BAR_CODE 
		{
			get{ return autoGoodFromBarCode; }
			set{ autoGoodFromBarCode = value; }
		}
		/// <summary>
		/// Flag for asking the user before exit.
		/// </summary>
		public bool EXIT_QUERY 
		{
			get{ return exitQuery; }
			set{ exitQuery = value; }
		}
		/// <summary>
		/// время резервирования в часах
		/// </summary>
		public decimal RESERVE_PERIOD 
		{
			get{ return reservePeriod; }
			set{ reservePeriod = value; }
		}
		/// <summary>
		/// ID покупателя
		/// </summary>
		public long ID_BUYER 
		{
			get{ return idBuyer; }
			set{ idBuyer = value; }
		}

		/// <summary>
		/// ID плательщика
		/// </summary>
		public long ID_PAYER 
		{
			get{ return idPayer; }
			set{ idPayer = value; }
		}

		/// <summary>
		/// признак "разрешен/запрещен отказ от процедуры"
		/// </summary>
		public bool CAN_CANCEL_PROC 
		{
			get{ return canCancelProc; }
			set{ canCancelProc = value; }
		}

		/// <summary>
		/// ID фолдера, где хранятся настройки на формы
		/// </summary>
		public long ID_FOLDER
		{
			get { return idFolder;}
			set { idFolder = value;}
		}
		/// <summary>
		/// используются как настройки по умолчанию
		/// </summary>
		public bool USE_AS_DEFAULT
		{
			get { return useAsDefault;}
			set { useAsDefault = value;}
		}
		/// <summary>
		/// Plain public field with no property, starting false.
		/// </summary>
		public bool canUseAsDefault;

		public bool CanUse
		{
			get { return canUse;}
			set { canUse = value;}
		}
		/// <summary>
		/// Unlike the other flags, this one starts true.
		/// </summary>
		private bool canUse = true;
	}
}
