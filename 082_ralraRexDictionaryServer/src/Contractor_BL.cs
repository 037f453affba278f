/*
 * Serves the contractor dictionary and mixes three ways of reaching the database. CONTRACTOR_DALC,
 * also exposed as mainDALC, handles list, load, save and delete. CustomDataService helpers run
 * stored procedures and a scalar function. Direct SqlConnection, SqlCommand and Dapper calls use
 * the connection string of the DataService_BL field. Loading one contractor always follows up with
 * LoadDetail. Saving writes the contractor first and then its group links, stamped with the
 * returned id. Each direct query opens its own connection and disposes it when the using block
 * ends.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;
using ralraRex.MetaData;
using ralraRex.MetaData.Extensions;
using ralraRex.MetaData.Server;
using ralraRex.Dictionary.Server;

namespace ralraRex.Dictionary.Server
{
    [DisplayNameExAttribute("Контрагенты")]
    [SecurityPluginBaseWrapper(typeof(CONTRACTOR_BL))]
    public class CONTRACTOR_BL : BusinessLogicBase, IDictionaryBL, IBusinessLogicMembers
    {
        private readonly CONTRACTOR_DALC dalc = new CONTRACTOR_DALC();
        /// <summary>
        /// Supplies ConnectionString and Execute for the ad-hoc queries below. Inside Save a local
        /// variable of another type with the same name hides this field.
        /// </summary>
        private DataService_BL bl = new DataService_BL();
        
        public override DALCBase mainDALC
        {
            get { return dalc; }
        }

        /// <summary>
        /// Passes only the group id to PL_CONTRACTOR and sends NULL for the contractor id and every
        /// filter parameter.
        /// </summary>
        public List<CONTRACTOR> ListByGroup(long groupId, bool deleted = false)
        {
            // необходимо было использовать существующую хранимую процедуру, т.к. разработчики старой Монтуз не выставили поля
            // ADV_FILTER и ADV_FILTER2. ADV_FILTER2 необходимо было для того, чтоб невозможно было обойти фильтр ВидимыКонтр 
            System.Data.DataSet ds = CustomDataService.ExecStoredProc(
                "PL_CONTRACTOR",
                CustomDataService.CreateSqlParameter("@ID_CONTRACTOR", SqlDbType.BigInt, DBNull.Value),// id контрагента не указывается, чтоб избежать фильтра ВидимыКонтр
                CustomDataService.CreateSqlParameter("@ID_CONTRACTOR_GROUP", SqlDbType.BigInt, groupId),
                CustomDataService.CreateSqlParameter("@ADV_FILTER", SqlDbType.NVarChar, 4000, DBNull.Value),
                CustomDataService.CreateSqlParameter("@ADV_FILTER2", SqlDbType.NVarChar, 200, DBNull.Value),
                CustomDataService.CreateSqlParameter("@FILTER_TEXT", SqlDbType.NVarChar, 256, DBNull.Value)
            ).AsDataSet();

            try
            {
                DataTable table = null;
                // Only the first result table is read. When the procedure returns nothing, table
                // stays null and that null goes to DataTableToList.
                if (ds != null && ds.Tables.Count > 0)
                { table = ds.Tables[0]; }
                return table.DataTableToList<CONTRACTOR>();
            }
            finally
            {
                // Runs after the list is built or after conversion throws, so the dataset is
                // always released.
                if (ds != null)
                {
                    ds.Dispose();
                }
            }
        }

        /// <summary>
        /// Resolves a contractor id from a numeric code through an output parameter.
        /// </summary>
        public long? GetContractorIdByCode(long a_cod)
        {
            using (var conn = new SqlConnection(bl.ConnectionString))
            using (var cmd = new SqlCommand("USP_GET_ID_CONTRACTOR_BY_CODE", conn) { CommandType = CommandType.StoredProcedure })
            {
                cmd.Parameters.AddWithValue("A_COD", a_cod);
                var idParam = new SqlParameter("ID_CONTRACTOR", SqlDbType.BigInt) { Direction = ParameterDirection.Output };
                cmd.Parameters.Add(idParam);

                conn.Open();
                cmd.ExecuteNonQuery();

                // A DBNull output becomes null, so callers can tell that no contractor matched the
                // code.
                return idParam.Value == DBNull.Value ? (long?)null : (long)idParam.Value;
            }
        }
  
        [OperationSecurityType(OperationSecurityTypes.VIEW_INFO_ROW)]
        public CONTRACTOR GetRow(long itemId)
        {
            // Returns null when no row exists; details are loaded only for a found contractor.
            var item = dalc.Load(itemId);
            if (item != null)
                item.LoadDetail();
            return item;
        }
        
        [Transactional]
        [OperationSecurityType(OperationSecurityTypes.WRITE_ROW)]
        public long Save(CONTRACTOR item)
        {
            // The DALC save is called with user id 0 and returns the contractor's id.
            long id = dalc.Save(0, item);
            // пересохраняем группы
            CONTRACTOR_2_CONTRACTOR_GROUP_BL bl = new CONTRACTOR_2_CONTRACTOR_GROUP_BL();
            foreach (CONTRACTOR_2_CONTRACTOR_GROUP value in item.CONTRACTOR_GROUP_LIST)
            {
                // Each group link gets the returned id before it is saved, so links of a newly
                // created contractor point at the new row.
                value.ID_CONTRACTOR = id;
                bl.Save(value);
            }

            return id;
        }
        
        public CONTRACTOR GetSelfContractor1()
        {
            // Follows the same pattern as GetRow: details are loaded only when the DALC finds a
            // contractor.
            var contractor = dalc.GetSelfContractor1();
            if(contractor != null)
                contractor.LoadDetail();
            return contractor;
        }

        public System.Collections.IList GetContractorsWithStore()
        {
            // Passes the DALC's untyped list through unchanged.
            System.Collections.IList contractors = dalc.GetContractorsWithStore();
            return contractors;
        }

        public void CollapseContractors(long contractor1, long contractor2)
        {
            // Both ids are formatted into the EXEC text. The returned dataset is not read and is
            // disposed at once by the empty using block.
            using (var ds = bl.Execute(string.Format("EXEC USP_CONTRACTOR_COLLAPSE {0}, {1}", contractor1, contractor2)))
            { }
        }

        public string CheckUniqueInnContractor(bool isFilial, string INN, long idContractor)
        {
            // The function's scalar result is converted to a string and returned as is. The INN
            // goes in as varchar(40).
            string a = Utils.GetString(CustomDataService.ExecText(
                @"SELECT [dbo].[FN_CONTRACTOR_INN_UNIQUE_CHECK](@IS_FILIAL, @INN, @ID_CONTRACTOR)",
                CustomDataService.CreateSqlParameter("@IS_FILIAL", SqlDbType.Bit, isFilial),
                CustomDataService.CreateSqlParameter("@INN", SqlDbType.VarChar, 40, INN),
                CustomDataService.CreateSqlParameter("@ID_CONTRACTOR", SqlDbType.BigInt, idContractor)
            ).AsScalar());

            return a;
        }

        /// <summary>
        /// Reads two bit output parameters of USP_CONTRACTOR_IS_COMITTENT on a fresh DataService_BL
        /// connection.
        /// </summary>
        public Tuple<bool, bool> IsComittentAndMaybeInBuyersGroup(long contractorId)
        {
            using (SqlConnection conn = new SqlConnection(new DataService_BL().ConnectionString))
            using (SqlCommand cmd = new SqlCommand("USP_CONTRACTOR_IS_COMITTENT", conn)
            {
                CommandType = CommandType.StoredProcedure
            })
            {
                cmd.Parameters.AddWithValue("ID_CONTRACTOR", contractorId);
                var comittentIdParam = new SqlParameter("IS_COMITTENT", SqlDbType.Bit) { Direction = ParameterDirection.Output };
                cmd.Parameters.Add(comittentIdParam);
                var isInBuyersGroupIdParam = new SqlParameter("IS_IN_BUYERS_GROUP", SqlDbType.Bit) { Direction = ParameterDirection.Output };
                cmd.Parameters.Add(isInBuyersGroupIdParam);

                conn.Open();
                cmd.ExecuteNonQuery();

                // The direct casts to bool need both outputs to be set; a DBNull value would make
                // the cast throw InvalidCastException.
                return Tuple.Create((bool)comittentIdParam.Value, (bool)isInBuyersGroupIdParam.Value);// сначала является ли контрагент комитентом, а после его группы
            }
        }

        public List<long> GetIllegalContractorForPaternity(long contractorChildId)
        {
            // The id is formatted into the EXEC text; the first result table is mapped to
            // CONTRACTOR objects and reduced to their ids.
            using (System.Data.DataSet ds = bl.Execute(string.Format("EXEC DBO.USP_GET_ILLEGAL_CONTRACTOR_FOR_PATERNITY {0}", contractorChildId)))
            {
                //контрагенты которым нельзя установить комиссионера
                var illegalContractors = ds.Tables[0].DataTableToList<CONTRACTOR>().
                Select(s => s.ID_CONTRACTOR).ToList();

                return illegalContractors;
            }
        }

        /// <summary>
        /// Maps a global Guid to the local contractor id through an output parameter.
        /// </summary>
        public long GetContractorId(Guid contractorGlobalId)
        {
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            using (SqlCommand cmd = new SqlCommand("USP_CONTRACTOR_GET_ID_BY_GLOBAL_ID", conn)
            {
                CommandType = CommandType.StoredProcedure
            })
            {
                cmd.Parameters.AddWithValue("ID_CONTRACTOR_GLOBAL", contractorGlobalId);
                var idParam = new SqlParameter("ID_CONTRACTOR", SqlDbType.BigInt) { Direction = ParameterDirection.Output };
                cmd.Parameters.Add(idParam);

                conn.Open();
                cmd.ExecuteNonQuery();

                // Unlike GetContractorIdByCode, a missing match returns 0 instead of null.
                return idParam.Value == DBNull.Value ? 0 : (long)idParam.Value;
            }
        }
        
        public short GetDaysOfDeferredPayment(long idContractor)
        {
            using (var connection = new SqlConnection(bl.ConnectionString))
            {
                connection.OpenConnection();
                // TOP 1 limits the result to one row, but Single throws when no contractor has
                // this id.
                var daysOfDeferredPayment = connection.Query<short?>(@"SELECT TOP 1 DAYS_OF_DEFERRED_PAYMENT FROM CONTRACTOR WHERE ID_CONTRACTOR = @ID_CONTRACTOR",
                    new { ID_CONTRACTOR = idContractor }).Single();

                // A NULL column value is returned as 0 days.
                return daysOfDeferredPayment ?? 0;
            }
        }
        
        public List<CONTRACTOR> GetAll()
        {
            using (var connection = new SqlConnection(bl.ConnectionString))
            {
                connection.OpenConnection();
                // Loads every row of the CONTRACTOR table with no filter.
                return connection.Query<CONTRACTOR>("SELECT * FROM CONTRACTOR").ToList();
            }
        }

        public CONTRACTOR_P_LIST_EXPORT_SETTINGS LoadPriceListExportSettings(Guid idContractor)
        {
            using (var connection = new SqlConnection(bl.ConnectionString))
            {
                connection.OpenConnection();
                // SingleOrDefault returns null when no settings row exists for the global id and
                // throws if there is more than one.
                var settings = connection.Query<ralraRex.Dictionary.BusinessObjects.CONTRACTOR_P_LIST_EXPORT_SETTINGS>(
                        "SELECT * FROM CONTRACTOR_P_LIST_EXPORT_SETTINGS WHERE ID_CONTRACTOR_GLOBAL = @idContractor",
                        new { idContractor })
                    .SingleOrDefault();

                if (settings != null)
                {
                    // The id list is loaded on the same open connection, and only when a settings
                    // row was found.
                    settings.Ids = connection.Query<ralraRex.Dictionary.BusinessObjects.CONTRACTOR_P_LIST_EXPORT_IDS>(
                        "SELECT * FROM CONTRACTOR_P_LIST_EXPORT_IDS WHERE ID_CONTRACTOR_GLOBAL = @idContractor",
                        new { idContractor })
                    .ToList();
                }

                return settings;
            }
        }

        public void SavePriceListExportSettings(CONTRACTOR_P_LIST_EXPORT_SETTINGS settings)
        {
            // Throws ArgumentNullException before any connection is opened.
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            using (var connection = new SqlConnection(bl.ConnectionString))
            {
                connection.OpenConnection();
                // Sends the settings fields and the Ids list, serialised by
                // SerializeAsStoredProcParameter, to the save procedure in one call.
                connection.Execute(
                    "CONTRACTOR_P_LIST_EXPORT_SETTINGS_SAVE",
                    new
                    {
                        ID_CONTRACTOR_GLOBAL = settings.ID_CONTRACTOR_GLOBAL,
                        ACCESS_POINT = settings.ACCESS_POINT,
                        EXPORT_FORMAT = settings.EXPORT_FORMAT,
                        IDS = settings.Ids.SerializeAsStoredProcParameter()
                    },
                    commandType: CommandType.StoredProcedure);
            }
        }
        
        #region IDictionaryBL Members

        public IList<DomainObject> List(string pFilter, EMode pMode)
        {
            // Copies the typed DALC result into a DomainObject list one element at a time; pMode
            // is not used.
            IList<DomainObject> result = new List<DomainObject>();
            var loader = dalc.List(pFilter);
            // как сделать common loader - сложность(((
            foreach (CONTRACTOR moveOrder in loader)
            {
                result.Add(moveOrder);
            }
            return result;
        }
        #endregion

        #region IBusinessLogicMembers Members

        [OperationSecurityType(OperationSecurityTypes.VIEW_INFO_ROW)]
        public System.Collections.ArrayList List(string mnemocods)
        {
            // The direct cast throws InvalidCastException if the DALC returns any IList that is
            // not an ArrayList.
            System.Collections.ArrayList lst = (System.Collections.ArrayList)dalc.List(mnemocods);
            return lst;
        }

        [OperationSecurityType(OperationSecurityTypes.VIEW_INFO_ROW)]
        public DomainObject Load(long itemId, EMode pMode)
        {
            // pMode is ignored; this forwards to Load(long), which also loads the details.
            return Load(itemId);
        }

        [OperationSecurityType(OperationSecurityTypes.WRITE_ROW)]
        public long Save(DomainObject item, EMode pMode)
        {
            // An item that is not a CONTRACTOR reaches the typed Save as null because of the as
            // cast.
            return Save(item as CONTRACTOR);
        }

        [OperationSecurityType(OperationSecurityTypes.VIEW_INFO_ROW)]
        public DomainObject Load(long itemId)
        {
            var item = dalc.Load(itemId);
            if (item != null)
                item.LoadDetail();
            return item;
        }

        [OperationSecurityType(OperationSecurityTypes.WRITE_ROW)]
        public void Delete(long itemId, bool deleting)
        {
            // The deleting flag is passed through unchanged to the DALC.
            dalc.Delete(itemId, deleting);
        }
        #endregion
    }
}
