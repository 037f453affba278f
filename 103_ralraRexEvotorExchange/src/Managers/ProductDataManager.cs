/*
 * Reads store lots for export from SQL Server through Dapper, opening a new connection per call.
 * GetById and GetAll run the shared #Temp batch with their own WHERE. GetAll also reads the active
 * barcodes of the same goods in that batch and merges them per product. GetAllQuantities reads
 * only lot remainders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using ralraRex.Evotor.Exchange.Interfaces;
using ralraRex.Evotor.Exchange.Models;
using ralraRex.MetaData.Server;

namespace ralraRex.Evotor.Exchange.Managers
{
    public class ProductDataManager : IProductDataManager
    {
        private readonly IConnectionStringProvider connectionStringProvider;

        /// <summary>
        /// A null argument falls back to ConnectionStringProvider.Current.
        /// </summary>
        public ProductDataManager(IConnectionStringProvider connectionStringProvider = null)
        {
            this.connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
        }

        /// <summary>
        /// Shared prefix that fills #Temp; each caller appends its own WHERE and then selects from
        /// #Temp in the same batch. A lot with several KIZ_2_DOCUMENT_ITEM rows appears only
        /// once.
        /// </summary>
        private const string getAllProductsQuery = @"
SELECT
    l.ID_LOT_GLOBAL AS Id,
    g.ID_GOODS AS IdGoods,
    sr.ID_SCALING_RATIO AS IdScalingRatio,
    g.NAME AS Name,
    NULL AS IsGroup,
    NULL AS ParentId,
    l.QUANTITY_REM AS Quantity,
    l.INTERNAL_BARCODE AS InternalBarcode,
    u.NAME AS MeasureName,
    l.VAT AS TaxRate,
    l.PRICE_SAL AS Price,
    l.PRICE_SUP AS CostPrice,
    g.DESCRIPTION AS Description,
    NULL AS ArticleNumber,
    IsKiz = (CASE WHEN kl.ID_KIZ_GLOBAL IS NOT NULL THEN 1 ELSE 0 END),    
    g.CODE AS Code
INTO #Temp
FROM dbo.LOT l
    JOIN dbo.GOODS g ON g.ID_GOODS = l.ID_GOODS
    OUTER APPLY (SELECT TOP(1) k.ID_KIZ_GLOBAL FROM KIZ_2_DOCUMENT_ITEM k WHERE k.ID_DOCUMENT_ITEM_ADD = l.ID_DOCUMENT_ITEM_ADD) kl
    LEFT JOIN dbo.SCALING_RATIO sr ON sr.ID_SCALING_RATIO = l.ID_SCALING_RATIO
    LEFT JOIN dbo.UNIT u ON u.ID_UNIT = sr.ID_UNIT";


        /// <summary>
        /// Returns the lot whose ID_LOT_GLOBAL equals id, or null. The SELECT INTO yields no result
        /// set, so the row comes from the final SELECT. Barcodes stays null here.
        /// </summary>
        public Product GetById(Guid id)
        {
            using (var connection = new System.Data.SqlClient.SqlConnection(connectionStringProvider.ConnectionString))
            {
                    return connection.QuerySingleOrDefault<Product>(getAllProductsQuery+ " WHERE l.ID_LOT_GLOBAL = @id; SELECT TOP(1) * FROM #Temp", new { id });

            }
        }

        /// <summary>
        /// A lot qualifies if its lot, goods, scaling ratio or unit row changed after timestamp.
        /// With timestamp 100, a lot at 90 whose goods ROW_TS is 120 is returned.
        /// </summary>
        public List<Product> GetAll(long storeId, long timestamp, bool isOnlyNotZero)
        {
            List<Product> products;
            Dictionary<long, List<string>> barcodes;
            // isOnlyNotZero true gives QUANTITY_REM > 0; false gives > -1, so zero remainders are
            // kept too.
            using (var connection = new System.Data.SqlClient.SqlConnection(connectionStringProvider.ConnectionString))
            using (var multi = connection.QueryMultiple(getAllProductsQuery + @"
WHERE 
    l.QUANTITY_REM > @quantity AND
    l.ID_STORE = @storeId AND 
    (l.TIMESTAMP > @timestamp OR
    g.ROW_TS > @timestamp OR
    sr.TIMESTAMP > @timestamp OR
    u.TIMESTAMP > @timestamp)

SELECT * FROM #Temp

SELECT
    ID_GOODS AS [Key], 
    CODE AS Value 
FROM dbo.BAR_CODE 
WHERE DATE_DELETED IS NULL AND
    ID_GOODS IN (SELECT IdGoods FROM #Temp)", new { storeId, timestamp, quantity = isOnlyNotZero ? 0 : -1 }, commandTimeout: 600))
            {
                // Result sets must be read in batch order: #Temp rows first, then barcode rows.
                products = multi.Read<Product>().ToList();
                // Rows are grouped by goods id, so lots of the same goods draw on one source list.
                barcodes = multi
                    .Read<KeyValuePair<long, string>>()
                    .GroupBy(pair => pair.Key)
                    .ToDictionary(
                        pair => pair.Key,
                        pair => pair.Select(valuePair => valuePair.Value).ToList());
            }

            foreach (var product in products)
            {
                // Each product gets its own list: the non-blank internal barcode first, then its
                // goods' codes, without a duplicate check.
                product.Barcodes = new List<string>();
                if (!string.IsNullOrWhiteSpace(product.InternalBarcode))
                {
                    product.Barcodes.Add(product.InternalBarcode);
                }

                if (barcodes.ContainsKey(product.IdGoods))
                {
                    product.Barcodes.AddRange(barcodes[product.IdGoods]);
                }
            }

            return products;
        }

        /// <summary>
        /// Unlike GetAll, only the lot's own TIMESTAMP counts here. Negative remainders are skipped
        /// and zero ones are kept.
        /// </summary>
        public List<KeyValuePair<Guid, decimal>> GetAllQuantities(long storeId, long timestamp)
        {
            using (var connection = new System.Data.SqlClient.SqlConnection(connectionStringProvider.ConnectionString))
            {
                return connection
                    .Query<KeyValuePair<Guid, decimal>>(@"
SELECT
    ID_LOT_GLOBAL AS [Key],
    QUANTITY_REM AS Value
FROM dbo.LOT
WHERE 
    QUANTITY_REM >= 0 AND
    ID_STORE = @storeId AND
    TIMESTAMP > @timestamp", new { storeId, timestamp}, commandTimeout: 600)
                    .ToList();
            }
        }
    }
}
