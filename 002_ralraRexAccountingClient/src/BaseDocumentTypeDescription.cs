using System;

namespace ralraRex.Accounting.Client {
	/// <summary>
	/// Типы документов для базового документа
	/// </summary>
	[Flags]
	public enum BaseDocumentType {
		/// <summary>
		/// Values are single bits so types can be combined as flags, for example Bill | Invoice =
		/// 0x05.
		/// </summary>
		Bill = 0x01,
		InvoiceOut = 0x02,
		Invoice = 0x04,
		Movement = 0x08,
		ActReturnToBuyer = 0x10,
		CashSession = 0x20
	}
	/// <summary>
	/// Описание типа документа
	/// </summary>
	public class BaseDocumentTypeDescription : IEquatable<BaseDocumentType> {
		/// <summary>
		/// Empty has type 0, which matches no case in the constructor, so all its strings stay
		/// empty and its name is empty.
		/// </summary>
		public static BaseDocumentTypeDescription Empty = new BaseDocumentTypeDescription((BaseDocumentType)0);
		private BaseDocumentType type;
		private string name = string.Empty;
		private string pluginCode = string.Empty;
		private string nameAdvFilter = string.Empty;
		private string fieldDocState = string.Empty;
		private string fieldDocNumber = string.Empty;
		private string fieldDocDate = string.Empty;
		private string fieldSumSup = string.Empty;
		private string fieldSvatSup = string.Empty;
		private string fieldSumSal = string.Empty;
		private string fieldSvatSal = string.Empty;
        private string fieldSupplier = string.Empty;
		/// <summary>
		/// Unlike the other fields this has no initializer, so it stays null for every type except
		/// InvoiceOut.
		/// </summary>
		private string fieldPayer;

