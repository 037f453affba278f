/*
 * Loads the validation settings for one internet order from the database in the constructor: its
 * prepayment type, the system restriction flags, the goods exempt from restrictions and the
 * request lines. Load opens its own connection and calls two stored procedures. It returns the
 * same instance, so it can be called again to refresh.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.CommonEx;
using ralraRex.InternetOrder.BusinessObjects;

namespace ralraRex.InternetOrder.BusinessLogic
{
    /// <summary>
    /// Загрузка всех опций в класс
    /// </summary>
    public class InternetOrderValidateOption
    {
        public Guid ID_INTERNET_ORDER_GLOBAL { get; set; }

        public EPrepay Prepay { get; set; }

        public INTERNET_ORDER_VALIDATE_OPTION SysOption { get; set; }

        public List<INTERNET_ORDER_VALIDATE_REQUEST> Request { get; set; }

        public List<INTERNET_ORDER_ENABLE_ADD_ITEM> GroupsEnableAddToCheque { get; set; }

        public InternetOrderValidateOption(Guid aID_INTERNET_ORDER_GLOBAL)
        {
            ID_INTERNET_ORDER_GLOBAL = aID_INTERNET_ORDER_GLOBAL;
            this.Load();
        }

        public InternetOrderValidateOption Load()
        {
            using (var sqlConnection = MultiServerBL.CreateServerConnection())
            {
                sqlConnection.Open();

                var locPrepayCode = sqlConnection.ExecuteScalar<int>("USP_IS_INTERNET_ORDER_PREPAY",
                    new { ID_INTERNET_ORDER_GLOBAL = this.ID_INTERNET_ORDER_GLOBAL },
                    commandType: System.Data.CommandType.StoredProcedure);
                // Any non-zero code from the procedure maps to enum value 1, and zero maps to 0.
                this.Prepay = (EPrepay)(locPrepayCode == 0 ? 0 : 1);

                //Все данные
                var locResult = sqlConnection.QueryMultiple("USP_INTERNET_ORDER_VALIDATE_OPTION_LOAD",
                    new { ID_INTERNET_ORDER_GLOBAL = this.ID_INTERNET_ORDER_GLOBAL },
                    commandTimeout: 30000,
                    commandType: System.Data.CommandType.StoredProcedure);

                // Result sets must be read in the order the procedure returns them: options,
                // exemption groups, request lines. First throws if the options set is empty.
                this.SysOption = locResult.Read<INTERNET_ORDER_VALIDATE_OPTION>().First();
                var locAllGroups = locResult.Read<INTERNET_ORDER_ENABLE_ADD>().ToList();
                // Only the exemption group matching the prepayment type is kept, reduced to goods
                // IDs.
                string locGroupName = this.Prepay == EPrepay.Online ? "GroupsEnableAddToChequePrepayOnline" : "GroupsEnableAddToChequePrepayOffline";
                this.GroupsEnableAddToCheque = locAllGroups
                    .Where(x => x.GroupName == locGroupName).Select(x => new INTERNET_ORDER_ENABLE_ADD_ITEM() { ID_GOODS = x.ID_GOODS }).ToList();
                this.Request = locResult.Read<INTERNET_ORDER_VALIDATE_REQUEST>().ToList();
            }

            return this;
        }
    }
}
