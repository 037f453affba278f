/*
 * Loads defective-goods records from an mdb file through MdbDataSourceAccessor. Mapper returns
 * null, so column names are matched literally against the fixed names in InitField. CreateObject
 * supplies the blank GoodsDefect that each InitField call fills. Compared with the other loaders,
 * FLGALLOW is read as a boolean, and an extra LETTERTYPE column fills LETTER_TYPE.
 */
using System;
using System.Data;
using System.Collections;
using ralraRex.MetaData.Core;
using ralraRex.GoodsDefect.BaseClasses;

namespace ralraRex.GoodsDefect.Client
{
	using ralraRex.GoodsDefect.BusinessObjects;

	public class GoodsDefectRegmedLoader : ObjectLoader
	{
		public override void InitField(object obj, string fieldName, object fieldValue)
		{
			GoodsDefect record = obj as GoodsDefect;
			
			if (record == null)
				return;

			// Matching is on the raw, case-sensitive column name; any other column is skipped.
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
					// The source holds a boolean here, and Convert.ToInt32 stores true as 1 and
					// false as 0, so the integer property keeps the same 0/1 meaning as in the
					// other loaders.
					record.FLGALLOW = Convert.ToInt32(Utils.GetBool(fieldValue));
					break;
				case "ALLOWNR":
					record.ALLOWNR = Utils.GetString(fieldValue);
					break;
				case "ALLOWDATE":
					record.ALLOWDATE = Utils.GetDate(fieldValue);
					break;
				// Among these loaders, only this one reads LETTERTYPE.
				case "LETTERTYPE":
					record.LETTER_TYPE = Utils.GetString(fieldValue);
					break;
			}
		}

		public override object CreateObject() 
		{
			return new GoodsDefect();
		}

		public override IDataSourceAccessor InitDataSourceAccessor()
		{
			return new MdbDataSourceAccessor();
		}

		public override DataMapper Mapper
		{
			get { return null; }
		}

		public override string Name
		{
			get { return "Забракованные препараты из www.regmed.ru"; }
		}

		public override string Description
		{
			get { return "Загружает список забракованных препаратов, полученных из www.regmed.ru"; }
		}
		/// <summary>
		/// Returns false for every call, whatever the list or object.
		/// </summary>
		public override bool CancelAddObject(ArrayList list, object obj)
		{
			return false;
		}
	}
}
