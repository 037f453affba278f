/*
 * Loads defective-goods records from dBase III dbf files through Jet OLE DB. The framework creates
 * a blank GoodsDefect with CreateObject and then calls InitField once per source field. InitField
 * asks the shared mapper which target column the source field maps to, then converts the value and
 * assigns it. String values go through the mapper's TryConvertString, while dates and integers are
 * assigned directly. The mapper is built in the constructor with this loader, and the Mapper
 * property returns that same instance so the framework and InitField use one field mapping.
 */
using System.Data;
using System.Collections;
using ralraRex.MetaData.Core;
using ralraRex.GoodsDefect.BaseClasses;
using ralraRex.CommonEx.DataAccess;

namespace ralraRex.GoodsDefect.Client
{
	using ralraRex.GoodsDefect.BusinessObjects;

	public class GoodsDefectDBaseIIIMapperLoader : ObjectLoader
	{
		public override string Name
		{
			get { return "Забракованные препараты из dbf (DBase III)"; }
		}

		public override string Description
		{
			get { return "Позволяет загружать забракованные препараты из dbf (dBase III) файлов. Позволяет настраивать соответствия полей."; }
		}

		/// <summary>
		/// The '{0}' placeholder marks where the data source goes; the resulting string is handed
		/// to DbfDataSourceAccessor along with the OleDB provider.
		/// </summary>
		private string connectionString = DBFUtils.FormatConnectionString(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source='{0}';Extended Properties=dBASE III;");

		private GoodsDefectDataMapper mapper;			

		public GoodsDefectDBaseIIIMapperLoader()
		{
			mapper = new GoodsDefectDataMapper(this);
		}

		public override object CreateObject() 
		{
			return new GoodsDefect();
		}
		
		public override void InitField(object obj, string fieldName, object fieldValue)
		{
			var record = obj as GoodsDefect;
			
			if (record == null)
				return;

			// The switch uses the mapped name, not the raw field name, so the user's field mapping
			// decides which property gets filled; any name that matches no case is skipped without
			// error.
			switch (mapper.GetObjectField(fieldName))
			{
				case "DRUGTXT":
					// Text goes through Utils.GetString and then TryConvertString; the flag and
					// date cases below skip TryConvertString.
					record.Goods = mapper.TryConvertString(Utils.GetString(fieldValue));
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
					record.DocDate = Utils.GetDate(fieldValue);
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
					record.ALLOWDATE = Utils.GetDate(fieldValue);
					break;
			}
		}

		public override IDataSourceAccessor InitDataSourceAccessor()
		{
			return new DbfDataSourceAccessor(connectionString, DbfProvider.OleDB);
		}

		public override DataMapper Mapper
		{
			get { return mapper; }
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
