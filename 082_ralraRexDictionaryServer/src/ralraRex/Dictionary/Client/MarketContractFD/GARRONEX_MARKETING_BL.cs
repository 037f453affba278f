/*
 * Static read helpers for marketing events. Each one runs a single stored procedure or query
 * through CustomDataService and returns a typed list, one object or a DataTable. The five List
 * methods load every row their procedure returns into a GenericCollectionDataLoader and return its
 * Collection. GetConditions combines two result sets into one conditions object with a list of
 * goods priorities. The remaining methods pass filters to a procedure and return its first table,
 * or test whether an event has distributors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Client.MarketContractFD
{
    public class GARRONEX_MARKETING_BL
    {
        public static List<GARRONEX_MARKETING_EVENT_GOODS_PLAN> ListGoodsPlan()
        {
            // No parameters are passed, so Collection holds every row the procedure returns, each
            // mapped to the entity type; the outer cast repeats the loader type.
            var res =
                ((GenericCollectionDataLoader<GARRONEX_MARKETING_EVENT_GOODS_PLAN>)
                 CustomDataService.ExecStoredProc("USP_GET_GARRONEX_MARKETING_EVENT_GOODS_PLAN")
                    .AsCustomDataServiceReader<GenericCollectionDataLoader<GARRONEX_MARKETING_EVENT_GOODS_PLAN>>()).
                    Collection;
            
            return res;
        }

        public static List<GARRONEX_MARKETING_EVENT_PLAN_DEPARTMENT> ListPlanDepartment()
        {
            var res =
                ((GenericCollectionDataLoader<GARRONEX_MARKETING_EVENT_PLAN_DEPARTMENT>)
                 CustomDataService.ExecStoredProc("USP_GET_GARRONEX_MARKETING_EVENT_PLAN_DEPARTMENT").
                    AsCustomDataServiceReader<GenericCollectionDataLoader<GARRONEX_MARKETING_EVENT_PLAN_DEPARTMENT>>()).
                    Collection;
            
            return res;
        }

        public static List<GARRONEX_MARKETING_EVENT> ListMarketingEvent()
        {
            var res =
                ((GenericCollectionDataLoader<GARRONEX_MARKETING_EVENT>)
                 CustomDataService.ExecStoredProc("USP_GET_GARRONEX_MARKETING_EVENT").
                    AsCustomDataServiceReader<GenericCollectionDataLoader<GARRONEX_MARKETING_EVENT>>()).
                    Collection;
            
            return res;
        }

        public static List<GARRONEX_MARKETING_EVENT_DEPARTMENT> ListMarketingEventDepartment()
        {
            var res =
                ((GenericCollectionDataLoader<GARRONEX_MARKETING_EVENT_DEPARTMENT>)
                 CustomDataService.ExecStoredProc("USP_GET_GARRONEX_MARKETING_EVENT_DEPARTMENT").
                    AsCustomDataServiceReader<GenericCollectionDataLoader<GARRONEX_MARKETING_EVENT_DEPARTMENT>>()).
                    Collection;

            return res;
        }

        public static List<GARRONEX_MARKETING_EVENT_DEPARTMENT_PLAN> ListDepartmentPlan()
        {
            var res =
                ((GenericCollectionDataLoader<GARRONEX_MARKETING_EVENT_DEPARTMENT_PLAN>)
                 CustomDataService.ExecStoredProc("USP_GET_GARRONEX_MARKETING_EVENT_DEPARTMENT_PLAN")
                    .AsCustomDataServiceReader<GenericCollectionDataLoader<GARRONEX_MARKETING_EVENT_DEPARTMENT_PLAN>>()).
                    Collection;

            return res;
        }

		/// <summary>
        /// Получить условия маркетингового плана
        /// </summary>
        /// <param name="idEvent"></param>
        /// <returns></returns>
        public static GARRONEX_MARKETING_EVENT_CONDITIONS GetConditions(int idEvent)
        {
            DataSet ds =
                CustomDataService.ExecStoredProc("USP_GARRONEX_MARKETING_EVENT_CONDITIONS",
                    CustomDataService.CreateSqlParameter("@ID_MARKETING_EVENT", SqlDbType.Int, idEvent)).
                AsDataSet();

            // Exactly two tables are expected, the first holding conditions and the second goods
            // priorities; any other count, or no DataSet at all, gives null.
            if (ds != null && ds.Tables.Count == 2)
            {
                DataTable dt = ds.Tables[0];
                DataTable dtSup = ds.Tables[1];

                SqlLoader<GARRONEX_MARKETING_EVENT_CONDITIONS> loader = new SqlLoader<GARRONEX_MARKETING_EVENT_CONDITIONS>();
                SqlLoader<GARRONEX_MARKETING_EVENT_GOODS_PRIORITY> loaderSup = new SqlLoader<GARRONEX_MARKETING_EVENT_GOODS_PRIORITY>();
                // Only the first conditions row is used; when the first table is empty, res is
                // null.
                var res = loader.GetList(dt).
                        FirstOrDefault();

                // Priorities are attached only when the second table has rows and a conditions row
                // exists; otherwise GOODS_PRIORITY keeps whatever value the loaded object already
                // had.
                if (dtSup.Rows.Count > 0)
                {
                    var resSup = loaderSup.GetList(dtSup);
                    if (res != null)
                    {
                        // Keeps only the PRIORITY value of each row, in the order the procedure
                        // returned them.
                        res.GOODS_PRIORITY = resSup.
                            Select(x => x.PRIORITY).
                            ToList();
                    }
                }

                return res;
            }
            return null;
        }

        public static DataTable GetGarroNexMarketingEventGroupByLegalName(DateTime dtFrom, DateTime dtTo, string name, string producer, Guid guidStore, string legalName)
        {
            // All six filters go to the procedure as given, with text as VarChar, dates as
            // DateTime and the store as a uniqueidentifier.
            DataSet ds =
                CustomDataService.ExecStoredProc("USP_GARRONEX_MARKETING_EVENT_GROUP_BY_LEGAL_NAME",
                    CustomDataService.CreateSqlParameter("@DATE_FROM", SqlDbType.DateTime, dtFrom),
                    CustomDataService.CreateSqlParameter("@DATE_TO", SqlDbType.DateTime, dtTo),
                    CustomDataService.CreateSqlParameter("@NAME", SqlDbType.VarChar, name),
                    CustomDataService.CreateSqlParameter("@PRODUCER", SqlDbType.VarChar, producer),
                    CustomDataService.CreateSqlParameter("@GUID_STORE", SqlDbType.UniqueIdentifier, guidStore),
                    CustomDataService.CreateSqlParameter("@LEGAL_NAME", SqlDbType.VarChar, legalName)).
                AsDataSet();

            // Returns null when no result set comes back, so callers have to check before using
            // the table.
            if (ds != null && ds.Tables.Count > 0)
                return ds.Tables[0];

            return null;
        }

        public static bool ExistsGarroNexMarketingEventDistributors(int idEvent)
        {
            // The query returns the single value 1 when the event has at least one link row that
            // joins to an existing distributor, and no row otherwise.
            object res =
               CustomDataService.ExecText(
                    @"SELECT 1 where EXISTS(SELECT * FROM dbo.GARRONEX_MARKETING_EVENT ME 
	            INNER JOIN dbo.GARRONEX_MARKETING_EVENT_DISTRIBUTOR MED ON ME.ID = MED.ID_EVENT
	            INNER JOIN dbo.GARRONEX_DISTRIBUTOR D ON MED.ID_DISTRIBUTOR = D.ID_DISTRIBUTOR
	            WHERE ME.ID = @ID_MARKETING_EVENT)",
                    CustomDataService.CreateSqlParameter("@ID_MARKETING_EVENT", SqlDbType.Int, idEvent)).
                    AsScalar();

            // Any non-null scalar counts as true, so the answer depends only on whether a row came
            // back and not on its value.
            return !(res == null);
        }

        public static DataTable GetGarroNexGoodsMarketingEvent(int? idMarketingEvent, string name, string producer,
                                                                 Guid guidStore, string legalName, bool showAll = true)
        {
            const string storedProcName = "PL_GARRONEX_MARKETING_EVENT_DETAIL";

            DataSet ds =
               CustomDataService.ExecStoredProc(storedProcName,
                    CustomDataService.CreateSqlParameter("@ID_MARKETING_EVENT", SqlDbType.Int, idMarketingEvent),
                    CustomDataService.CreateSqlParameter("@NAME", SqlDbType.VarChar, name),
                    CustomDataService.CreateSqlParameter("@PRODUCER", SqlDbType.VarChar, producer),
                    CustomDataService.CreateSqlParameter("@GUID_STORE", SqlDbType.UniqueIdentifier, guidStore),
                    CustomDataService.CreateSqlParameter("@LEGAL_NAME", SqlDbType.VarChar, legalName),
                    CustomDataService.CreateSqlParameter("@SHOW_ALL", SqlDbType.Bit, (showAll ? 1 :0))).
                AsDataSet();

            // As with the other table methods, a missing result set yields null instead of an
            // empty table.
            if (ds != null && ds.Tables.Count > 0)
                return ds.Tables[0];

            return null;
        }
    }
}
