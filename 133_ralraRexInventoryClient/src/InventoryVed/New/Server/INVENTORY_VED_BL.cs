/*
 * Reads and writes inventory documents, their item rows, lot and KIZ lot data through stored
 * procedures and inline SQL. Most methods open their own SqlConnection from the DataService_BL
 * connection string; the small scalar lookups go through its Execute method instead. Save turns
 * the header and items into XML, splitting items into batches of 500, and writes everything in one
 * transaction; Load reads the header, items and an optional third result set back. The lot lookups
 * copy rows from a second result set into a list the caller passes in, and log each one. One
 * system option is held in a static holder that a matching reset method writes null into.
 */
namespace ralraRex.Inventory.Client.InventoryVed.New.Server
{
    #region Using

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Xml;

    using Dapper;

    using ralraRex.CommonEx.Base.BlUtils;
    using ralraRex.Inventory.Client.InventoryVed.New.BusinessObject;
    using ralraRex.Inventory.Client.InventoryVed.New.Client;
    using ralraRex.Kiz.Extensions.Bases;
    using ralraRex.Kiz.Extensions.Markings;
    using ralraRex.Kiz.Presentations.BasePresentations;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Server;

    using NLog;

    using GTINUtils = ralraRex.Kiz.Extensions.Bases.GTINUtils;
    using Logger = NLog.Logger;

    #endregion

    /// <summary>
    /// Буисенес левел инвентаризации ВЭД
    /// </summary>
    public class INVENTORY_VED_BL
    {
        #region Other

        /// <summary>
        /// Static single-slot array, so every instance shares it; the SysOptionKizInventoryWarning
        /// getter and ResetSysOptionKizInventoryWarning both hand this same array to GTINUtils.
        /// </summary>
        private static readonly bool?[] SysOptionKizInventoryWarningHolder = new bool?[] { null };

        /// <summary>
        /// Предупреждать о ТС в кизах при применении планового расхода
        /// </summary>
        public static bool SysOptionKizInventoryWarning
        {
            get
            {
                // The lambda is the only path that queries the database for this option; whether
                // it runs on a given read is decided inside GTINUtils.Get from the holder's
                // contents.
                return GTINUtils.Get(Kz.One, SysOptionKizInventoryWarningHolder, () => GetSysOptionKizInventoryWarning());
            }
        }

        /// <summary>
        /// Supplies the connection string for every SqlConnection opened here and runs the inline
        /// queries through Execute; the constructor assigns it again.
        /// </summary>
        private DataService_BL bl = new DataService_BL();

        /// <summary>
        /// Maps DataTable rows to typed models: this one maps the header in Load, loaderItem maps
        /// item rows in Load and LoadItems, and loaderKizLot is used by LoadKizLot.
        /// </summary>
        private SqlLoader<BusinessObject.INVENTORY_VED> loader;
        private SqlLoader<BusinessObject.INVENTORY_VED_ITEM> loaderItem;
        private SqlLoader<KizLot> loaderKizLot;

        #endregion Other

        #region CTOR

        /// <summary>
        ///инициализация
        /// </summary>
        public INVENTORY_VED_BL()
        {
            this.bl = new DataService_BL();

            this.loader = new SqlLoader<BusinessObject.INVENTORY_VED>();
            this.loaderItem = new SqlLoader<BusinessObject.INVENTORY_VED_ITEM>();
            this.loaderKizLot = new SqlLoader<KizLot>();
        }

        #endregion CTOR

        /// <summary>
        /// Подсказка по номеру ГТД
        /// </summary>
        /// <param name="key">ключ</param>
        /// <param name="id_goods">код товара</param>
        /// <returns>список строк</returns>
        public IEnumerable<string> SuggestGtd(string key, long id_goods)
        {
            // Returns the first column of each row from USP_GTD_SUGGEST in server order, filtered
            // by the typed key and the goods id.
            var res = new List<string>();

            using (var conn = new SqlConnection(this.bl.ConnectionString))
            using (var cmd = new SqlCommandEx("USP_GTD_SUGGEST", conn))
            {
                // The key goes in as VarChar of up to 1024 characters, and the goods id as BigInt.
                cmd.Parameters.Add(new SqlParameter("@NAME", SqlDbType.VarChar, 1024)).Value = key;
                cmd.Parameters.Add(new SqlParameter("@ID_GOODS", SqlDbType.BigInt)).Value = id_goods;
                cmd.CommandType = CommandType.StoredProcedure;
                conn.Open();

                using (var rdr = cmd.SqlCommand.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        // Only column 0 is read; empty strings are dropped, so the list holds no
                        // blank suggestions.
                        var name = rdr.GetString(0);

                        if (!string.IsNullOrEmpty(name))
                        {
                            res.Add(name);
                        }
                    }
                }
            }

