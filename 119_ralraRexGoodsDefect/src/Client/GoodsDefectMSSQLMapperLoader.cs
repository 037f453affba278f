/*
 * Loads defective-goods records from an MSSQL database through MSSQLDataSourceAccessor. A
 * GoodsDefectMSSQLDataMapper, built in the constructor with this loader, translates each source
 * field name into a target column name. InitField switches on that translated name. CreateObject
 * supplies the blank GoodsDefect that InitField fills. Unlike the dbf loaders, strings are
 * assigned straight from Utils.GetString with no TryConvertString step.
 */
using System.Data;
using System.Collections;
using ralraRex.MetaData.Core;
using ralraRex.GoodsDefect.BaseClasses;

namespace ralraRex.GoodsDefect.Client
{
	using ralraRex.GoodsDefect.BusinessObjects;

	public class GoodsDefectMSSQLMapperLoader : ObjectLoader
	{
		public override string Name
		{
			get { return "Забракованные препараты из ФармКоммандира (MSSQL)"; }
		}

		public override string Description
		{
			get { return "Забракованные препараты из ФармКоммандира (MSSQL)"; }
		}

		private string connectionString;
		public string ConnectionString
		{
			get { return connectionString; }
			set { connectionString = value; }
		}
		
		/// <summary>
		/// This one instance serves both InitField and the Mapper property, so the mapping the
		/// framework configures is the one InitField reads.
		/// </summary>
		private GoodsDefectMSSQLDataMapper mapper;

		public GoodsDefectMSSQLMapperLoader()
		{
			mapper = new GoodsDefectMSSQLDataMapper(this);
		}

		public override bool CancelAddObject(ArrayList list, object obj)
		{
			return false;
		}

		public override object CreateObject() 
		{
			return new GoodsDefect();
		}

		public override void InitField(object obj, string fieldName, object fieldValue)
		{
			GoodsDefect record = obj as GoodsDefect;
			
			if (record == null)
				return;

			// Names the mapper returns that match no case are ignored, leaving that property at
			// its default.
			switch (mapper.GetObjectField(fieldName))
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
				// Dates are taken through Utils.GetDate and flags through Utils.GetInt without
				// further conversion.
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

		public override IDataSourceAccessor InitDataSourceAccessor()
		{
			// The accessor is created without arguments; the ConnectionString property of this
			// class is not passed to it here.
			return new MSSQLDataSourceAccessor();
		}

		public override DataMapper Mapper
		{
			get { return mapper; }
		}		
	}
}
