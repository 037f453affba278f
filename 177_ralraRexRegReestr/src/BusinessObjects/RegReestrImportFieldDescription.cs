/*
 * Links each import field to a display label and to the matching REG_REESTR property. The property
 * link is made through reflection in GetProperty, and the label is set in the constructor.
 * Equality and hashing depend only on the field, so descriptions work as dictionary keys or list
 * items. Adding a field means adding a case to both switches, or the new value throws
 * ArgumentOutOfRangeException.
 */
using System;

using System.Reflection;

namespace ralraRex.RegReestr.BusinessObjects
{
	public class RegReestrImportFieldDescription
	{
		private readonly RegReestrImportField type;
		private readonly string description;

		public RegReestrImportField Type
		{
			get { return type; }
		}

		public string Description
		{
			get { return description; }
		}

		#region Assemble


		/// <summary>
		/// Properties are looked up by name, so renaming a REG_REESTR property makes that case
		/// return null instead of failing at compile time.
		/// </summary>
		public static PropertyInfo GetProperty(RegReestrImportField type)
		{
			switch (type)
			{
				case RegReestrImportField.MNN:
					return typeof(REG_REESTR).GetProperty("MNN");

				case RegReestrImportField.TN:
					return typeof(REG_REESTR).GetProperty("TN");

				case RegReestrImportField.LEKFORM_S:
					return typeof(REG_REESTR).GetProperty("LEK_FORM_S");

				case RegReestrImportField.LEKFORM:
					return typeof(REG_REESTR).GetProperty("LEK_FORM");

				case RegReestrImportField.PRODUCER:
					return typeof(REG_REESTR).GetProperty("PRODUCER");

				case RegReestrImportField.UNITS_COUNT:
					return typeof(REG_REESTR).GetProperty("UNITS_COUNT");

				case RegReestrImportField.PRICE_C:
					return typeof(REG_REESTR).GetProperty("PRICE_C");

				case RegReestrImportField.CURRENCY:
					return typeof(REG_REESTR).GetProperty("CURRENCY");

				case RegReestrImportField.PRICE:
					return typeof(REG_REESTR).GetProperty("PRICE");

				case RegReestrImportField.BARCODE:
					return typeof(REG_REESTR).GetProperty("BARCODE");

				case RegReestrImportField.ISSUE_NUM:
					return typeof(REG_REESTR).GetProperty("ISSUE_NUM");

				case RegReestrImportField.MAX_PRICE_SAL:
					return typeof(REG_REESTR).GetProperty("MAX_PRICE_SAL");

				default:
					throw new ArgumentOutOfRangeException("type");
			}
		}

		/// <summary>
		/// The same twelve fields are handled here as in GetProperty; the label is stored once and
		/// never changes.
		/// </summary>
		public RegReestrImportFieldDescription(RegReestrImportField type)
		{
			this.type = type;

			switch (type)
			{
				case RegReestrImportField.MNN:
					description = "МНН";
					return;

				case RegReestrImportField.TN:
					description = "ТН";
					return;

				case RegReestrImportField.LEKFORM_S:
					description = "Лек форма (краткая)";
					return;

				case RegReestrImportField.LEKFORM:
					description = "Лек форма (полная)";
					return;

				case RegReestrImportField.PRODUCER:
					description = "Производитель";
					return;

				case RegReestrImportField.UNITS_COUNT:
					description = "Кол-во в упак.";
					return;

				case RegReestrImportField.PRICE_C:
					description = "Предельная цена произв-ля";
					return;

				case RegReestrImportField.CURRENCY:
					description = "Валюта";
					return;

				case RegReestrImportField.PRICE:
					description = "Предельная цена произв-ля руб.";
					return;

				case RegReestrImportField.BARCODE:
					description = "Штрих-код";
					return;

				case RegReestrImportField.ISSUE_NUM:
					description = "Номер РУ, выписки";
					return;

				case RegReestrImportField.MAX_PRICE_SAL:
					description = "Предельная розничная цена";
					return;


				default:
					throw new ArgumentOutOfRangeException("type");
			}
		}

		#endregion

		public override string ToString()
		{
			return description;
		}

		#region Equals & GetHashCode

		/// <summary>
		/// Two descriptions are equal when their fields match, so new instances for MNN compare
		/// equal. Any other object falls back to reference equality and compares unequal.
		/// </summary>
		public override bool Equals(object obj)
		{
			RegReestrImportFieldDescription other = obj as RegReestrImportFieldDescription;
			if (other != null)
				return other.type == this.type;

			return base.Equals(obj);
		}

		/// <summary>
		/// Hashes only the field, which keeps the hash consistent with Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return type.GetHashCode();
		}

		#endregion
	}
}
