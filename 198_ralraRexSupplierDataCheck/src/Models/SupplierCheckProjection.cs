/*
 * Models for supplier data check rules. A SUPPLIER_DATA_CHECK has SUPPLIER_CHECK_SETTINGS rows,
 * each with SUPPLIER_CHECK_CONDITION entries that may carry SUPPLIER_CHECK_CONDITION_IDS lists.
 * The raw classes keep codes as strings or ints for serialization and expose typed views through
 * XmlIgnore properties. BuildText joins the condition texts into a settings description kept under
 * 4000 characters. SupplierSettingsProjection and SupplierCheckProjection wrap these rows
 * read-only and replace null condition or settings lists with empty ones.
 */
namespace ralraRex.SupplierDataCheck.Models {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;

	using ralraRex.MetaData.Server;
	using ralraRex.Pricing.BusinessObjects;
	using NLog;

	/// <summary>
	/// Entry in a condition's id list. ID is kept as a string, and IdAsGuid parses it on every
	/// read, so an ID that is not a Guid throws there.
	/// </summary>
	[Serializable]
	public class SUPPLIER_CHECK_CONDITION_IDS {
		public Guid ID_SUPPLIER_CHECK_CONDITION { get; set; }
		public string ID { get; set; }
		public string NAME { get; set; }

		[System.Xml.Serialization.XmlIgnore]
		public Guid IdAsGuid {
			get {
				return Guid.Parse(ID);
			}
			set {
				ID = value.ToString();
			}
		}
	}

	/// <summary>
	/// Условия прайсинга
	/// </summary>
	[Serializable]
	public class SUPPLIER_CHECK_CONDITION {
		/// <summary>
		/// В случае превышения длины обрезаем
		/// </summary>
		private string _text;

		/// <summary>
		/// Идентификатор условия прайсинга
		/// </summary>
		public Guid ID_SUPPLIER_CHECK_CONDITION { get; set; }

		/// <summary>
		/// Идентификатор правила приема товара
		/// </summary>
		public Guid ID_SUPPLIER_CHECK_SETTINGS { get; set; }

		/// <summary>
		/// Идентификатор параметра
		/// </summary>
		public long ID_PRICING_CONDITION_PARAM { get; set; }

		/// <summary>
		/// Значение
		/// </summary>
		public decimal PARAM_VALUE { get; set; }

		public Guid ID_ROW { get; set; }

		/// <summary>
		/// Тип сравнения
		/// </summary>
		public string COMPARE_TYPE { get; set; }

		/// <summary>
		/// Условие применения
		/// </summary>
		public string TEXT {
			get { return _text; }
			set {
				// Texts longer than 497 characters are cut to 497 and get "..." appended, so a
				// stored TEXT is at most 500 characters. For example, a 600-character value
				// becomes 497 characters plus "...".
				if (value != null && value.Length > 497) {
					_text = value.Substring(0, 497) + "...";
				}
				else {
					_text = value;
				}
			}
		}

