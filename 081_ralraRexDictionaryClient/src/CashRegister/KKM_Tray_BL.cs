/*
 * Keeps the set of trays linked to one cash register within one store in the KKM_TRAY table. Save
 * replaces that set wholesale: it calls Delete for the register and store, then inserts one link
 * row for each checked grid row. GetAll lists every undeleted tray of the store alongside its link
 * row, if any, for the given register. All three methods build SQL text and run it through one
 * shared DataService_BL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;

using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.CashRegister
{
    public class KKM_Tray_BL
    {
        /// <summary>
        /// Row object that the loader fills from a result table; its TableField properties match
        /// the columns selected in GetAll, though that select has no ID_CASH_REGISTER column.
        /// </summary>
        public class KKM_Tray
        {
            /// <summary>
            /// In GetAll this receives KKM_TRAY.ID, which is NULL in the query result for trays not
            /// linked to the register.
            /// </summary>
            private int _id;
            [TableField]
            public int ID
            {
                get { return _id; }
                set { _id = value; }
            }
            private int _idCashRegister;
            [TableField]
            public int ID_CASH_REGISTER
            {
                get { return _idCashRegister; }
                set { _idCashRegister = value; }
            }
            private int _idTray;
            [TableField]
            public int ID_TRAY
            {
                get { return _idTray; }
                set { _idTray = value; }
            }
            private int _idTrayRS;
            [TableField]
            public int ID_TRAY_RS
            {
                get { return _idTrayRS; }
                set { _idTrayRS = value; }
            }
            private int _idStore;
            [TableField]
            public int ID_STORE
            {
                get { return _idStore; }
                set { _idStore = value; }
            }
            private string _description;
            [TableField]
            public string DESCRIPTION
            {
                get { return _description; }
                set { _description = value; }
            }
        }

        /// <summary>
        /// The loader is built on this same service, so every query and the mapping of its results
        /// go through one instance.
        /// </summary>
        DataService_BL _dataService;
        SqlLoader<KKM_Tray> _loader;
        public KKM_Tray_BL()
        {
            _dataService = new DataService_BL();
            _loader = new SqlLoader<KKM_Tray>(_dataService);
        }

        public void Save(long idCashRegister, long idStore, DataGridView trayGrid)
        {
            // Clearing first drops unchecked trays and keeps re-saved checked trays from being
            // inserted twice.
            Delete(idCashRegister, idStore);

            bool check;
            string Q_INSERT;
            foreach (DataGridViewRow row in trayGrid.Rows)
            {
                // A null cell casts to a null bool? and counts as unchecked; a non-bool value
                // throws InvalidCastException on the cast.
                check = ((bool?)row.Cells["Check"].Value).GetValueOrDefault();
                if (check)
                {
                    // For example, register 5, tray 12 and store 3 give "values (5,12,3)".
                    Q_INSERT = "insert into [KKM_TRAY] (ID_CASH_REGISTER,ID_TRAY,ID_STORE) values ("
                              + idCashRegister.ToString(CultureInfo.InvariantCulture) + ","
                              + Convert.ToInt64(row.Cells["ID_TRAY"].Value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture) + ","
                              + idStore + ")";
                    _dataService.Execute(Q_INSERT);
                }
            }
        }

        public IList<KKM_Tray> GetAll(long idCashRegister, long idStore)
        {
            IList<KKM_Tray> result = new List<KKM_Tray>();
            // The left join keeps every undeleted tray of the store even with no KKM_TRAY match
            // for this register; such rows carry a NULL KKM_TRAY.ID.
            string Q_SELECT = "SELECT [TRAY].[ID_TRAY] ,[TRAY].[ID_STORE] ,[TRAY].[ID_TRAY_RS] ,[TRAY].[DATE_DELETED] ,[TRAY].[DESCRIPTION] ,[KKM_TRAY].ID "
                             + "FROM [TRAY] left join KKM_TRAY on KKM_TRAY.ID_CASH_REGISTER = " + idCashRegister.ToString(CultureInfo.InvariantCulture) 
                             + " and KKM_TRAY.ID_TRAY = TRAY.ID_TRAY where [TRAY].[id_store] = "
                             + idStore.ToString(CultureInfo.InvariantCulture) + " and DATE_DELETED is NULL";

            DataSet _dataSet = _dataService.Execute(Q_SELECT);
            if (_dataSet.Tables.Count > 0)
            {
                result = _loader.GetList(_dataSet.Tables[0]);
                return result;
            }
            // Callers get null, not an empty list, when the query returns no table.
            return null;
        }

        public void Delete(long idCashRegister, long idStore)
        {
            string Q_DELETE = "delete from [KKM_TRAY] where ID_CASH_REGISTER = " + idCashRegister.ToString(CultureInfo.InvariantCulture) +
                              " and ID_STORE = " + idStore.ToString(CultureInfo.InvariantCulture);
            _dataService.Execute(Q_DELETE);
        }
    }
}
