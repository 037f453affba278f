/*
 * Computes, reads and persists VAT correction specifications through SQL Server stored procedures.
 * CalcVat spreads an entered sum over the lines a procedure returns and adds to the public rozsum
 * field. Save and SaveEd send the specification as XML, while Delete, Restore, Proc and Unproc
 * pass only its global id and the current user. These methods open their own SqlConnection from
 * the data service's connection string inside a using block, so they share no connection. List and
 * Load go through the loaders and _dataService.Execute instead.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using System.Xml;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.BusinessObjects;
using System.Data;
using System.Data.SqlClient;


namespace ralraRex.Client.Core.VatCorrect
{
    public class VAT_CORRECT_BL : ServerComponent
    {
        /// <summary>
        /// Maps rows to specification lines; Load uses it for the second result table.
        /// </summary>
        private readonly SqlLoader<VAT_CORRECT_ITEM> _loaderItem;
        /// <summary>
        /// Maps rows to specification headers for List and for Load's first result table.
        /// </summary>
        private readonly SqlLoader<VAT_CORRECT> _loader;
        /// <summary>
        /// Supplies the connection string to every method and Execute to Load.
        /// </summary>
        private readonly DataService_BL _dataService;
        /// <summary>
        /// Running total of recalculated supplier sums from CalcVat. It is only added to here, so
        /// it grows across calls unless a caller resets it.
        /// </summary>
        public decimal rozsum = 0;
        /// <summary>
        /// Both loaders are built on the same data service instance.
        /// </summary>
        public VAT_CORRECT_BL()
        {
            _dataService = new DataService_BL();
            _loader = new SqlLoader<VAT_CORRECT>("VAT_CORRECT", _dataService);
            _loaderItem = new SqlLoader<VAT_CORRECT_ITEM>("VAT_CORRECT_ITEM", _dataService);
        }

        /// <summary>
        /// Расчет спецификации для выбранной даты
        /// </summary>
        /// <param name="date_ost">Выбранная дата в периоде (функция определит начало и конец)</param>
        /// <param name="vvodsum">Приросты, которые нужно распределить</param>
        /// <param name="id_store">Склад (склады) для расчета</param>
        /// <returns></returns>
        public List<VAT_CORRECT_ITEM> CalcVat(DateTime date_ost, decimal vvodsum, long id_store)
        {
            // Sends the date and store as XML and maps the first result table to lines. It then
            // rescales each line's sales sum to its share of vvodsum while keeping its
            // supplier-to-sales ratio. The lines are returned changed but not saved.
            XmlDocument xmlDoc = new XmlDocument();
            var xmlNode = Utils.AddNode(xmlDoc, "XML");
            Utils.AddNode(xmlNode, "DATE_OST", Utils.SqlDate(date_ost));
            Utils.AddNode(xmlNode, "ID_STORE", id_store.ToString());

            using (var cn = new SqlConnection(_dataService.ConnectionString))
            {
                cn.Open();
                using (var command = new System.Data.SqlClient.SqlCommand("USP_VAT_CORRECT_RASCHET_OST", cn))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.Add("@XMLPARAM", SqlDbType.NText).Value = xmlDoc.InnerXml;
                    var da = new System.Data.SqlClient.SqlDataAdapter(command);
                    DataSet ds = new DataSet();
                    da.Fill(ds);

                    // A loader with no table name, used only to map the returned DataTable.
                    var loaderist = new SqlLoader<VAT_CORRECT_ITEM>(_dataService);
                    // Assumes the procedure returns at least one result set; an empty table gives
                    // an empty list and leaves rozsum unchanged.
                    var list = loaderist.GetList(ds.Tables[0]);
                    decimal sums = 0;
                    decimal sumsupplier = 0;

                    // First pass: totals over all lines, including those with a zero supplier sum,
                    // so their sales still count in the denominator.
                    foreach (VAT_CORRECT_ITEM item in list)
                    {
                        sumsupplier += item.SUM_SUP;
                        sums += item.SUM_SAL;
                    }
                    foreach (VAT_CORRECT_ITEM item in list)
                    {
                        // Lines with a zero supplier sum keep their original values and add
                        // nothing to rozsum.
                        if (item.SUM_SUP != 0)
                        {
                            // Computed before SUM_SAL is overwritten. With zero sales the divisor
                            // is SUM_SUP itself, giving 1, and SUM_SUP is nonzero here, so this
                            // never divides by zero. Example: 80 / 100 = 0.8.
                            decimal ProcentOld = item.SUM_SUP / (item.SUM_SAL == 0 ? item.SUM_SUP : item.SUM_SAL);
                            // The line's share of total sales times vvodsum, e.g. 100 / 400 * 1000
                            // = 250; a zero total is divided as 1 instead.
                            item.SUM_SAL = item.SUM_SAL / (sums == 0 ? 1 : sums) * vvodsum;
                            // Applies the old ratio to the new sales sum: 0.8 * 250 = 200.
                            item.SUM_SUP = ProcentOld * item.SUM_SAL;
                            rozsum += item.SUM_SUP;
                        }
                    }
                    return list;
                }
            }
        }

        /// <summary>
        /// Загрузка списка спецификаций
        /// </summary>
        /// <returns>список спец.</returns>
        public List<VAT_CORRECT> List()
        {
            // Delegates entirely to the header loader's GetList.
            List<VAT_CORRECT> corrList = _loader.GetList();
            return corrList;
        }

        /// <summary>
        /// Сохранить
        /// </summary>
        /// <param name="item">спец.</param>
        public void Save(VAT_CORRECT item)
        {
            // Wraps whatever item.ToXml writes in XML/ROW and passes it to the save procedure as
            // NText.
            XmlDocument xmlDoc = new XmlDocument();
            var xmlNode = Utils.AddNode(xmlDoc, "XML");

            // Запись шапки спец.
            var rowNode = Utils.AddNode(xmlNode, "ROW");
            item.ToXml(rowNode);

            using (var cn = new SqlConnection(_dataService.ConnectionString))
            {
                cn.Open();
                using (var command = new SqlCommandEx("USP_VAT_CORRECT_SAVE", cn))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.AddParameterIn("@XMLDATA", System.Data.SqlDbType.NText, xmlDoc.InnerXml);
                    System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(command.SqlCommand);
                    System.Data.DataSet dataSet = new DataSet();
                    // Fill runs the procedure; the returned DataSet is discarded, so nothing it
                    // returns updates item.
                    da.Fill(dataSet);
                }
            }
        }

        /// <summary>
        /// Удаление
        /// </summary>
        /// <param name="itemGuid">идентификатор</param>
        public void Delete(Guid itemGuid)
        {
            // Records the current user's global id as modifier; no row count or result is read
            // back.
            using (var cn = new SqlConnection(_dataService.ConnectionString))
            {
                cn.Open();
                using (var command = new SqlCommandEx("USP_VAT_CORRECT_DELETE", cn))
                {
                    command.AddParameterIn("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.Context.User.Id_user_global);
                    command.AddParameterIn("@ID_VAT_CORRECT_GLOBAL", SqlDbType.UniqueIdentifier, itemGuid);
                    command.CommandType = CommandType.StoredProcedure;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Востановление
        /// </summary>
        /// <param name="itemGuid">идентификатор</param>
        public void Restore(Guid itemGuid)
        {
            // Same call shape as Delete, using the restore procedure.
            using (var cn = new SqlConnection(_dataService.ConnectionString))
            {
                cn.Open();
                using (var command = new SqlCommandEx("USP_VAT_CORRECT_RESTORE", cn))
                {
                    command.AddParameterIn("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.Context.User.Id_user_global);
                    command.AddParameterIn("@ID_VAT_CORRECT_GLOBAL", SqlDbType.UniqueIdentifier, itemGuid);
                    command.CommandType = CommandType.StoredProcedure;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Проводка
        /// </summary>
        /// <param name="itemGuid">идентификатор</param>
        public void Proc(Guid itemGuid)
        {
            // Posts the specification; same call shape as Delete, with the current user as
            // modifier.
            using (var cn = new SqlConnection(_dataService.ConnectionString))
            {
                cn.Open();
                using (var command = new SqlCommandEx("USP_VAT_CORRECT_PROC", cn))
                {
                    command.AddParameterIn("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.Context.User.Id_user_global);
                    command.AddParameterIn("@ID_VAT_CORRECT_GLOBAL", SqlDbType.UniqueIdentifier, itemGuid);
                    command.CommandType = CommandType.StoredProcedure;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Отмена проводки
        /// </summary>
        /// <param name="itemGuid">идентификатор</param>
        public void Unproc(Guid itemGuid)
        {
            // Reverses posting; same call shape as Proc.
            using (var cn = new SqlConnection(_dataService.ConnectionString))
            {
                cn.Open();
                using (var command = new SqlCommandEx("USP_VAT_CORRECT_UNPROC", cn))
                {
                    command.AddParameterIn("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.Context.User.Id_user_global);
                    command.AddParameterIn("@ID_VAT_CORRECT_GLOBAL", SqlDbType.UniqueIdentifier, itemGuid);
                    command.CommandType = CommandType.StoredProcedure;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Запись спец.
        /// </summary>
        /// <param name="itemGuid">идентификатор</param>
        /// <returns>спец.</returns>
        public VAT_CORRECT Load(Guid itemGuid)
        {
            // Loads the stored specification itself, not a copy.
            return Load(itemGuid, false);
        }

        /// <summary>
        /// Запись спец.
        /// </summary>
        /// <param name="itemGuid">идентификатор</param>
        /// <returns>спец.</returns>
        public VAT_CORRECT Load(Guid itemGuid, Boolean isCopy)
        {
            // Command text is built with String.Format: the Guid is quoted, Guid.Empty becomes SQL
            // NULL, and isCopy is sent as 1 or 0.
            var ds = _dataService.Execute(String.Format("EXEC USP_VAT_CORRECT_LOAD {0}, {1}", (itemGuid != Guid.Empty) ? "'" + itemGuid + "'" : "NULL", (isCopy ? 1 : 0)));

            // The first result table is the header and must have at least one row; only row 0 is
            // used.
            VAT_CORRECT taif = _loader.GetList(ds.Tables[0])[0];
            // The second result table holds the lines, which are appended to the header's Items.
            taif.Items.AddRange(_loaderItem.GetList(ds.Tables[1]));
            return taif;
        }

        /// <summary>
        /// Сохранить отредактированную спец.
        /// </summary>
        /// <param name="item">спец.</param>
        public void SaveEd(VAT_CORRECT item)
        {
            // Uses the same XML shape as Save but sends it to the procedure for edited
            // specifications; its result is likewise discarded.
            XmlDocument xmlDoc = new XmlDocument();
            var xmlNode = Utils.AddNode(xmlDoc, "XML");

            // Запись шапки спец.
            var rowNode = Utils.AddNode(xmlNode, "ROW");
            item.ToXml(rowNode);

            using (var cn = new SqlConnection(_dataService.ConnectionString))
            {
                cn.Open();
                using (var command = new SqlCommandEx("USP_VAT_CORRECT_SAVEED", cn))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.AddParameterIn("@XMLDATA", System.Data.SqlDbType.NText, xmlDoc.InnerXml);
                    System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(command.SqlCommand);
                    System.Data.DataSet dataSet = new DataSet();
                    da.Fill(dataSet);
                }
            }
        }

        /// <summary>
        /// Asks USP_MNEMOCODE_GEN for a new code for object name VAT_CORRECT and returns the output
        /// parameter as text, up to 50 characters.
        /// </summary>
        public string GetMnemocode()
        {
            string ret;
            using (SqlConnection cn = new SqlConnection(_dataService.ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("USP_MNEMOCODE_GEN", cn);
                cmd.Parameters.Add(new SqlParameter("@MNEMOCODE", SqlDbType.VarChar, 50)).Direction = ParameterDirection.Output;
                cmd.Parameters.Add(new SqlParameter("@OBJ_NAME", SqlDbType.VarChar, 50)).Value = "VAT_CORRECT";
                cmd.CommandType = CommandType.StoredProcedure;

                cn.Open();
                cmd.ExecuteNonQuery();
                ret = cmd.Parameters["@MNEMOCODE"].Value.ToString();
                cn.Close();
            }
            return ret;
        }
        public void Calc(int index, string name)
        {

        }
    }
}
