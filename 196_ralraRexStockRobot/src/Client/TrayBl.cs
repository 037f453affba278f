/*
 * Reads and writes tray records through stored procedures run by MultiServerBL, and turns the
 * result tables into Tray objects with one shared SqlLoader. Every method catches its own
 * exceptions and logs them. Failures therefore come back as an empty list, a blank Tray or null,
 * not as exceptions. Only Save also shows a message box. GetDefaultTray and GetKkmDefaultTray
 * build on LoadTrays and KkmDefaultTray and run no query of their own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using ralraRex.CommonEx;
using ralraRex.MetaData.Server;
using ralraRex.StockRobot.Utils;

namespace ralraRex.StockRobot.Client
{
    internal class TrayBl
    {
        /// <summary>
        /// Maps rows of a result table onto Tray instances; it is created once and reused by every
        /// load method.
        /// </summary>
        private readonly SqlLoader<Tray> _trayLoader;

        #region . Methods .

        internal TrayBl()
        {
            _trayLoader = new SqlLoader<Tray>();
        }

        internal void Save(Tray item)
        {
            try
            {
                // Errors are shown to the user, logged and swallowed here, so the caller cannot tell
                // whether the save succeeded.
                var cmd = new SqlCommand("USP_Tray_SAVE");
                cmd.CommandType = CommandType.StoredProcedure;
                var xmlData = cmd.Parameters.Add("@XMLDATA", SqlDbType.NText);
                // The whole Tray is serialized to XML, and its inner XML goes to the procedure as
                // a single NText parameter.
                xmlData.Value = ObjectXmlSerializer.ToXml(item).InnerXml;
                MultiServerBL.RunSqlCommand(ref cmd);
            }
            catch (Exception exc)
            {
                // The SqlException is looked for only as the inner exception of what was caught;
                // any other shape falls to the generic message.
                var sqlException = exc.InnerException as SqlException;
                // SQL Server error 2627 is a unique key violation, reported here as a tray number
                // that already exists.
                if (sqlException != null && sqlException.Number == 2627)
                {
                    string msg = "Лоток нельзя сохранить. Уже существует лоток с таким номером";
                    MessageBox.Show(msg);
                }
                else
                {
                    MessageBox.Show("Лоток не сохранён: " + exc.Message);
                }

                Logger.Instance.Add(LogType.Error, exc.ToString());
            }
        }

        internal void Delete(Tray tray)
        {
            try
            {
                var cmd = new SqlCommand("USP_Tray_DELETE");
                cmd.CommandType = CommandType.StoredProcedure;
                // Three keys identify the tray to delete: store, tray and cash-register tray id.
                cmd.Parameters.Add(new SqlParameter("@ID_STORE", SqlDbType.Int)).Value = tray.ID_STORE;
                cmd.Parameters.Add(new SqlParameter("@ID_TRAY", SqlDbType.Int)).Value = tray.ID_Tray;
                cmd.Parameters.Add(new SqlParameter("@ID_KKM_TRAY", SqlDbType.Int)).Value = tray.ID_KKM_TRAY;
                MultiServerBL.RunSqlCommand(ref cmd);
            }
            catch (Exception exc)
            {
                // Delete only logs a failure, so unlike Save the user sees nothing.
                Logger.Instance.Add(LogType.Error, exc.ToString());
            }
        }

        internal Tray Load(byte idTray)
        {
            // Id 0 skips the database and returns a fresh Tray, so callers can treat it as a new,
            // unsaved tray.
            if (idTray == 0) return new Tray();

            Tray item = new Tray();
            try
            {
                var cmd = new SqlCommand("USP_Tray_LOAD");
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@ID_Tray", SqlDbType.Int)).Value = idTray;
                DataSet ds = MultiServerBL.RunSqlCommand(ref cmd);
                // Only the first mapped row is kept; an empty result throws here, is logged, and
                // the blank Tray created above is returned.
                item = _trayLoader.GetList(ds.Tables[0])[0];
            }
            catch (Exception exc)
            {
                Logger.Instance.Add(LogType.Error, exc.ToString());
            }

            return item;
        }

        internal List<Tray> LoadTrays(long idStore)
        {
            List<Tray> list = new List<Tray>();

            try
            {
                SqlCommand cmd = new SqlCommand("USP_TRAY_LOAD_ALL");
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@ID_STORE", SqlDbType.Int)).Value = idStore;
                DataSet ds = MultiServerBL.RunSqlCommand(ref cmd);

                // A result with no tables yields an empty list, not an error.
                if (ds.Tables.Count > 0)
                {
                    list.AddRange(_trayLoader.GetList(ds.Tables[0]));
                }
            }
            catch (Exception exc)
            {
                Logger.Instance.Add(LogType.Error, exc.ToString());
            }

            return list;
        }

        internal IList<int> LoadTraysForKkm(long idCashRegister, long idStore)
        {
            IList<int> traysForKkm = new List<int>();

            try
            {
                SqlCommand cmd = new SqlCommand("USP_ROBOT_LOAD_TRAYS_FOR_KKM");
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@ID_STORE", SqlDbType.BigInt)).Value = idStore;
                cmd.Parameters.Add(new SqlParameter("@ID_CASH_REGISTER", SqlDbType.BigInt)).Value = idCashRegister;
                DataSet ds = MultiServerBL.RunSqlCommand(ref cmd);

                if (ds.Tables.Count > 0)
                {
                    DataTable dataTable = ds.Tables[0];
                    // Every column of every row is taken as a tray id. With two rows of one column
                    // each, the result holds two ids.
                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        foreach (var itemArray in dataRow.ItemArray)
                        {
                            // A value that is not a boxed int throws, and the ids gathered before
                            // it are still returned.
                            traysForKkm.Add((int)itemArray);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Instance.Add(LogType.Error, exc.ToString());
            }

            return traysForKkm;
        }

        internal Tray GetDefaultTray(long idStore)
        {
            List<Tray> allTrays = LoadTrays(idStore);
            // Find returns null when no tray of the store has IS_DEFAULT set, and callers receive
            // that null.
            Tray defaultTray = allTrays.Find(tray => tray.IS_DEFAULT);
            return defaultTray;
        }

        internal int GetKkmDefaultTray(long idCashRegister)
        {
            // When no default tray is found, a fresh Tray stands in, so the result is whatever
            // ID_TRAY_RS a new Tray holds.
            Tray tray = KkmDefaultTray(idCashRegister) ?? new Tray();
            return tray.ID_TRAY_RS;
        }

        internal Tray KkmDefaultTray(long idCashRegister)
        {
            List <Tray> trays = new List<Tray>();
            try
            {
                SqlCommand cmd = new SqlCommand("USP_GET_KKM_DEFAULT_TRAY");
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@ID_CASH_REGISTER", SqlDbType.BigInt)).Value = idCashRegister;
                DataSet ds = MultiServerBL.RunSqlCommand(ref cmd);

                if (CommonUtils.ValidateDataSet(ds))
                {
                    trays.AddRange(_trayLoader.GetList(ds.Tables[0]));
                    // Only the first row is used when the procedure returns several trays.
                    return trays[0];
                }
            }
            catch (Exception exc)
            {
                Logger.Instance.Add(LogType.Error, exc.ToString());
            }

            // Null means either no usable data set or a failure that was logged.
            return null;
        }

        #endregion
    }
}
