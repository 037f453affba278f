/*
 * Holds one register row with its name, form, producer, pack size, prices, barcode and dates.
 * FromDataReader fills the imported fields from one reader row through a RegReestrColumnsMapping.
 * ToXml writes only the filled fields to an XML node. CopyTo copies every field to another
 * instance. EqualByKeys decides whether two rows describe the same item, using five identifying
 * fields.
 */
using System;
using System.Xml;
using System.Data;

using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base;

namespace ralraRex.RegReestr.BusinessObjects
{
	#region REG_REESTR
	public class REG_REESTR : ITableEditorItem, IBusinessObject
	{
		Guid id_reg_reestr;
		string mnn;
		string tn;
		string lek_form_s;
		string lek_form;
		string producer;
		int units_count;
		string barcode;
		bool is_local;
		decimal price_c;
		string currency;
		decimal price;
		string issue_num;
		DateTime date_start;
		DateTime date_load;
		DateTime date_deleted;
		decimal max_price_sal;

		public Guid ID_REG_REESTR
		{
			get { return this.id_reg_reestr; }
			set { this.id_reg_reestr = value; }
		}

		public string MNN
		{
			get { return this.mnn; }
			set { this.mnn = value; }
		}

		public string TN
		{
			get { return this.tn; }
			set { this.tn = value; }
		}

		public string LEK_FORM_S
		{
			get { return this.lek_form_s; }
			set { this.lek_form_s = value; }
		}

		public string LEK_FORM
		{
			get { return this.lek_form; }
			set { this.lek_form = value; }
		}

		public string PRODUCER
		{
			get { return this.producer; }
			set { this.producer = value; }
		}

		public int UNITS_COUNT
		{
			get { return this.units_count; }
			set { this.units_count = value; }
		}

		public string BARCODE
		{
			get { return this.barcode; }
			set { this.barcode = value; }
		}

		public bool IS_LOCAL
		{
			get { return this.is_local; }
			set { this.is_local = value; }
		}

		public decimal PRICE_C
		{
			get { return this.price_c; }
			set { this.price_c = value; }
		}

		public string CURRENCY
		{
			get { return this.currency; }
			set { this.currency = value; }
		}

		public decimal PRICE
		{
			get { return this.price; }
			set { this.price = value; }
		}

		public string ISSUE_NUM
		{
			get { return this.issue_num; }
			set { this.issue_num = value; }
		}

		public DateTime DATE_START
		{
			get { return this.date_start; }
			set { this.date_start = value; }
		}

		public DateTime DATE_LOAD
		{
			get { return this.date_load; }
			set { this.date_load = value; }
		}

		public DateTime DATE_DELETED
		{
			get { return this.date_deleted; }
			set { this.date_deleted = value; }
		}

		public decimal MAX_PRICE_SAL
		{
			get { return this.max_price_sal; }
			set { this.max_price_sal = value; }
		}

		public REG_REESTR() { }

		#region ITableEditorItem Members

		/// <summary>
		/// Each element is written only when it carries a value: a string must be non-empty after
		/// trimming, but the untrimmed string is what gets written. Numbers must be strictly
		/// positive, so 0 and negative values are omitted just like absent ones. IS_LOCAL appears
		/// as 1 only when true. ID_REG_REESTR and the three dates are never written.
		/// </summary>
		public void ToXml(XmlNode root)
		{
			if (!string.IsNullOrEmpty(StringUtils.Trim(this.mnn)))
				Utils.AddNode(root, "MNN", this.mnn);
			if (!string.IsNullOrEmpty(StringUtils.Trim(this.tn)))
				Utils.AddNode(root, "TN", this.tn);
			if (!string.IsNullOrEmpty(StringUtils.Trim(this.lek_form_s)))
				Utils.AddNode(root, "LEK_FORM_S", this.lek_form_s);
			if (!string.IsNullOrEmpty(StringUtils.Trim(this.lek_form)))
				Utils.AddNode(root, "LEK_FORM", this.lek_form);
			if (!string.IsNullOrEmpty(StringUtils.Trim(this.producer)))
				Utils.AddNode(root, "PRODUCER", this.producer);
			if (this.units_count > 0)
				Utils.AddNode(root, "UNITS_COUNT", this.units_count);
			if (!string.IsNullOrEmpty(StringUtils.Trim(this.barcode)))
				Utils.AddNode(root, "BARCODE", this.barcode);

			if (this.is_local)
				Utils.AddNode(root, "IS_LOCAL", 1);

			if (this.price_c > 0M)
				Utils.AddNode(root, "PRICE_C", this.price_c);
			if (!string.IsNullOrEmpty(StringUtils.Trim(this.currency)))
				Utils.AddNode(root, "CURRENCY", this.currency);
			if (this.price > 0M)
				Utils.AddNode(root, "PRICE", this.price);
			if (!string.IsNullOrEmpty(StringUtils.Trim(this.issue_num)))
				Utils.AddNode(root, "ISSUE_NUM", this.issue_num);
			if (this.max_price_sal > 0M)
				Utils.AddNode(root, "MAX_PRICE_SAL", this.MAX_PRICE_SAL);
		}
		#endregion

