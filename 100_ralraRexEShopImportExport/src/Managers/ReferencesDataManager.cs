/*
 * Fetches region, pickup-store and delivery-service reference rows changed since a given
 * rowversion. Each method passes a long, casts it to timestamp in SQL and keeps rows where a
 * joined table's TIMESTAMP is newer. Where two tables feed a row, VersionNumber is the later of
 * their timestamps as a bigint. Every call opens its own connection and buffers the result into a
 * list.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.EShop.ImportExport.Interfaces;
using ralraRex.EShop.ImportExport.Models.References;
using ralraRex.MetaData.Server;

namespace ralraRex.EShop.ImportExport.Managers
{
    public class ReferencesDataManager : IReferencesDataManager
    {
        public List<RegionReference> GetRegions(long databaseTimestamp)
        {
            // The left join keeps regions that have no undeleted default delivery point. For those
            // rows DefaultStoreId is null, the CASE falls back to the region timestamp, and only a
            // region change selects the row. Example: region 100, default point 150 and watermark
            // 120 give VersionNumber 150. A region with several default points yields one row per
            // point.
            const string sql = @"
SELECT 
    r.REGION_NAME AS Name,
    r.MNEMOCODE AS Mnemocode,
    r.ID_ESHOP_REGIONS_GLOBAL AS Id,
    VersionNumber = CAST(CASE WHEN dp.TIMESTAMP > r.TIMESTAMP THEN dp.TIMESTAMP ELSE r.TIMESTAMP END AS bigint),
    dp.ID_ESHOP_DELIVERY_POINT AS DefaultStoreId
FROM dbo.ESHOP_REGIONS r
    LEFT JOIN dbo.ESHOP_DELIVERY_POINT dp ON dp.ID_ESHOP_REGIONS_GLOBAL = r.ID_ESHOP_REGIONS_GLOBAL AND dp.IS_DEFAULT = 1 AND dp.DELETED IS NULL
WHERE
    r.TIMESTAMP > CAST(@databaseTimestamp AS timestamp) OR
    dp.TIMESTAMP > CAST(@databaseTimestamp AS timestamp)";
            using (var conn = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
                return conn.Query<RegionReference>(sql, new { databaseTimestamp }, commandTimeout: 600).ToList();
        }

        public List<StoreReference> GetStores(long databaseTimestamp)
        {
            // A contractor appears only with an undeleted delivery point, once for each such
            // point. IsPickup is the constant 1 on every row, and VersionNumber is the later of
            // the point and contractor timestamps.
            const string sql = @"
SELECT 
	edp.ID_ESHOP_DELIVERY_POINT [Id],
	c.NAME [Name],
	edp.ID_ESHOP_REGIONS_GLOBAL [IdRegion],
	c.ADDRESS [Address],
    c.PHONE [Phone],
    1 [IsPickup],
    CAST(CASE WHEN EDP.TIMESTAMP > C.TIMESTAMP THEN EDP.TIMESTAMP ELSE C.TIMESTAMP END AS bigint) [VersionNumber],
    VISIBILITY_ON_SITE [VisibilityOnSite],
    edp.IS_ACTIVE [IsActive]
FROM dbo.CONTRACTOR c
    JOIN dbo.ESHOP_DELIVERY_POINT edp ON edp.ID_CONTRACTOR_GLOBAL = c.ID_CONTRACTOR_GLOBAL AND edp.DELETED IS NULL
WHERE
    edp.TIMESTAMP > CAST(@databaseTimestamp AS timestamp) OR
    c.TIMESTAMP > CAST(@databaseTimestamp AS timestamp)";

            using (var conn = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
                return conn.Query<StoreReference>(sql, new { databaseTimestamp }, commandTimeout: 600).ToList();
        }

        public List<DeliveryReference> GetDelivery(long databaseTimestamp)
        {

            // Lists each undeleted region's services from its undeleted price list, with the sale
            // price cast to text. The CROSS APPLY keeps a service only if at least one sale item
            // links it to a sale with CAN_SALE = 1 and no deletion date. TOP 1 keeps that check
            // from multiplying rows. Changes only in the complex or sale tables do not by
            // themselves select a row.
            const string sql = @"
            SELECT er.ID_ESHOP_REGIONS_GLOBAL [IdEshopRegionsGlobal]
                ,s.[NAME] [Name]
                ,s.ID_SERVICE [IdService]
                ,cast(comp.PRICE_SAL AS NVARCHAR(max)) [PriceSal]
            FROM dbo.ESHOP_REGIONS er
            INNER JOIN dbo.SERVICE_PRICE_LIST spl ON er.ID_SERVICE_PRICE_LIST = spl.ID_SERVICE_PRICE_LIST
                AND spl.DATE_DELETED IS NULL
            INNER JOIN dbo.SERVICE_PRICE_LIST_ITEM spli ON spli.ID_SERVICE_PRICE_LIST = er.ID_SERVICE_PRICE_LIST
            INNER JOIN dbo.SERVICE_PRICE_LIST_ITEM_COMPLEX comp ON comp.ID_SERVICE_PRICE_LIST_ITEM = spli.ID_SERVICE_PRICE_LIST_ITEM
            INNER JOIN dbo.[SERVICE] s ON s.ID_SERVICE = comp.ID_SERVICE
                AND s.DATE_DELETED IS NULL
			CROSS APPLY
			(
				select TOP 1 1 [toUpload]
				from dbo.SERVICE_4_SALE_ITEM s4si
				INNER JOIN dbo.SERVICE_4_SALE s4s ON s4s.ID_SERVICE_4_SALE = s4si.ID_SERVICE_4_SALE
					AND s4s.CAN_SALE = 1
					AND s4s.DATE_DELETED IS NULL
				WHERE s4si.ID_SERVICE = s.ID_SERVICE
			) fileterToUpload
            WHERE er.DELETED IS NULL
                AND (
                    er.TIMESTAMP > CAST(@databaseTimestamp AS timestamp)
                    OR spl.TIMESTAMP > CAST(@databaseTimestamp AS timestamp)
                    OR spli.TIMESTAMP > CAST(@databaseTimestamp AS timestamp)
                    OR s.TIMESTAMP > CAST(@databaseTimestamp AS timestamp)
                    )";
            using (var conn = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
                return conn.Query<DeliveryReference>(sql, new { databaseTimestamp }, commandTimeout: 600).ToList();

        }
    }
}