		/// <summary>
		/// Тип сравнения
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public EPricingCompareType CompareType {
			get {
				EPricingCompareType res;
				// When COMPARE_TYPE cannot be parsed, the default compare type is returned instead
				// of an exception.
				if (EPricingCompareTypeDescription.TryParse(COMPARE_TYPE, out res)) {
					return res;
				}				
				return EPricingCompareTypeDescription.Default;
			}
			set {
				COMPARE_TYPE = EPricingCompareTypeDescription.ToCode(value);
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public List<SUPPLIER_CHECK_CONDITION_IDS> Ids { get; set; }

		public override string ToString() {
			// In and NotIn conditions print their Ids list, which must be non-null here. Other
			// conditions print ID_ROW when it is set, and otherwise PARAM_VALUE.
			if (this.CompareType == EPricingCompareType.In || this.CompareType == EPricingCompareType.NotIn) {
				return string.Format(
					"{0}, Param {1} {2} ({3})",
					ID_SUPPLIER_CHECK_CONDITION,
					ID_PRICING_CONDITION_PARAM,
					COMPARE_TYPE,
					string.Join(", ", Ids.Select(ids => ids.ID))
				);
			}
			else {
				return string.Format(
					"{0}, Param {1} {2} '{3}'",
					ID_SUPPLIER_CHECK_CONDITION,
					ID_PRICING_CONDITION_PARAM,
					COMPARE_TYPE,
					ID_ROW != Guid.Empty ? ID_ROW.ToString() : PARAM_VALUE.ToString()
				);
			}
		}
	}

	/// <summary>
	/// Settings row of a check. ACTION and COMBINATION_RULE are the stored forms behind Action and
	/// CombinationRule.
	/// </summary>
	[Serializable]
	public class SUPPLIER_CHECK_SETTINGS {
		/// <summary>
		/// Идентификатор правила приема товара
		/// </summary>
		public Guid ID_SUPPLIER_CHECK_SETTINGS { get; set; }

		/// <summary>
		/// Мнемокод проверки
		/// </summary>
		public string MNEMOCODE { get; set; }

		/// <summary>
		/// Действие проверки
		/// </summary>
		public string ACTION { get; set; }

		/// <summary>
		/// Способ совмещения условий
		/// </summary>
		public int COMBINATION_RULE { get; set; }

		/// <summary>
		/// Описание правила
		/// </summary>
		public string TEXT { get; set; }

		/// <summary>
		/// Действие проверки
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckAction Action {
			get {
				return ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckActionDescription.ParseAction(ACTION);
			}
			set {
				// Stored as the upper-cased enum name; reading goes back through ParseAction.
				ACTION = value.ToString().ToUpper();
			}
		}

		/// <summary>
		/// Способ совмещения условий
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public TypeCombinationRule CombinationRule {
			get {
				// Plain int cast, so an out-of-range stored value is not rejected here. BuildText
				// throws for anything other than And or Or.
				return (TypeCombinationRule)COMBINATION_RULE;
			}
			set {
				COMBINATION_RULE = (int)value;
			}
		}

		/// <summary>
		/// Формирует текст описания по условиям
		/// </summary>
		/// <param name="conditions"></param>
		public void BuildText(IList<SUPPLIER_CHECK_CONDITION> conditions) {
			// Null or empty conditions clear the text.
			if (conditions == null || conditions.Count == 0) {
				TEXT = String.Empty;
				return;
			}
			string bLine;
			switch (this.CombinationRule) {
				case TypeCombinationRule.And:
					bLine = "  И";
					break;
				case TypeCombinationRule.Or:
					bLine = "  ИЛИ";
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
			StringBuilder sb = new StringBuilder();
			// The first condition text is written without a connector. Each later text is preceded
			// by the connector and a line break.
			sb.Append(conditions[0].TEXT);
			for (int i = 1; i < conditions.Count; i++) {
				// The next text is added only if the current length plus the connector, the text,
				// 2 for the line break and 3 for a possible "..." stays under 4000. For example,
				// 3800 written, "  И" (3) and a 200-character text give 4008, so "..." goes on a
				// new line and the remaining texts are dropped.
				if (sb.Length + bLine.Length + conditions[i].TEXT.Length + 2 + 3 < 4000) {
					sb.AppendLine(bLine);
					sb.Append(conditions[i].TEXT);
				}
				else {
					sb.AppendLine();
					sb.Append("...");
					break;
				}
			}
			TEXT = sb.ToString();
		}
	}

	/// <summary>
	/// Read-only view of one settings row. Id, combination rule and the parsed action are copied at
	/// construction, so later changes to the settings object are not seen. The conditions list is
	/// kept by reference.
	/// </summary>
	public class SupplierSettingsProjection {
		private readonly IList<SUPPLIER_CHECK_CONDITION> _conditions;
		public SupplierSettingsProjection(SUPPLIER_CHECK_SETTINGS settings, IList<SUPPLIER_CHECK_CONDITION> conditions) {
			if (settings == null)
				throw new ArgumentNullException("settings");

			Id = settings.ID_SUPPLIER_CHECK_SETTINGS;
			CombinationRule = settings.CombinationRule;
			Action = settings.Action;
			this._conditions = conditions ?? new SUPPLIER_CHECK_CONDITION[0];
		}
		public Guid Id { get; private set; }
		public TypeCombinationRule CombinationRule { get; private set; }
		public ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckAction Action { get; private set; }
		public IList<SUPPLIER_CHECK_CONDITION> Conditions {
			get {
				return _conditions;
			}
		}
	}

	/// <summary>
	/// Read-only wrapper over a check row. Unlike SupplierSettingsProjection, every property reads
	/// through the stored check on each access, so later changes to that object show through.
	/// </summary>
	public class SupplierCheckProjection {
		private readonly ralraRex.SupplierDataCheck.SupplierDataCheck.SUPPLIER_DATA_CHECK _check;
		private readonly IEnumerable<SupplierSettingsProjection> _settings;

		public SupplierCheckProjection(ralraRex.SupplierDataCheck.SupplierDataCheck.SUPPLIER_DATA_CHECK check, IEnumerable<SupplierSettingsProjection> settings) {
			if (check == null)
				throw new ArgumentNullException("check");
			this._check = check;
			this._settings = settings ?? new SupplierSettingsProjection[0];
		}

		/// <summary>
		/// Краткое имя правила
		/// </summary>
		public string MnemoCode {
			get {
				return _check.MNEMOCODE;
			}
		}

		/// <summary>
		/// Полное имя правила
		/// </summary>
		public string Description {
			get {
				return _check.NAME;
			}
		}

		/// <summary>
		/// Действие групп по умолчанию
		/// </summary>
		public ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckAction DefaultAction {
			get {
				return ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckActionDescription.ParseAction(_check.ACTION);
			}
		}

		public TypeSupplierDataCheck CheckType {
			get {
				return _check.SupplierDataCheck;
			}
		}

		public override string ToString() {
			return string.Format("{0} - {1}", CheckType, Description);
		}

		public ralraRex.SupplierDataCheck.SupplierDataCheck.SUPPLIER_DATA_CHECK Check { get { return _check; } }

		public ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckSource? OverridedDocument { get { return _check.OverridedDocument; } }
		public ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckAction? OverridedActionSource { get { return _check.OverridedActionSource; } }
		public ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckAction? OverridedActionTarget { get { return _check.OverridedActionTarget; } }

		public IEnumerable<SupplierSettingsProjection> Settings { get { return _settings; } }
	}
}
