/*
 * Loads defective-goods records from Visual FoxPro dbf files through
 * VisualFoxProDataSourceAccessor. The drug name arrives as two fields, F1 and F2, so records are
 * GoodsDefect2 objects, which join the parts into Goods. The mapper is built with this loader and
 * a GoodsDefectVFPDataMapperForm, and InitField switches on the name it maps each source field to.
 * Text goes through TryConvertString, and dates go through Utils.GetSqlDate after Utils.GetDate.
 */
using System;
using System.Data;
using System.Collections;
using ralraRex.MetaData.Core;
using ralraRex.GoodsDefect.BaseClasses;

namespace ralraRex.GoodsDefect.Client
{
	using ralraRex.GoodsDefect.BusinessObjects;

	public class GoodsDefectVisualFoxProMapperLoader : ObjectLoader
	{		
		public override string Name
		{
			get { return "Забракованные препараты из dbf (Visual FoxPro)"; }
		}

		public override string Description
		{
			get { return "Позволяет загружать забракованные препараты из dbf (Visual FoxPro) файлов. Позволяет настраивать соответствия полей."; }
		}

		private GoodsDefectDataMapper mapper;			

		public GoodsDefectVisualFoxProMapperLoader()
		{
			// The same mapper instance is returned by Mapper and read by InitField, so both use
			// one field mapping.
			mapper = new GoodsDefectDataMapper(this,new GoodsDefectVFPDataMapperForm());
		}

		public override bool CancelAddObject(ArrayList list, object obj)
		{
			return false;
		}

		public override object CreateObject() 
		{
			// This must create GoodsDefect2, because InitField casts to that type; a plain
			// GoodsDefect would fail the cast and every field would be skipped.
			return new GoodsDefect2();
		}

		public override void InitField(object obj, string fieldName, object fieldValue)
		{
			GoodsDefect2 record = obj as GoodsDefect2;
			if (record == null)
				return;

			// No case handles DRUGTXT: the drug name is filled only through F1 and F2.
			switch (mapper.GetObjectField(fieldName))
			{
				case "F1":
					record.F1 = mapper.TryConvertString(Utils.GetString(fieldValue));
					break;
				case "F2":
					record.F2 = mapper.TryConvertString(Utils.GetString(fieldValue));
					break;
				case "MNFNM":
					record.Producer = mapper.TryConvertString(Utils.GetString(fieldValue));
					break;
				case "COUNTRYR":
					record.Country = mapper.TryConvertString(Utils.GetString(fieldValue));
					break;
				case "SERIESNR":
					record.SeriesNumber = mapper.TryConvertString(Utils.GetString(fieldValue));
					break;
				case "SPECNM":
					record.Spec = mapper.TryConvertString(Utils.GetString(fieldValue));
					break;
				case "LETTERNR":
					record.DocNumber = mapper.TryConvertString(Utils.GetString(fieldValue));
					break;
				case "LETTERDATE":
					// Unlike the other loaders, the parsed date is passed through Utils.GetSqlDate
					// before it is stored.
					record.DocDate = Utils.GetSqlDate(Utils.GetDate(fieldValue));
					break;
				case "LABNM":
					record.LabName = mapper.TryConvertString(Utils.GetString(fieldValue));
					break;
				case "UNIQSTR":
					record.UNIQSTR = mapper.TryConvertString(Utils.GetString(fieldValue));
					break;
				case "FLGFALS":
					record.FLGFALS = Utils.GetInt(fieldValue);
					break;
				case "FLGALLOW":
					record.FLGALLOW = Utils.GetInt(fieldValue);
					break;
				case "ALLOWNR":
					record.ALLOWNR = mapper.TryConvertString(Utils.GetString(fieldValue));
					break;
				case "ALLOWDATE":
					record.ALLOWDATE = Utils.GetSqlDate(Utils.GetDate(fieldValue));
					break;
			}
		}

		public override IDataSourceAccessor InitDataSourceAccessor()
		{
			return new VisualFoxProDataSourceAccessor();
		}

		public override DataMapper Mapper
		{
			get { return mapper; }
		}

		/// <summary>
		/// Adds a two-part drug name to GoodsDefect and derives Goods from the two parts.
		/// </summary>
		public class GoodsDefect2 : GoodsDefect
		{
			public string F1
			{
				get { return drug_txt_f1; }
				set { drug_txt_f1 = value; }
			}

			public string F2
			{
				get { return drug_txt_f2; }
				set { drug_txt_f2 = value; }
			}

			/// <summary>
			/// Goods is computed on every read as trimmed F1, a space, then trimmed F2. For
			/// example, F1 "Aspirin  " and F2 " 500mg" give "Aspirin 500mg". The setter is empty,
			/// so any value assigned to Goods is discarded.
			/// </summary>
			public override string Goods
			{
				get { return String.Format("{0} {1}", F1.Trim(), F2.Trim()); }
				set {}
			}

			/// <summary>
			/// Both parts start empty, so reading Goods before either part is set gives a single
			/// space.
			/// </summary>
			private string drug_txt_f1 = String.Empty;
			private string drug_txt_f2 = String.Empty;
		}
	}
}
