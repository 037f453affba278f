/*
 * Stores one set of DLO settings for prescriptions: a warning threshold for line count, the print
 * form, the extract method and the fill-in template. It also holds whether this set serves as the
 * default. All values are plain get/set pairs without validation. The long codes accept any number
 * even though only the listed codes are described.
 */
using ralraRex.Interfaces;
using ralraRex.Security.BusinessObjects.Interfaces;

namespace ralraRex.Security.BusinessObjects
{
	/// <summary>
	/// База _IMS_USER_SETTINGS_DLO (BusinessObject)
	/// Настройки ДЛО 
	/// </summary>
	public class USER_SETTINGS_DLO : BusinessObject
	{
		public USER_SETTINGS_DLO()
		{
		}
 
		protected long idUserSettingsDlo;
		/// <summary>
		/// Decimal, so the threshold may be fractional; it is 0 until set.
		/// </summary>
		protected decimal maxItemsInPrescritionForWarning;
		protected long typePrintPrescriptionBlank;
		protected long extractMethod;
		/// <summary>
		/// Refers to a fill-in template by identifier.
		/// </summary>
		protected long idPrescriptionTemplate;
		protected bool useAsDefault;

		/// <summary>
		/// индетификатор настроек ДЛО 
		/// </summary>
		public long ID_USER_SETTINGS_DLO 
		{
			get{ return idUserSettingsDlo; }
			set{ idUserSettingsDlo = value; }
		}
		/// <summary>
		/// максимальное количество строк в рецепте при котором будет показанно превышение количества строк в рецепте
		/// </summary>
		public decimal MAX_ITEMS_IN_PRESCRITION_FOR_WARNING 
		{
			get{ return maxItemsInPrescritionForWarning; }
			set{ maxItemsInPrescritionForWarning = value; }
		}
		/// <summary>
		/// тип печати бланка рецептов (0-Новый бланк, 1-Старый бланк)
		/// </summary>
		public long TYPE_PRINT_PRESCRIPTION_BLANK 
		{
			get{ return typePrintPrescriptionBlank; }
			set{ typePrintPrescriptionBlank = value; }
		}
		/// <summary>
		/// способ извлечения лекарственных средств из рецепта (0-все лекарства из рецепта, 1-только полные упаковки)
		/// </summary>
		public long EXTRACT_METHOD 
		{
			get{ return extractMethod; }
			set{ extractMethod = value; }
		}
		/// <summary>
		/// индетификатор шаблона заполнения полей рецептов
		/// </summary>
		public long ID_PRESCRIPTION_TEMPLATE
		{
			get{ return idPrescriptionTemplate; }
			set{ idPrescriptionTemplate = value; }
		}

		/// <summary>
		/// Marks this set as the default, false until set.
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
		/// Starts true, unlike the other flags.
		/// </summary>
		private bool canUse = true;

	}
}
