/*
 * Server business logic for lot (Партия) records. It inserts lots with their quantity counters
 * reset, loads a lot by numeric key or by global identifier, and asks the database for a lot's
 * root lot and for an internal barcode. Storage goes through a LOT_DALC created in the constructor
 * and exposed to the base class as mainDALC. The price-type and lot-price logic objects are
 * fetched from BLProvider only when the retail-price step first needs them. The root-lot queries
 * open their own SQL connection from DataService_BL's connection string instead of going through
 * the data-access object.
 */
using System;
using ralraRex.BusinessObjects.Documents;
using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.CommonEx;
using Dapper;

namespace ralraRex.Server.Core
{
	/// <summary>
	/// Партия LOT
	/// </summary>
	[DisplayNameEx("Партия")]
	[BLCategory("Системные")]
	public class LOT_BL : BusinessLogicBase
	{
		/// <summary>
		/// Created once per instance in the constructor; Load and GetInternalBarcode call it
		/// directly.
		/// </summary>
		private LOT_DALC dalc;
		/// <summary>
		/// This field and priceType_BL stay null until the LotPrice_BL and PriceType_BL properties
		/// first resolve them.
		/// </summary>
		private LOT_PRICE_BL lotPrice_BL;
		private PRICE_TYPE_BL priceType_BL;

		public LOT_BL()
		{
			dalc = new LOT_DALC();
		}

		#region BusinessLogicBase overrides

		public override DALCBase mainDALC
		{
			get
			{
				return dalc;
			}
		}

		#endregion

		/// <summary>
		/// Clears the three quantity counters before the base insert, so a new lot starts with zero
		/// in each whatever the caller set. The returned value is the base insert's result cast to
		/// LOT, and that cast throws if the result is not a LOT.
		/// </summary>
		public DomainObject Insert(DomainObject aDomainObject, long idScalingRatio, decimal pricePerUnitVat)
		{
			LOT lot = (LOT)aDomainObject;
			
			lot.QUANTITY_ADD = 0;
			lot.QUANTITY_RES = 0;
			lot.QUANTITY_SUB = 0;

			lot = (LOT)base.Insert(aDomainObject);

			return lot;
		}

		/// <summary>
		/// Adds a LOT_PRICE of the retail price type for the lot, with the given per-unit value and
		/// scaling ratio and the lot's supplier VAT rate. ID_LOT is copied from the lot, so the lot
		/// must already carry its key. If no retail price type is configured, it throws before
		/// writing anything.
		/// </summary>
		private void CreateRetailPrice(LOT lot, long idScalingRatio, decimal pricePerUnit)
		{
			PRICE_TYPE retail = PriceType_BL.LoadRetailPriceType();

			if (retail != null)
			{
				LOT_PRICE lotRetailPrice = new LOT_PRICE();
				lotRetailPrice.ID_LOT = lot.ID_LOT;
				lotRetailPrice.ID_PRICE_TYPE = retail.IdPriceType;
				lotRetailPrice.VALUE = pricePerUnit;
				lotRetailPrice.ID_SCALING_RATIO = idScalingRatio;
				lotRetailPrice.VAT_RATE = (decimal)lot.VAT_SUP;

				LotPrice_BL.Insert(lotRetailPrice);
			}
			else
			{
				throw new Exception("В системе не заведена розничная цена");
			}
		}


		/// <summary>
		/// Resolved from BLProvider on first access and kept in lotPrice_BL for later calls;
		/// PriceType_BL follows the same pattern.
		/// </summary>
		private LOT_PRICE_BL LotPrice_BL
		{
			get
			{
				if (lotPrice_BL == null)
				{
					lotPrice_BL = (LOT_PRICE_BL)BLProvider.Instance.GetBL(typeof(LOT_PRICE_BL));
				}
				return lotPrice_BL;
			}
		}

