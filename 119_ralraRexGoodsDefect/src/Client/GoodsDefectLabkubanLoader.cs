/*
 * Loads defective-goods records from an Excel source through ExcelDataSourceAccessor. Mapper
 * returns null, so there is no configurable field mapping: source column names must equal the
 * fixed names in InitField. CreateObject supplies a blank GoodsDefect, and InitField fills one
 * property per matching column. Text is taken as Utils.GetString returns it, with no
 * TryConvertString step as in the dbf loaders.
 */
using System.Data;
using System.Collections;
using ralraRex.MetaData.Core;
using ralraRex.GoodsDefect.BaseClasses;

namespace ralraRex.GoodsDefect.Client
{
	using ralraRex.GoodsDefect.BusinessObjects;

	public class GoodsDefectLabkubanLoader : ObjectLoader
	{
		private string connectionString;
		public string ConnectionString
		{
			get { return connectionString; }
			set { connectionString = value; }
		}

        public override void InitField(object obj, string fieldName, object fieldValue)
		{
			GoodsDefect record = obj as GoodsDefect;
			
			if (record == null)
				return;

			// The raw column name is matched directly and case-sensitively, so a column named
			// "drugtxt" would fill nothing; unmatched columns are ignored.
			switch (fieldName)
			{
				case "DRUGTXT":
					record.Goods = Utils.GetString(fieldValue);
					break;
				case "MNFNM":
					record.Producer = Utils.GetString(fieldValue);
					break;
				case "COUNTRYR":
					record.Country = Utils.GetString(fieldValue);
					break;
				case "SERIESNR":
					record.SeriesNumber = Utils.GetString(fieldValue);
					break;
				case "SPECNM":
					record.Spec = Utils.GetString(fieldValue);
					break;
				case "LETTERNR":
					record.DocNumber = Utils.GetString(fieldValue);
					break;
				// Both date columns go through Utils.GetDate, and both flag columns through
				// Utils.GetInt.
				case "LETTERDATE":
					record.DocDate = Utils.GetDate(fieldValue);
					break;
				case "LABNM":
					record.LabName = Utils.GetString(fieldValue);
					break;
				case "UNIQSTR":
					record.UNIQSTR = Utils.GetString(fieldValue);
					break;
				case "FLGFALS":
					record.FLGFALS = Utils.GetInt(fieldValue);
					break;
				case "FLGALLOW":
					record.FLGALLOW = Utils.GetInt(fieldValue);
					break;
				case "ALLOWNR":
					record.ALLOWNR = Utils.GetString(fieldValue);
					break;
				case "ALLOWDATE":
					record.ALLOWDATE = Utils.GetDate(fieldValue);
					break;
			}

		}

		public override string Name
		{
			get { return "Забракованные препараты из www.labkuban.ru"; }
		}

		public override string Description
		{
			get { return "Загружает список забракованных препаратов, полученных из www.labkuban.ru"; }
		}

		public override bool CancelAddObject(ArrayList list, object obj)
		{
			return false;
		}

		public override object CreateObject() 
		{
			return new GoodsDefect();
		}

		public override IDataSourceAccessor InitDataSourceAccessor()
		{
			return new ExcelDataSourceAccessor();
		}

		/// <summary>
		/// A null mapper means InitField receives source names unchanged.
		/// </summary>
		public override DataMapper Mapper
		{
			get { return null; }
		}		
	}
}
