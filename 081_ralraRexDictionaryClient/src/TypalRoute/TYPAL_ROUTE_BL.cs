/*
 * Exposes typal route business logic. List, load, save and delete pass through to one
 * TYPAL_ROUTE_DALC held for the object's lifetime, while contractor lookup and round creation call
 * stored procedures directly, each over a new SQL connection. Load combines both paths: it reads
 * the route through the data access object and then appends the contractors fetched by the route's
 * global ID. Security attributes mark each CRUD method as a View or Edit operation; GetContractors
 * and CreateTypalRouteRound carry none.
 */
namespace ralraRex.Dictionary.Client.TypalRoute
{
    using ralraRex.Dictionary.BusinessObjects;
    using ralraRex.Common;
    using ralraRex.Interfaces;
    using System.Collections;

    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Data;
    using ralraRex.MetaData.Server;
    using ralraRex.Dictionary.Server;

    [SecurityPluginBaseWrapperAttribute(typeof(TYPAL_ROUTE))]
    [DisplayNameEx("Типовые маршруты")]
    public class TYPAL_ROUTE_BL : BusinessLogicBase, IDictionaryBL
    {
        /// <summary>
        /// The same instance serves every CRUD method and is also returned through mainDALC.
        /// </summary>
        private TYPAL_ROUTE_DALC _dalc = new TYPAL_ROUTE_DALC();

        [OperationSecurityTypeAttribute(OperationSecurityTypes.Edit)]
        public void Delete(long itemId, bool deleting)
        {
            _dalc.Delete(itemId, deleting);
        }

        [OperationSecurityTypeAttribute(OperationSecurityTypes.View)]
        public ArrayList List(string filter)
        {
            return (ArrayList)_dalc.List(filter);
        }

        [OperationSecurityTypeAttribute(OperationSecurityTypes.View)]
        public DomainObject Load(long itemId)
        {
            var retValue = _dalc.Load(itemId);
            if (retValue != null)
            {
                // Contractors are appended rather than replaced, so any already on the loaded
                // object remain; a null load result skips the query entirely.
                retValue.Contractors.AddRange(GetContractors(retValue.ID_TYPAL_ROUTE_GLOBAL));
            }
            return retValue;
        }

        [OperationSecurityTypeAttribute(OperationSecurityTypes.Edit)]
        public void Save(TYPAL_ROUTE typalRoute)
        {
            // The first argument passed to the data access Save is fixed at 0 here, whatever the
            // route contains.
            _dalc.Save(0, typalRoute);
        }

        public List<TYPAL_ROUTE_CONTRACTOR> GetContractors(Guid typalRouteId)
        {
            using (var cn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                using (var cm = new SqlCommand("USP_TYPAL_ROUTE_GET_CONTRACTORS", cn)
                {
                    CommandType = CommandType.StoredProcedure
                })
                {
                    cm.Parameters.AddWithValue("ID_TYPAL_ROUTE_GLOBAL", typalRouteId);
                    cn.Open();
                    using (var rd = cm.ExecuteReader())
                    {
                        // The rows are buffered into a DataTable before mapping, so the list is
                        // complete before the reader and connection close on return.
                        var reader = new DataTable();
                        reader.Load(rd);
                        var loader = new SqlLoaderEx<TYPAL_ROUTE_CONTRACTOR>();
                        return loader.GetList(reader);
                    }
                }
            }
        }

        public DateTime CreateTypalRouteRound(Guid typalRouteId)
        {
            using (var cn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                using (var cm = new SqlCommand("USP_CREATE_ROUND_BY_TYPAL_ROUTE", cn)
                {
                    CommandType = CommandType.StoredProcedure
                })
                {
                    cm.Parameters.AddWithValue("ID_TYPAL_ROUTE_GLOBAL", typalRouteId);
                    // The procedure reports the shipment date through this output parameter, whose
                    // value is readable only after ExecuteNonQuery has completed.
                    var pDateShipment = new SqlParameter("DATE_SHIPMENT", SqlDbType.DateTime) { Direction = ParameterDirection.Output };
                    cm.Parameters.Add(pDateShipment);
                    cn.Open();
                    cm.ExecuteNonQuery();
                    // The unboxing cast throws if the procedure leaves the output as DBNull.
                    return (DateTime)pDateShipment.Value;
                }
            }
        }

        /// <summary>
        /// Gives the base class the same data access object that the methods above use.
        /// </summary>
        public override ralraRex.Common.DALCBase mainDALC
        {
            get
            {
                return _dalc;
            }
        }
    }
}