		/// <summary>
		/// Наименование параметра представления расширенного фильтра (ADV_FILTER)
		/// </summary>
		public string NameAdvFilter { get { return nameAdvFilter; } }
		/// <summary>
		/// Наименование поля документа "Состояние документа"
		/// </summary>
		public string FieldDocState { get { return fieldDocState; } }
		/// <summary>
		/// Наименование поля документа "Номер документа"
		/// </summary>
		public string FieldDocNumber { get { return fieldDocNumber; } }
        /// <summary>
        /// Наименование поля документа "Дата документа"
        /// </summary>
        public string FieldDocDate { get { return fieldDocDate; } }
        /// <summary>
        /// Наименование поля документа "Сумма без НДС для поставщика"
        /// </summary>
        public string FieldSumSup { get { return fieldSumSup; } }
        /// <summary>
        /// Наименование поля документа "Ставка НДС в % для поставщика"
        /// </summary>
        public string FieldSvatSup { get { return fieldSvatSup; } }
        /// <summary>
        /// Наименование поля документа "Сумма без НДС для продажи"
        /// </summary>
        public string FieldSumSal { get { return fieldSumSal; } }
        /// <summary>
        /// Наименование поля документа "Ставка НДС в % для продажи"
        /// </summary>
        public string FieldSvatSal { get { return fieldSvatSal; } }
        /// <summary>
        /// Тип документа
        /// </summary>
        public BaseDocumentType Type { get { return type; } }
        /// <summary>
        /// Наименование документа
        /// </summary>
        public string Name { get { return name; } }
        /// <summary>
        /// Наименование поля документа "Контрагент поставщик"
        /// </summary>
        public string FieldSupplier { get { return fieldSupplier; } set { fieldSupplier = value; } }
        /// <summary>
        /// инициализация типов документов
        /// </summary>
        /// <param name="type">Тип документа</param>
		public BaseDocumentTypeDescription(BaseDocumentType type) {
			this.type = type;
			// Field names differ per source document, for example state is DOC_STATE for Bill,
			// STATE for InvoiceOut and DOCUMENT_STATE for the rest, so readers must use these
			// properties, not literal column names.
			switch (type) {
				case BaseDocumentType.Bill:
					this.name = "Счет";
					this.pluginCode = "BILL";
					this.nameAdvFilter = "@ADV_FILTER";
					this.fieldDocState = "DOC_STATE";
					this.fieldDocNumber = "DOC_NUM";
					this.fieldDocDate = "DOC_DATE";
					this.fieldSumSup = "SUM_SUP";
					this.fieldSvatSup = "SVAT_SUP";
					this.fieldSumSal = "SUM_SAL";
					this.fieldSvatSal = "SVAT_SAL";
                    this.fieldSupplier = "ID_CONTRACTOR";
					break;
				case BaseDocumentType.Invoice:
					this.name = "Приходная накладная";
					this.pluginCode = "INVOICE";
					this.nameAdvFilter = "@ADV_FILTER";
					this.fieldDocState = "DOCUMENT_STATE";
					this.fieldDocNumber = "MNEMOCODE";
					this.fieldDocDate = "DOCUMENT_DATE";
					this.fieldSumSup = "SUM_SUP";
					this.fieldSvatSup = "SVAT_SUP";
					this.fieldSumSal = "SUM_SAL";
					this.fieldSvatSal = "SVAT_SAL";
                    this.fieldSupplier = "ID_CONTRACTOR_SUPPLIER";
					break;
                case BaseDocumentType.InvoiceOut:
                    this.name = "Расходная накладная";
                    this.pluginCode = "INVOICE_OUT";
                    this.nameAdvFilter = "@ADV_FILTER";
                    this.fieldDocState = "STATE";
                    this.fieldDocNumber = "MNEMOCODE";
                    this.fieldDocDate = "DATE";
                    this.fieldSumSup = "SUM_SUP";
                    this.fieldSvatSup = "SVAT_SUP";
                    this.fieldSumSal = "SUM_SAL";
                    this.fieldSvatSal = "SVAT_SAL";
                    this.fieldSupplier = "ID_CONTRACTOR_TO";
					this.fieldPayer = "ID_PAYER";
                    break;
                case BaseDocumentType.Movement:
					this.name = "Перемещение";
					this.pluginCode = "Movement";
					this.nameAdvFilter = "@ADV_FILTER";
					this.fieldDocState = "DOCUMENT_STATE";
					this.fieldDocNumber = "MNEMOCODE";
					this.fieldDocDate = "DATE";
					this.fieldSumSup = "SUM_SUP";
					this.fieldSvatSup = "SVAT_SUP";
					this.fieldSumSal = "SUM_SAL";
					this.fieldSvatSal = "SVAT_SAL";
                    this.fieldSupplier = "ID_CONTRACTOR_TO";
					break;
                case BaseDocumentType.ActReturnToBuyer:
                    this.name = "Акт возврата от покупателя";
                    this.pluginCode = "ActReturnBuyer";
                    this.nameAdvFilter = "@ADV_FILTER";
                    this.fieldDocState = "DOCUMENT_STATE";
                    this.fieldDocNumber = "MNEMOCODE";
                    this.fieldDocDate = "DATE";
                    this.fieldSumSup = "TOTAL_WITH_VAT_SUPPLIER";
                    this.fieldSvatSup = "TOTAL_SUPPLIER";
                    this.fieldSumSal = "TOTAL_WITH_VAT";
                    this.fieldSvatSal = "TOTAL";
					this.fieldSupplier = "ID_CONTRACTOR_FROM";
					break;
				case BaseDocumentType.CashSession:
					this.name = "Кассовая смена";
					this.pluginCode = "CASH_SESSION";
					this.nameAdvFilter = "@ADV_FILTER";
					// Cash sessions set no state, supplier sum or VAT fields; those stay empty.
					this.fieldDocNumber = "MNEMOCODE";
					this.fieldDocDate = "DATE_OPEN";
					this.fieldSumSal = "SUM_SALES_CASH";
                    // For cash sessions the supplier slot holds the cash register id.
                    this.fieldSupplier = "ID_CASH_REGISTER";
					break;
			}
		}
		/// <summary>
		/// Строковое представление типа документа - наименование документа
		/// </summary>
		/// <returns></returns>
		public override string ToString() {
			return this.name;
		}
		/// <summary>
		/// Two descriptions are equal when their types match; any other object falls back to
		/// reference equality. GetHashCode is not overridden alongside this.
		/// </summary>
		public override bool Equals(object obj) {
			var bdtDescription = obj as BaseDocumentTypeDescription;
			if (bdtDescription != null)
				return bdtDescription.type == this.type;
			return base.Equals(obj);
		}
		#region IEquatable<BaseDocumentType> Member

		/// <summary>
		/// Lets a description be compared directly with an enum value.
		/// </summary>
		public bool Equals(BaseDocumentType other) {
			return this.type == other;
		}

		#endregion
		/// <summary>
		/// Наименование поля документа плательщика
		/// </summary>
		public string FieldPayer { get { return fieldPayer; } }
		/// <summary>
		/// Наименование источника данных для формирования грида, который отображается в расширенном фильтре (ADV_FILTER).
		/// </summary>
		public string PluginCode { get { return pluginCode; } }
	}
}