		private PRICE_TYPE_BL PriceType_BL
		{
			get
			{
				if (priceType_BL == null)
				{
					priceType_BL = (PRICE_TYPE_BL)BLProvider.Instance.GetBL(typeof(PRICE_TYPE_BL));
				}
				return priceType_BL;
			}
		}

		// Общая часть
		/// <summary>
		/// Загрузка объекта Партия по его ключу
		/// </summary>
		/// <param name="lotId"></param>
		/// <returns></returns>
		public LOT Load(long lotId)
		{
			// Filters the LOT data by the ID_LOT column; the first matching object is returned, or
			// null when nothing matches.
			var retVal = dalc.LoadUniversal(new ParamSet("ID_LOT", lotId)) as System.Collections.ArrayList;
			if (retVal.Count > 0)
			{
				LOT lot = retVal[0] as LOT;
				return lot;
			}
			return null;
		}

		/// <summary>
		/// Загрузка объекта Партия по его ключу
		/// </summary>
		/// <param name="idLotGlobal"></param>
		/// <returns></returns>
		public LOT Load(Guid idLotGlobal)
		{
			// Same lookup as Load(long) but filtered by the ID_LOT_GLOBAL column.
			var retVal = dalc.LoadUniversal(new ParamSet("ID_LOT_GLOBAL", idLotGlobal)) as System.Collections.ArrayList;
			if (retVal.Count > 0)
			{
				LOT lot = retVal[0] as LOT;
				return lot;
			}
			return null;
		}

		/// <summary>
		/// Passes the global identifier straight to the database function FN_LOT_ROOT and casts its
		/// result to a Guid.
		/// </summary>
		public Guid GetRootLotId(Guid idLot)
		{
			var ds = new DataService_BL();
			using (var connection = new System.Data.SqlClient.SqlConnection(ds.ConnectionString))
			{
				connection.OpenConnection();

				var sql = "select cast(dbo.FN_LOT_ROOT(@idLot) as uniqueidentifier)";

				// Any failure is rethrown with the data source, database name and SQL text in the
				// message, with the original exception kept as the inner exception.
				try
				{
					return connection.QuerySingleOrDefault<Guid>(sql, new { idLot });
				}
				catch (Exception e)
				{
					throw new Exception(string.Format("Can't execute sql. Datasource {0}, database {1}, sql {2}", connection.DataSource, connection.Database, sql), e);
				}
			}
		}
		/// <summary>
		/// Numeric-key variant: the batch first reads the lot's ID_LOT_GLOBAL from dbo.LOT and then
		/// calls the same FN_LOT_ROOT, so one round trip covers both steps. It uses QuerySingle,
		/// which throws unless exactly one row comes back; errors are wrapped as in the Guid
		/// overload.
		/// </summary>
		public Guid GetRootLotId(long idLot)
		{
			var ds = new DataService_BL();
			using (var connection = new System.Data.SqlClient.SqlConnection(ds.ConnectionString))
			{
				connection.OpenConnection();

				var sql = @"
declare @idLotGlobal uniqueidentifier
set @idLotGlobal = (select ID_LOT_GLOBAL from dbo.LOT where ID_LOT = @idLot)
select cast(dbo.FN_LOT_ROOT(@idLotGlobal) as uniqueidentifier)
";

				try
				{
					return connection.QuerySingle<Guid>(sql, new { idLot });
				}
				catch (Exception e)
				{
					throw new Exception(string.Format("Can't execute sql. Datasource {0}, database {1}, sql {2}", connection.DataSource, connection.Database, sql), e);
				}
			}
		}

		/// <summary>
		/// Delegates to LOT_DALC, which produces the barcode through a stored procedure.
		/// </summary>
		public string GetInternalBarcode(string lotMnemocode, long idTableData, long idDocumentBase, long idDocumentItem)
		{
			return dalc.GetInternalBarcode(lotMnemocode, idTableData, idDocumentBase, idDocumentItem);
		}
	}
}