            return res;
        }

        #region Методы для бизнес объекта

        /// <summary>
        /// Сохранение модели
        /// </summary>
        /// <param name="item">Модель</param>
        /// <param name="bw">фоновый процесс для построения прогресса</param>
        public void Save(BusinessObject.INVENTORY_VED item, BackgroundWorker bw)
        {
            // Batch size for item XML. For example, 1201 items give documents of 500, 500 and 201
            // items, so the item procedure runs three times.
            int part = 500;

            // Header document: an XML root with one ROW node that the model fills itself; it is
            // sent in a single call.
            var document = new XmlDocument();
            var headerNode = Utils.AddNode(document, "XML");
            var headerRowNode = Utils.AddNode(headerNode, "ROW");
            item.ToXml(headerRowNode);

            var documents = new List<XmlDocument>();

            XmlNode itemsNode = null;

            // curCount goes back to 0 when it reaches part, which starts a new document for the
            // next item. With no items, documents stays empty and only the header procedure runs.
            int curCount = 0;
            foreach (var itm in item.ITEMS)
            {
                if (part == curCount)
                {
                    curCount = 0;
                }

                // On the first item curCount is 0, so itemsNode is always set before the AddNode
                // call below uses it.
                if (curCount == 0)
                {
                    var document1 = new XmlDocument();
                    documents.Add(document1);
                    itemsNode = Utils.AddNode(document1, "XML");
                }

                var headerItemsRowNode = Utils.AddNode(itemsNode, "ITEM");
                itm.ToXml(headerItemsRowNode);

                curCount++;
            }

            using (var conn = new SqlConnection(this.bl.ConnectionString))
            {
                conn.Open();

                // The header call and every item batch share this transaction, so a failure in any
                // batch also undoes the header write.
                using (var tran = conn.BeginTransaction())
                {
                    try
                    {
                        // The header procedure runs before the item batches, and it receives the
                        // same document guid that each batch gets.
                        using (var loadCmd = new SqlCommand("USP_INVENTORY_VED_SAVE_NEW", conn, tran))
                        {
                            loadCmd.Parameters.Add(new SqlParameter("@XML_DATA", SqlDbType.NText)).Value = document.InnerXml;
                            loadCmd.Parameters.Add(new SqlParameter("@ID_DOCUMENT", SqlDbType.UniqueIdentifier)).Value =
                                item.ID_INVENTORY_VED_GLOBAL;
                            loadCmd.CommandType = CommandType.StoredProcedure;
                            loadCmd.ExecuteNonQuery();
                        }

                        // Items
                        using (var loadCmd = new SqlCommand("USP_INVENTORY_VED_ITEM_SAVE_NEW", conn, tran))
                        {
                            // Parameters are created once and reused; only their values change for
                            // each batch.
                            var paramData = loadCmd.Parameters.Add("@XML_DATA", SqlDbType.NText);
                            var parStore = loadCmd.Parameters.Add("@ID_STORE", SqlDbType.BigInt);
                            var idDocument = loadCmd.Parameters.Add("@ID_DOCUMENT", SqlDbType.UniqueIdentifier);

                            loadCmd.CommandType = CommandType.StoredProcedure;

                            foreach (var xml in documents)
                            {
                                if (bw != null)
                                {
                                    // Progress is the batch index over the batch count. With 3
                                    // documents it reports 0, 33 and 66; this loop never reports
                                    // 100.
                                    var pr = (int)(decimal.Divide(documents.IndexOf(xml), documents.Count) * 100);
                                    bw.ReportProgress(pr);
                                }

                                paramData.Value = xml.InnerXml;
                                // Store and document id are the same for every batch; only the XML
                                // differs.
                                parStore.Value = item.ID_STORE;
                                idDocument.Value = item.ID_INVENTORY_VED_GLOBAL;
                                loadCmd.ExecuteNonQuery();
                            }
                        }

                        tran.Commit();
                    }
                    catch (Exception e)
                    {
                        // After rollback, the error is rethrown as a new Exception whose message
                        // says nothing was saved; the original error becomes its inner exception.
                        tran.Rollback();
                        throw new Exception(
                            "Произошла ошибка во время сохранения документа. Данные не были сохранены",
                            e);
                    }
                }
            }
        }

