/*
 * Static helpers for editing a movement document: a role test for the current user, cached in
 * static fields, duplicate-line tests over the document's items, a stored-procedure lookup for
 * barcodes, and an expiration-date test. The robot-related checks ask RobotManager.Instance about
 * the target store, so their answers depend on that singleton.
 */
using System;
using System.Data;
using System.Linq;
using ralraRex.CommonEx;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Movement.BusinessObjects;
using ralraRex.StockRobot;

namespace ralraRex.Movement.Client
{
    internal class MovementItemUtils
    {
        /// <summary>
        /// Filled on the first read of Gspo and kept in static fields, so later reads do not query
        /// the security provider again.
        /// </summary>
        private static System.Collections.Generic.List<User2Role> _user2RoleByUser;
        private static User2Role _isGspo;
        public static bool Gspo
        {
            get
            {
                if (_user2RoleByUser == null)
                {
                    var securityProvider = SecurityContextEx.Context.SecurityProvider;
                    _user2RoleByUser = securityProvider.User2RoleByUser(SecurityContextEx.Context.User.Id_user_global);
                    // The cached link is the first one whose role loads and whose lowercased name
                    // equals "гспо"; null means the user has no such role.
                    _isGspo = _user2RoleByUser.Find(user2Role =>
                    {
                        var role = securityProvider.RoleLoad(user2Role.Id_role);
                        return role != null && role.Name.ToLower().Equals("гспо");
                    });
                }
                return _isGspo != null;
            }
        }

        public static bool IsDuplicateLotFrom(MOVEMENT obj, MOVEMENT_ITEM item)
        {
            // Another line of the same source lot with the same marking id (lines of one lot with
            // different marking codes are not duplicates, as in the revaluation act).
            var result = obj.Items.Any(x => x != item && x.ID_LOT_FROM == item.ID_LOT_FROM && x.ID_KIZ_GLOBAL == item.ID_KIZ_GLOBAL);
            return result;
        }

        public static bool HasBarcode(long idGoods, long idStore)
        {
            var command = new System.Data.SqlClient.SqlCommand("USP_ROBOT_GOOD_HAS_BARCODE")
            {
                CommandType = CommandType.StoredProcedure
            };

            command.Parameters.Add("@ID_GOODS", SqlDbType.BigInt).Value = idGoods;
            command.Parameters.Add("@ID_STORE", SqlDbType.BigInt).Value = idStore;

            var result = MultiServerBL.RunSqlCommand(ref command);

            // False when the call returns null, no tables, or an empty first table; any row in the
            // first table counts as having a barcode.
            return (result != null && result.Tables.Count > 0 && result.Tables[0].Rows.Count > 0);
        }

        public static bool IsDuplicateGood(MOVEMENT obj, MOVEMENT_ITEM item)
        {
            var idGoods = item.ID_GOODS;

            // Only a stock-robot target store is checked; for any other store no line is a
            // duplicate.
            if (!RobotManager.Instance.IsStockRobot(obj.ID_STORE_TO))
            {
                return false;
            }
            var result = obj.Items.Any(mi => (item != mi) && idGoods == mi.ID_GOODS && item.ID_KIZ_GLOBAL == System.Guid.Empty);

            return result;
        }

        /// <summary>
        /// An unset date (DateTime.MinValue) is invalid only when the target store is a robot
        /// dispenser.
        /// </summary>
        public static bool IsInvalidExpirationDate(DateTime bestBefore, long idStoreTo) => bestBefore == DateTime.MinValue && RobotManager.Instance.IsStockRobotDispenser(idStoreTo);
    }
}
