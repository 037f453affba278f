/*
 * Reads and writes e-shop pickup points in SQL Server through Dapper. Each method opens its own
 * connection from Configuration.ConnectionString and disposes it when the using block ends, so
 * calls share no state and need no order. The working-hours schedule is kept in the SCHEDULE
 * column as JSON text: Save serializes the WorkingHours list, and Load and GetSchedule deserialize
 * it back with the same Newtonsoft types. Reads other than GetSchedule skip rows whose DELETED
 * column is set.
 */
#region

using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

using Dapper;

using ralraRex.Common.ConfigSystem;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.EShop.Data.Interfaces;
using ralraRex.EShop.Data.Models;
using ralraRex.MetaData;

using Newtonsoft.Json;

#endregion

namespace ralraRex.EShop.Data.Managers
{
    /// <summary>The delivery point data manager.</summary>
    public class DeliveryPointDataManager : IDeliveryPointDataManager
    {
        /// <summary>The load.</summary>
        /// <param name="idDeliveryPoint">The id delivery point.</param>
        /// <returns>The ralraRex.EShop.Data.Models.DeliveryPointProjection.</returns>
        public DeliveryPointProjection Load(Guid idDeliveryPoint)
        {
            DeliveryPointProjection item;
            using (var connection = new SqlConnection(Configuration.ConnectionString))
            {
                connection.OpenConnection();
                // The dynamic Query is mapped by hand rather than with
                // Query<DeliveryPointProjection> because SCHEDULE arrives as a JSON string and
                // must be parsed into a WorkingHours list. The CONTRACTOR join supplies NAME, and
                // a subquery on REPLICATION_CONFIG supplies ContractorCode. SingleOrDefault gives
                // null when no live row has the id and throws if more than one row matches.
                item = connection.Query("\r\nSELECT\r\n    EDP.ID_ESHOP_DELIVERY_POINT,\r\n\tEDP.ID_CONTRACTOR_GLOBAL,\r\n\tEDP.ID_ESHOP_REGIONS_GLOBAL,\r\n\tEDP.IS_DEFAULT,\r\n    EDP.IS_ACTIVE,\r\n\tC.NAME,\r\n\t(SELECT RC.GLOBAL_CODE FROM dbo.REPLICATION_CONFIG AS RC WHERE RC.ID_CONTRACTOR_GLOBAL = C.ID_CONTRACTOR_GLOBAL) AS ContractorCode,\r\n\tEDP.SCHEDULE,\r\n\tEDP.VISIBILITY_ON_SITE\r\nFROM dbo.ESHOP_DELIVERY_POINT AS EDP\r\nJOIN dbo.CONTRACTOR AS C\r\n\tON C.ID_CONTRACTOR_GLOBAL = EDP.ID_CONTRACTOR_GLOBAL\r\nWHERE EDP.ID_ESHOP_DELIVERY_POINT = @ID_ESHOP_DELIVERY_POINT AND EDP.DELETED IS NULL",
                                              new { ID_ESHOP_DELIVERY_POINT = idDeliveryPoint }).Select(
                                                  x => new DeliveryPointProjection
                                                           {
                                                               ID_ESHOP_DELIVERY_POINT = x.ID_ESHOP_DELIVERY_POINT,
                                                               ID_CONTRACTOR_GLOBAL = x.ID_CONTRACTOR_GLOBAL,
                                                               ID_ESHOP_REGIONS_GLOBAL = x.ID_ESHOP_REGIONS_GLOBAL,
                                                               IS_DEFAULT = x.IS_DEFAULT,
                                                               IS_ACTIVE = x.IS_ACTIVE,
                                                               NAME = x.NAME,
                                                               ContractorCode = x.ContractorCode,
                                                               SCHEDULE = JsonConvert.DeserializeObject<List<WorkingHours>>(x.SCHEDULE),
                                                               VISIBILITY_ON_SITE = x.VISIBILITY_ON_SITE
                                                           }).SingleOrDefault();
            }

            // Null here means the point is missing or its DELETED column is set.
            return item;
        }

        /// <summary>Gets the list.</summary>
        /// <param name="idEshop">Идентификатор ralraRex-Аптеки.</param>
        /// <returns>Список возможных точек самовывоза.</returns>
        public IList<DeliveryPointProjection> GetList(Guid idEshop)
        {
            IList<DeliveryPointProjection> items;
            using (var connection = new SqlConnection(Configuration.ConnectionString))
            {
                connection.OpenConnection();
                // Returns every non-deleted point, not only those of idEshop, because the query
                // has no parameter. SCHEDULE is not selected, so Dapper leaves that property at
                // its default, and callers needing hours must call GetSchedule or Load. Columns
                // map to properties by name, so ContractorCode depends on its alias.
                items = connection.Query<DeliveryPointProjection>("\r\nSELECT\r\n    EDP.ID_ESHOP_DELIVERY_POINT,\r\n\tEDP.ID_CONTRACTOR_GLOBAL,\r\n\tEDP.ID_ESHOP_REGIONS_GLOBAL,\r\n\tEDP.IS_DEFAULT,\r\n    EDP.IS_ACTIVE,\r\n\tC.NAME,\r\n\t(SELECT RC.GLOBAL_CODE FROM dbo.REPLICATION_CONFIG AS RC WHERE RC.ID_CONTRACTOR_GLOBAL = C.ID_CONTRACTOR_GLOBAL) AS ContractorCode,\r\n\tEDP.VISIBILITY_ON_SITE\r\nFROM dbo.ESHOP_DELIVERY_POINT AS EDP\r\nJOIN dbo.CONTRACTOR AS C\r\n\tON C.ID_CONTRACTOR_GLOBAL = EDP.ID_CONTRACTOR_GLOBAL\r\nWHERE EDP.DELETED IS NULL").
                    ToList();
            }

            return items;
        }