        /// <summary>
        /// Удаление модели
        /// </summary>
        /// <param name="item">Модель</param>
        public void Delete(DataRowItem item)
        {
            // Sends the current user's global id as the modifier and the row's Guid as the
            // document id. Restore, Proc and Unproc follow the same pattern and differ only in the
            // procedure they call.
            using (var conn = new SqlConnection(this.bl.ConnectionString))
            {
                conn.Open();

                using (var itemCmd = new SqlCommandEx("USP_INVENTORY_VED_DELETE", conn))
                {
                    itemCmd.AddParameterIn("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.Context.User.Id_user_global);
                    itemCmd.AddParameterIn("@ID_INVENTORY_VED_GLOBAL", SqlDbType.UniqueIdentifier, item.Guid);
                    itemCmd.CommandType = CommandType.StoredProcedure;

                    itemCmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Восстановление модели
        /// </summary>
        /// <param name="item">Модель</param>
        public void Restore(DataRowItem item)
        {
            using (var conn = new SqlConnection(this.bl.ConnectionString))
            {
                conn.Open();

                // Same parameters as Delete, sent to USP_INVENTORY_VED_RESTORE.
                using (var itemCmd = new SqlCommandEx("USP_INVENTORY_VED_RESTORE", conn))
                {
                    itemCmd.AddParameterIn("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.Context.User.Id_user_global);
                    itemCmd.AddParameterIn("@ID_INVENTORY_VED_GLOBAL", SqlDbType.UniqueIdentifier, item.Guid);
                    itemCmd.CommandType = CommandType.StoredProcedure;

                    itemCmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Проведение документа
        /// </summary>
        /// <param name="item">Модель</param>
        public void Proc(DataRowItem item)
        {
            using (var conn = new SqlConnection(this.bl.ConnectionString))
            {
                conn.Open();

                // Posts the document: the modifier and document guid go to USP_INVENTORY_VED_PROC
                // in the same way as Delete.
                using (var itemCmd = new SqlCommandEx("USP_INVENTORY_VED_PROC", conn))
                {
                    itemCmd.AddParameterIn("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.Context.User.Id_user_global);
                    itemCmd.AddParameterIn("@ID_INVENTORY_VED_GLOBAL", SqlDbType.UniqueIdentifier, item.Guid);
                    itemCmd.CommandType = CommandType.StoredProcedure;

                    itemCmd.ExecuteNonQuery();
                }
            }

        }

        /// <summary>
        /// Снятие проводки документа
        /// </summary>
        /// <param name="item">Модель</param>
        public void Unproc(DataRowItem item)
        {
            using (var conn = new SqlConnection(this.bl.ConnectionString))
            {
                conn.Open();

                // Reverses posting through USP_INVENTORY_VED_UNPROC, with the same two parameters.
                using (var itemCmd = new SqlCommandEx("USP_INVENTORY_VED_UNPROC", conn))
                {
                    itemCmd.AddParameterIn("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.Context.User.Id_user_global);
                    itemCmd.AddParameterIn("@ID_INVENTORY_VED_GLOBAL", SqlDbType.UniqueIdentifier, item.Guid);
                    itemCmd.CommandType = CommandType.StoredProcedure;

                    itemCmd.ExecuteNonQuery();
                }
            }

        }

        /// <summary>
        /// Получить ID контрагента - СТУ
        /// </summary>
        /// <returns>ID контрагента - СТУ</returns>
        public string GetIdContractorSTU()
        {
            // Finds a non-deleted contractor with the literal name 'СТУ'. TOP 1 has no ORDER BY,
            // so if several rows match, any one of them may be returned.
            var queryString = "SELECT TOP 1 ID_CONTRACTOR FROM CONTRACTOR WHERE NAME = 'СТУ' AND DATE_DELETED IS NULL";
            using (DataSet ds = this.bl.Execute(queryString))
            {
                // Returns null when there is no dataset, no table or no row; otherwise the first
                // cell is converted through Utils.GetString.
                return ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0
                           ? Utils.GetString(ds.Tables[0].Rows[0][0])
                           : null;
            }
        }

        /// <summary>
        /// Работа с ЭС
        /// </summary>
        /// <returns>Признак наличия ЭС</returns>
        public bool WithEs()
        {
            // Reads a scalar database function. Missing data gives false, and otherwise the first
            // cell goes through Utils.GetBool.
            const string QueryString = @"SELECT DBO.FN_EXISTS_ES()";
            using (var ds = this.bl.Execute(QueryString))
            {
                return ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0
                           ? Utils.GetBool(ds.Tables[0].Rows[0][0])
                           : false;
            }
        }

        /// <summary>
        /// Обязательность сканирования КИЗ
        /// </summary>
        /// <returns>Значение системной опции</returns>
        public bool SysOptionMandatoryScanningKiz()
        {
            // Same pattern as WithEs, applied to the mandatory KIZ scanning option function.
            const string QueryString = @"SELECT DBO.FN_SO_INVENTORY_VED_MANDATORY_SCANNING_KIZ()";
            using (var ds = this.bl.Execute(QueryString))
            {
                return ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0
                           ? Utils.GetBool(ds.Tables[0].Rows[0][0])
                           : false;
            }
        }

        /// <summary>
        /// Сброс кэширования настройки SysOptionKizInventoryWarning
        /// </summary>
        public static void ResetSysOptionKizInventoryWarning()
        {
            // Writes null into the shared holder through GTINUtils.Write, the same array the
            // SysOptionKizInventoryWarning getter reads through GTINUtils.Get.
            GTINUtils.Write(Kz.One, SysOptionKizInventoryWarningHolder, null);
        }

        /// <summary>
        /// Получение системной настройки предупреждения о ТС в кизах
        /// </summary>
        /// <returns>значение системной настрйоки</returns>
        public static bool GetSysOptionKizInventoryWarning()
        {
            // The method is static, so it creates its own DataService_BL instead of using the
            // instance field. It is the factory the SysOptionKizInventoryWarning getter passes to
            // GTINUtils.Get.
            const string QueryString = @"SELECT DBO.FN_SO_KIZ_INVENTORY_WARNING()";
            var bl = new DataService_BL();
            using (var ds = bl.Execute(QueryString))
            {
                return ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0
                            ? Utils.GetBool(ds.Tables[0].Rows[0][0])
                            : false;
            }
        }

        /// <summary>
        /// Загрузка модели по Guid
        /// </summary>
        /// <param name="id_document">Guid</param>
        /// <param name="isCopy">Указатель копирования</param>
        /// <returns>Модель</returns>
        public BusinessObject.INVENTORY_VED Load(Guid id_document, bool isCopy)
        {
            // Builds a procedure call as plain text. BlUtils converts the guid and the copy flag
            // to SQL literals, and the text runs through bl.Execute.
            var queryString = string.Format(
                "USP_INVENTORY_VED_LOAD_NEW {0}, {1}",
                BlUtils.GuidToString(id_document),
                BlUtils.Bool2String(isCopy));

            using (DataSet ds = this.bl.Execute(queryString))
            {
                // Returns null unless the first table holds exactly one header row; zero rows or
                // two rows both give null.
                if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count != 1)
                {
                    return null;
                }

                var list = this.loader.GetList(ds.Tables[0]);
                var result = list[0];

                List<BusinessObject.INVENTORY_VED_ITEM> listItem = null;
                
                // Item rows come from the second result table. The code expects that table
                // whenever the header check has passed.
                listItem = this.loaderItem.GetList(ds.Tables[1]);

                result.ITEMS.AddRange(listItem);

                // The third result table is optional, and null is passed when it is missing.
                // AllocKiz receives the freshly loaded item list together with bl.
                GTINUtilsEx.AllocKiz(Kz.Ext, listItem, ds.Tables.Count > 2 ? ds.Tables[2] : null, this.bl);

                return result;
            }
        }

        /// <summary>
        /// Загрузка списка єлементов по шаблонам
        /// </summary>
        /// <param name="templates">Список шаблонов</param>
        /// <returns>Сформированый список</returns>
        public List<BusinessObject.INVENTORY_VED_ITEM> LoadItems(List<Template> templates)
        {
            // Each template writes itself under a single XML root; an empty template list sends
            // just the root.
            var doc = new XmlDocument();
            var xxml = Utils.AddNode(doc, "XML");
            foreach (var template in templates)
            {
                template.ToXml(xxml);
            }

            var result = new List<BusinessObject.INVENTORY_VED_ITEM>();

            using (DataSet ds = new DataSet())
            {
                using (var conn = new SqlConnection(this.bl.ConnectionString))
                using (var itemCmd = new SqlCommandEx("USP_INVENTORY_VED_ITEM_LOAD_PARAMS", conn))
                {
                    itemCmd.CommandType = CommandType.StoredProcedure;
                    itemCmd.Parameters.Add(new SqlParameter("@XMLPARAM", SqlDbType.NText)).Value = doc.InnerXml;
                    // SqlDataAdapter.Fill opens the closed connection itself and closes it again.
                    // Only the first result table is mapped into items.
                    using (var adapter = new SqlDataAdapter(itemCmd.SqlCommand))
                    {
                        adapter.Fill(ds);
                        result.AddRange(this.loaderItem.GetList(ds.Tables[0]));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Загрузка списка єлементов по шаблонам при типе учета ТСD
        /// </summary>
        /// <param name="templates">Список шаблонов</param>
        /// <returns>Сформированый список</returns>
        public List<BusinessObject.INVENTORY_VED_ITEM> LoadItemsTCD(List<Template> templates)
        {
            // Same items as LoadItems, but every QUANTITY is set to zero and the rest of the
            // loaded values are kept.
            var items = this.LoadItems(templates);
            if (items != null)
            {
                foreach (var item in items)
                {
                    item.QUANTITY = 0;
                }
            }

            return items;
        }
        /// <summary>
        /// Загрузка описания страны по идентификатору производителя
        /// </summary>
        /// <param name="id_producer">Идентификатор производителя</param>
        /// <returns>Имя страны</returns>
        public string GetCountryByIdProducer(long id_producer)
        {
            // Joins the producer to its country and returns the first country name, or null when
            // no row matches.
            var queryString = $@"select top 1 name = c.name from producer p
                                      inner join country c on c.id_country = p.ID_COUNTRY
                                      where p.id_producer = {id_producer}";
            using (DataSet ds = this.bl.Execute(queryString))
            {
                string result = null;
                if (ds != null && ds.Tables.Count != 0)
                {
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        result = Utils.GetString(ds.Tables[0].Rows[0][0]);
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Получить данные о лотах
        /// </summary>
        /// <param name="doc">Данные в формате XML</param>
        /// <param name="idStore">Идентификатор склада</param>
        /// <param name="idStorePlace">Идентификатор ячейки склада</param>
        /// <param name="errorInventoryVedItems"></param>
        /// <returns>Таблица, содержащая данные о лотах</returns>
        public DataTable GetInventoryLots(XmlDocument doc, long idStore, Guid idStorePlace, IList errorInventoryVedItems)
        {
            // The procedure returns lot rows in the first table and, optionally, conflicting items
            // in a second table. The lot table is returned and the conflicts go into
            // errorInventoryVedItems.
            using (DataSet ds = new DataSet())
            {
                DataTable dt = new DataTable();
                DataTable errorItemDt = null;
                using (SqlConnection conn = new SqlConnection(this.bl.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SqlCommand("USP_GET_INVENTORY_LOTS", conn))
                    {
                        cmd.Parameters.Add("@XMLDATA", SqlDbType.NText).Value = doc.InnerXml;
                        cmd.Parameters.Add("@ID_STORE", SqlDbType.BigInt).Value = idStore;
                        // The store place parameter is added only for a non-empty guid; otherwise
                        // the procedure runs without it.
                        if (idStorePlace != Guid.Empty)
                        {
                            cmd.Parameters.Add("@ID_STORE_PLACE", SqlDbType.UniqueIdentifier).Value = idStorePlace;
                        }

                        cmd.CommandType = CommandType.StoredProcedure;
                        using (var adapter = new SqlDataAdapter(cmd))
                        {
                            adapter.Fill(ds);
                            if (ds.Tables.Count > 0)
                            {
                                // dt starts as a new empty table, so the caller gets an empty
                                // table rather than null when no result sets come back.
                                dt = ds.Tables[0];
                            }

                            if (ds.Tables.Count > 1)
                            {
                                errorItemDt = ds.Tables[1];
                            }
                        }
                    }
                }

                if (errorItemDt != null)
                {
                    // Rows are read only when both NAME and INTERNAL_BARCODE columns exist. Each
                    // row becomes an item appended to the caller's list, and an Info log line
                    // names the barcode that has another lot.
                    if (errorItemDt.Columns.Contains("INTERNAL_BARCODE") && errorItemDt.Columns.Contains("NAME"))
                    {
                        foreach (DataRow row in errorItemDt.Rows)
                        {
                            var item =
                                new INVENTORY_VED_ITEM { GOODS_NAME = row["NAME"] as string, INTERNAL_BARCODE = row["INTERNAL_BARCODE"] as string };
                            errorInventoryVedItems.Add(item);
                            var errorDescription =
                                $@"Для данного ШК {item.INTERNAL_BARCODE} существует еще партия ({item.GOODS_NAME})";
                            this.Log.Info(errorDescription);
                        }
                    }

                    errorItemDt.Dispose();
                    errorItemDt = null;
                }

                return dt;
            }
        }

        /// <summary>
        /// Получить данные о лотах
        /// </summary>
        /// <param name="docList">Данные в формате XML</param>
        /// <param name="idStore">Идентификатор склада</param>
        /// <param name="idStorePlace">Идентификатор ячейки склада</param>
        /// <param name="errorInventoryVedItems"></param>
        /// <returns>Таблица, содержащая данные о лотах</returns>
        public List<DataTable> GetInventoryLots(List<XmlDocument> docList, long idStore, Guid idStorePlace, IList errorInventoryVedItems)
        {
            // Runs the same command once per XML document over one open connection. A table is
            // added only when a call returns at least one result set, so the result can have fewer
            // entries than docList.
            var result = new List<DataTable>();

            using (var conn = new SqlConnection(this.bl.ConnectionString))
            {
                conn.Open();
                using (var cmd = new SqlCommand("USP_GET_INVENTORY_LOTS", conn))
                {
                    cmd.CommandTimeout = 3000000;
                    cmd.Parameters.Add("@XMLDATA", SqlDbType.NText);
                    cmd.Parameters.Add("@ID_STORE", SqlDbType.BigInt);
                    if (idStorePlace != Guid.Empty)
                    {
                        cmd.Parameters.Add("@ID_STORE_PLACE", SqlDbType.UniqueIdentifier);
                    }

                    // Unlike the single-document overload, this one also sends @IS_PARENT_CHECK,
                    // always as 0.
                    cmd.Parameters.Add("@IS_PARENT_CHECK", SqlDbType.Bit);

                    foreach (var doc in docList)
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters["@XMLDATA"].Value = doc.InnerXml;
                        cmd.Parameters["@ID_STORE"].Value = idStore;
                        if (idStorePlace != Guid.Empty)
                        {
                            cmd.Parameters["@ID_STORE_PLACE"].Value = idStorePlace;
                        }

                        cmd.Parameters["@IS_PARENT_CHECK"].Value = 0;
                        // A new adapter for each document shares the already open connection, so
                        // Fill leaves it open between calls.
                        using (var adapter = new SqlDataAdapter(cmd))
                        {
                            DataTable dt = new DataTable();
                            DataTable errorItemDt = null;
                            using (DataSet ds = new DataSet())
                            {
                                adapter.Fill(ds);
                                if (ds.Tables.Count > 0)
                                {
                                    dt = ds.Tables[0];
                                    result.Add(dt);
                                }

                                if (ds.Tables.Count > 1)
                                {
                                    errorItemDt = ds.Tables[1];
                                }

                                // Conflict rows are handled as in the single-document overload and
                                // go into the same caller list across all documents.
                                if (errorItemDt != null)
                                {
                                    if (errorItemDt.Columns.Contains("INTERNAL_BARCODE") &&
                                        errorItemDt.Columns.Contains("NAME"))
                                    {
                                        foreach (DataRow row in errorItemDt.Rows)
                                        {
                                            var item = new INVENTORY_VED_ITEM();
                                            item.GOODS_NAME = row["NAME"] as string;
                                            item.INTERNAL_BARCODE = row["INTERNAL_BARCODE"] as string;
                                            errorInventoryVedItems.Add(item);
                                            var errorDescription =
                                                $@"Для данного ШК {item.INTERNAL_BARCODE} существует еще партия ({item.GOODS_NAME})";
                                            this.Log.Info(errorDescription);
                                        }
                                    }

                                    errorItemDt.Dispose();
                                    errorItemDt = null;
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Получить данные о товарах
        /// </summary>
        /// <param name="doc">Данные в формате XML</param>
        /// <returns>Таблица, содержащая данные о товарах</returns>
        public DataTable GetInventoryGoods(XmlDocument doc)
        {
            // Fills a DataTable straight from USP_GET_INVENTORY_GOODS with the XML input. When the
            // procedure returns no result set, the table comes back empty.
            var dt = new DataTable();
            {
                using (var conn = new SqlConnection(this.bl.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SqlCommand("USP_GET_INVENTORY_GOODS", conn))
                    {
                        cmd.Parameters.Add("@XMLDATA", SqlDbType.NText).Value = doc.InnerXml;

                        cmd.CommandType = CommandType.StoredProcedure;
                        using (var adapter = new SqlDataAdapter(cmd))
                        {
                            adapter.Fill(dt);
                        }
                    }
                }

                return dt;
            }
        }

        /// <summary>
        /// Получить список идентификаторов лотов по внешнему штрихкоду
        /// </summary>
        /// <param name="barcode">Внешний штрихкод, по которому будет происходить поиск</param>
        /// <param name="idStore">Идентификатор склада</param>
        /// <param name="idStorePlace">Идентификатор ячейки</param>
        /// <returns>Список идентификаторов</returns>
        public IList<Guid> GetLotIdsByExternalBarcode(string barcode, long idStore, Guid? idStorePlace)
        {
            using (var conn = new SqlConnection(this.bl.ConnectionString))
            {
                // Dapper query. It first gathers the store's lots for the barcode's goods that
                // have a non-negative remainder and a last operation date. If any of them has a
                // positive remainder, all of those ids are returned. Otherwise only the lot with
                // the latest date is returned, or nothing. Example: remainders 0, 3 and 5 give two
                // ids; remainders 0 and 0 give one id. A null store place matches every place.
                return conn.Query<Guid>(@"
SELECT
    l.ID_LOT_GLOBAL AS Id,
    l.QUANTITY_REM AS Quantity,
    l.MAX_DATE_OP AS Date
INTO #Temp
FROM
    dbo.BAR_CODE b
    JOIN dbo.LOT l ON l.ID_GOODS = b.ID_GOODS
WHERE
    l.QUANTITY_REM >= 0 AND
    l.MAX_DATE_OP IS NOT NULL AND
    b.DATE_DELETED IS NULL AND b.CODE = @barcode AND
    l.ID_STORE = @IdStore AND
    (@idStorePlace IS NULL OR l.ID_STORE_PLACE = @idStorePlace)

IF (EXISTS(SELECT 1 FROM #Temp WHERE Quantity > 0))
    SELECT Id FROM #Temp WHERE Quantity > 0
ELSE
    SELECT TOP(1) Id FROM #Temp ORDER BY Date DESC",
                    new { barcode, idStore, idStorePlace },
                    commandTimeout: 600).ToList();
            }
        }

        /// <summary>
        /// Получить данные о айтемах из ЭС
        /// </summary>
        /// <param name="esGuid">Идентификатор ЭС</param>
        /// <param name="storeId">Ид склада</param>
        /// <param name="isLot">1 - только товары по складу</param>
        /// <returns></returns>
        public DataTable GetEsValues(Guid esGuid, long storeId, bool isLot)
        {
            // isLot is sent as bit 1 or 0. Setting CommandType after the adapter is built still
            // takes effect, because the adapter holds this same command.
            using (var conn = new SqlConnection(this.bl.ConnectionString))
            {
                using (var cmd = new SqlCommandEx("USP_INVENTORY_VED_ITEM_GET_ES_VALUES", conn))
                {
                    cmd.AddParameterIn("@GUID_ES", SqlDbType.UniqueIdentifier, esGuid);
                    cmd.AddParameterIn("@ID_STORE", SqlDbType.BigInt, storeId);
                    cmd.AddParameterIn("@LOT", SqlDbType.Bit, isLot ? 1 : 0);
                    using (var adapter = new SqlDataAdapter(cmd.SqlCommand))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        var ds = new DataSet();
                        conn.Open();
                        adapter.Fill(ds);
                        // Returns null when the procedure returns no result set; otherwise it
                        // returns the first table.
                        if (ds.Tables.Count < 1)
                        {
                            return null;
                        }
                        
                        return ds.Tables[0];
                        
                    }
                }
            }
        }

        /// <summary>
        /// Создание товаров в справочнике по ЭС Это можно делать и одним запросом, но компоновка очень сложная
        /// </summary>
        /// <param name="esGuids">Группа гуидов ЭС</param>
        public void CreateGoodsByEs(Guid[] esGuids)
        {
            // Adds one GUID_ES node for each guid, empty guids included.
            var doc = new XmlDocument();

            var mainNode = Utils.AddNode(doc, "XML");
            
            // Returns without any database call only when the array is non-null and every guid is
            // Guid.Empty; an empty array counts too. A null array still calls the procedure with
            // just the XML root.
            if (esGuids != null)
            {
                bool isEmpty = true;
                foreach (Guid esGuid in esGuids)
                {
                    if (esGuid != Guid.Empty)
                    {
                        isEmpty = false;
                    }
                    Utils.AddNode(mainNode, "GUID_ES", esGuid);
                }

                if (isEmpty)
                {
                    return;
                }
            }
            using (var conn = new SqlConnection(this.bl.ConnectionString))
            {
                using (var cmd = new SqlCommandEx("USP_CREATE_GOODS_BY_ES", conn))
                {
                    cmd.AddParameterIn("@XML_DATA", SqlDbType.NText, doc.InnerXml);
                    // @MESSAGE is an input-output NVarChar(4000) that starts as DBNull and is read
                    // back after the call.
                    cmd.AddParameterIO("@MESSAGE", SqlDbType.NVarChar, 4000, DBNull.Value);
                    cmd.CommandType = CommandType.StoredProcedure;
                    conn.Open();
                    cmd.ExecuteNonQuery();
                    var msg = Utils.GetString(cmd.Parameters["@MESSAGE"].Value);

                    // A non-blank message from the procedure is shown in a modal WinForms message
                    // box with a single OK button.
                    if (msg != null && msg.Trim() != string.Empty)
                    {
                        System.Windows.Forms.MessageBox.Show(msg, "Сообщение", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    }
                }
            }
        }

        /// <summary>
        /// Загрузка данных в модель элемента инвентаризации для штрихкодов из справочника товаров и КИЗов
        /// </summary>
        /// <param name="list">Список передаваемых элементов</param>
        public void InitCodeSTUAndBarcode(List<INVENTORY_VED_ITEM> list)
        {
            // Sends each item's global id, goods, scaling ratio and prices. RETAIL_PRICE_VAT goes
            // out under the PRICE_SAL node name.
            var doc = new XmlDocument();
            var mainNode = Utils.AddNode(doc, "XML");

            foreach (var item in list)
            {
                var fileNode = Utils.AddNode(mainNode, "ITEM");
                Utils.AddNode(fileNode, "ID_INVENTORY_VED_ITEM_GLOBAL", item.ID_INVENTORY_VED_ITEM_GLOBAL);
                Utils.AddNode(fileNode, "ID_GOODS", item.ID_GOODS);
                Utils.AddNode(fileNode, "ID_SCALING_RATIO", item.ID_SCALING_RATIO);
                Utils.AddNode(fileNode, "PRICE_SAL", item.RETAIL_PRICE_VAT);
                Utils.AddNode(fileNode, "PRICE_SUP", item.PRICE_SUP);
            }

            using (var conn = new SqlConnection(this.bl.ConnectionString))
            using (var loadCmd = new SqlCommand("USP_GET_INVENTORY_ITEM_DATA", conn))
            {
                loadCmd.Parameters.Add("@XML_DATA", SqlDbType.NText).Value = doc.InnerXml;

                loadCmd.CommandType = CommandType.StoredProcedure;
                using (var loadCmdAdapter = new SqlDataAdapter(loadCmd))
                using (var ds = new DataSet())
                {
                    loadCmdAdapter.Fill(ds);

                    // No result set at all is treated as an error; an empty first table just
                    // leaves every item unchanged.
                    if (ds.Tables.Count == 0)
                    {
                        throw new Exception("Ошибка при получении данных кодов СТУ и Штрихкодов");
                    }

                    // Rows are keyed by item global id. Rows with an empty id are skipped, and for
                    // duplicate ids the last row wins.
                    var dictionaryTable = new Dictionary<Guid, DataRow>();
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        var fileId = Utils.GetGuid(row["ID_INVENTORY_VED_ITEM_GLOBAL"]);
                        if (fileId != Guid.Empty)
                        {
                            dictionaryTable[fileId] = row;
                        }
                    }

                    // Items with no matching row, including any with an empty global id, keep
                    // their previous BARCODE, CODE_1C and ERROR values.
                    foreach (var item in list)
                    {
                        if (dictionaryTable.ContainsKey(item.ID_INVENTORY_VED_ITEM_GLOBAL))
                        {
                            item.BARCODE = Utils.GetString(dictionaryTable[item.ID_INVENTORY_VED_ITEM_GLOBAL]["BARCODE"]);
                            item.CODE_1C = Utils.GetString(dictionaryTable[item.ID_INVENTORY_VED_ITEM_GLOBAL]["CODE_1C"]);

                            item.ERROR = Utils.GetInt(dictionaryTable[item.ID_INVENTORY_VED_ITEM_GLOBAL]["ERROR"]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Загрузка лотов по КИЗ
        /// </summary>
        /// <param name="idStore">Код склада</param>
        /// <param name="gtinSgtinList">Список SGTIN</param>
        /// <param name="idTable">Код таблицы</param>
        /// <returns>Список моделей</returns>
        public List<KizLot> LoadKizLot(long idStore, List<string> gtinSgtinList, long? idTable = null)
        {
            // XML holds the store, an optional table id and one GTIN_SGTIN node for each string;
            // only the first result table is mapped to KizLot.
            var xml = new XmlDocument();
            var node = Utils.AddNode(xml, "XML");
            Utils.AddNode(node, "ID_STORE", idStore);
            // ID_TABLE is left out of the XML when idTable is null.
            if (idTable != null)
            {
                Utils.AddNode(node, "ID_TABLE", idTable.Value);
            }

            foreach (var gtin in gtinSgtinList)
            {
                Utils.AddNode(node, "GTIN_SGTIN", gtin);
            }

            var result = new List<KizLot>();

            using (var ds = new DataSet())
            {
                using (var conn = new SqlConnection(this.bl.ConnectionString))
                using (var itemCmd = new SqlCommandEx("USP_KIZ_LOT_LOAD_EX", conn))
                {
                    itemCmd.CommandType = CommandType.StoredProcedure;
                    itemCmd.Parameters.Add(new SqlParameter("@XML_DATA", SqlDbType.NText)).Value = xml.InnerXml;
                    using (var adapter = new SqlDataAdapter(itemCmd.SqlCommand))
                    {
                        adapter.Fill(ds);
                        result.AddRange(this.loaderKizLot.GetList(ds.Tables[0]));
                    }
                }
            }

            return result;
        }

        #endregion Методы для бизнес объекта

        #region Logging Methods

        /// <summary>
        /// Получить логгер
        /// </summary>
        public Logger Log
        {
            // Creates the NLog logger for the current class on first access and stores it in a
            // static field, so every instance shares it.
            get
            {
                return _logger
                       ?? (_logger = NLog.LogManager.GetCurrentClassLogger());
            }
        }
        private static Logger _logger;

        #endregion Logging Methods
    }
}