		/// <summary>
		/// Only the imported fields are filled. id_reg_reestr stays Guid.Empty, is_local stays
		/// false and the three dates stay DateTime.MinValue. A field missing from the mapper or
		/// outside the row's field count comes back as null or 0 through ImportUtils. For example,
		/// under the default mapping CURRENCY has no entry, so currency is null.
		/// </summary>
		public static REG_REESTR FromDataReader(IDataReader reader, RegReestrColumnsMapping mapper)
		{
			return new REG_REESTR()
			{
				mnn = mapper.GetString(reader, RegReestrImportField.MNN),
				tn = mapper.GetString(reader, RegReestrImportField.TN),
				lek_form_s = mapper.GetString(reader, RegReestrImportField.LEKFORM_S),
				lek_form = mapper.GetString(reader, RegReestrImportField.LEKFORM),
				producer = mapper.GetString(reader, RegReestrImportField.PRODUCER),
				units_count = mapper.GetInt(reader, RegReestrImportField.UNITS_COUNT),
				
				price_c = mapper.GetDecimal(reader, RegReestrImportField.PRICE_C),
				currency = mapper.GetString(reader, RegReestrImportField.CURRENCY),
				price = mapper.GetDecimal(reader, RegReestrImportField.PRICE),
				barcode = mapper.GetString(reader, RegReestrImportField.BARCODE),
				issue_num = mapper.GetString(reader, RegReestrImportField.ISSUE_NUM),
				max_price_sal = mapper.GetDecimal(reader, RegReestrImportField.MAX_PRICE_SAL),
			};
		}

		#region IBusinessObject Members

		/// <summary>
		/// Identity comes from the GUID key; RowId is always 0.
		/// </summary>
		public  Guid RowGuid
		{
			get { return ID_REG_REESTR; }
		}

		public  long RowId
		{
			get { return 0; }
		}

		public string RowText
		{
			get { return string.Format("(МНН: {0}) ((ТН: {1}) (Производитель: {2})", MNN, TN, PRODUCER); }
		}

		/// <summary>
		/// Copies all seventeen fields, including the id and the dates, into the target,
		/// overwriting whatever it held.
		/// </summary>
		public void CopyTo(REG_REESTR obj)
		{
			obj.id_reg_reestr = this.id_reg_reestr;
			obj.mnn = this.mnn;
			obj.tn = this.tn;
			obj.lek_form_s = this.lek_form_s;
			obj.lek_form = this.lek_form;
			obj.producer = this.producer;
			obj.units_count = this.units_count;
			obj.barcode = this.barcode;
			obj.is_local = this.is_local;
			obj.price_c = this.price_c;
			obj.currency = this.currency;
			obj.price = this.price;
			obj.issue_num = this.issue_num;
			obj.date_start = this.date_start;
			obj.date_load = this.date_load;
			obj.date_deleted = this.date_deleted;
			obj.max_price_sal = this.max_price_sal;
		}

		#endregion

		/// <summary>
		/// Проверяет, равен ли элемент регреестр другому по ключам полям
		/// </summary>
		/// <param name="item"></param>
		/// <param name="refreshed"></param>
		/// <returns></returns>
		public static bool EqualByKeys(REG_REESTR item, REG_REESTR refreshed)
		{
			// Both arguments must be non-null. Strings are compared with ==, which is ordinal and
			// case-sensitive, so "Abc" and "abc" differ, null equals null, and null differs from
			// "". LEK_FORM, prices, barcode and dates are ignored, so two rows with a changed
			// price still count as equal.
			return
				 item.MNN == refreshed.MNN &&	 							
				 item.TN == refreshed.TN &&	 								
				 item.LEK_FORM_S == refreshed.LEK_FORM_S &&	 				
				 item.PRODUCER == refreshed.PRODUCER &&	 					
				 item.UNITS_COUNT == refreshed.UNITS_COUNT;
		}
}
	#endregion
}