        /// <summary>The get schedule.</summary>
        /// <param name="idDeliveryPoint">The id delivery point.</param>
        /// <returns>График работы точки самовывоза.</returns>
        public IList<WorkingHours> GetSchedule(Guid idDeliveryPoint)
        {
            string scheduleJson;
            IList<WorkingHours> schedule;

            using (var connection = new SqlConnection(Configuration.ConnectionString))
            {
                connection.OpenConnection();
                // This query has no DELETED filter, so a soft-deleted point still returns its
                // stored schedule. When no row matches, QuerySingleOrDefault yields null.
                scheduleJson = connection.QuerySingleOrDefault<string>(
                    "\r\nSELECT SCHEDULE\r\nFROM dbo.ESHOP_DELIVERY_POINT\r\nWHERE ID_ESHOP_DELIVERY_POINT = @IdDeliveryPoint",
                    new { IdDeliveryPoint = idDeliveryPoint });

                // The JSON must match the shape Save writes, a serialized List of WorkingHours.
                schedule = JsonConvert.DeserializeObject<List<WorkingHours>>(scheduleJson);
            }

            return schedule;
        }

        /// <summary>Сохраняет точку самовывоза</summary>
        /// <param name="deliveryPoint">Точка самовывоза</param>
        public void Save(DeliveryPointProjection deliveryPoint)
        {
            using (var connection = new SqlConnection(Configuration.ConnectionString))
            {
                connection.OpenConnection();

                // Dapper turns the anonymous object into procedure parameters named after each
                // property, so renaming a property changes the parameter name the procedure
                // receives. IS_DEFAULT, NAME and ContractorCode are not sent; the schedule travels
                // as one JSON string.
                connection.Query(
                    "dbo.USP_ESHOP_DELIVERY_POINT_SAVE",
                    new
                        {
                            deliveryPoint.ID_ESHOP_DELIVERY_POINT,
                            deliveryPoint.ID_CONTRACTOR_GLOBAL,
                            deliveryPoint.ID_ESHOP_REGIONS_GLOBAL,
                            deliveryPoint.IS_ACTIVE,
                            deliveryPoint.VISIBILITY_ON_SITE,
                            SCHEDULE = JsonConvert.SerializeObject(deliveryPoint.SCHEDULE)
                        },
                    commandType: System.Data.CommandType.StoredProcedure);
            }
        }

        /// <summary>Удаление точки самовывоза.</summary>
        /// <param name="idDeliveryPoint">Идентификатор удаляемой точки.</param>
        public void Delete(Guid idDeliveryPoint)
        {
            using (var connection = new SqlConnection(Configuration.ConnectionString))
            {
                connection.OpenConnection();

                // The point's id is the procedure's only parameter, passed as
                // ID_ESHOP_DELIVERY_POINT.
                connection.Query(
                    "USP_ESHOP_DELIVERY_POINT_DEL",
                    new { ID_ESHOP_DELIVERY_POINT = idDeliveryPoint },
                    commandType: System.Data.CommandType.StoredProcedure);
            }
        }

        /// <summary>The get id.</summary>
        /// <param name="idEshopRegion">The id eshop region.</param>
        /// <param name="IdEshopDeliveryPoint">The id eshop delivery point.</param>
        /// <returns>The System.Guid.</returns>
        public Guid GetId(Guid idEshopRegion, Guid IdEshopDeliveryPoint)
        {
            Guid id;
            using (var connection = new SqlConnection(Configuration.ConnectionString))
            {
                connection.OpenConnection();
                // Works as a membership check: it returns the point's own id only when that point
                // is live and belongs to the given region. For example, point P in region R gives
                // P for (R, P) but gives Guid.Empty for (S, P), because QuerySingleOrDefault
                // returns default(Guid) when no row matches.
                id = connection.QuerySingleOrDefault<Guid>(
                    "\r\nSELECT ID_ESHOP_DELIVERY_POINT\r\nFROM dbo.ESHOP_DELIVERY_POINT\r\nWHERE ID_ESHOP_DELIVERY_POINT = @IdEshopDeliveryPoint AND ID_ESHOP_REGIONS_GLOBAL = @idEshopRegion AND DELETED IS NULL",
                    new { idEshopRegion, IdEshopDeliveryPoint });
            }

            // Callers can compare the result with Guid.Empty to tell that no live point of that
            // region matched.
            return id;
        }
    }
}
