/*
 * Data access for write-off acts and their lines, built on stored procedures and direct queries
 * against the database. Loading fills act and item objects from the result tables and attaches
 * marking codes from an extra table when one is returned. Saving and the robot clear step pass the
 * act and its items as one XML document. Posting, unposting, deletion and restore execute a
 * procedure by the act's global id and discard any rows it returns. Other methods destroy or
 * cancel marking codes, check a destruction contractor, read two lookup tables by id, and build
 * write-off lines for a whole store.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.ActDeduction.Client.DeductionReason.BusinessObject;
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.ActDeduction.Client.NEW.Client;
using ralraRex.CommonEx.Base.BlUtils;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Gardelia;
using ralraRex.StockRobot;
using System.Xml;

namespace ralraRex.ActDeduction.Client.NEW.Server
{
	/// <summary>
	/// Класс для работы с документами акту списания
	/// </summary>
    public class ACT_DEDUCTION_BL
    {
		#region Поля

        /// <summary>
        /// Source of the connection string and of the Execute calls that run procedure text and
        /// return a DataSet.
        /// </summary>
        private readonly DataService_BL bl;
        /// <summary>
        /// Map result-table rows onto act headers and act lines by property.
        /// </summary>
        private readonly SqlLoader<ACT_DEDUCTION> loader;
        private readonly SqlLoader<ACT_DEDUCTION_ITEM> itemsLoader;

		#endregion


		#region Конструкторы

        /// <summary>
        /// Создает экземпляр класса.
        /// </summary>
        public ACT_DEDUCTION_BL()
        {
            bl = new DataService_BL();
            loader = new SqlLoader<ACT_DEDUCTION>();
            itemsLoader = new SqlLoader<ACT_DEDUCTION_ITEM>();
        }
		#endregion


		#region Методы

        /// <summary>
        /// Загружает акт списания
        /// </summary>
        /// <param name="idGlobal">идентификатор в документе</param>
        /// <param name="isCopy">Является ли документ копией</param>
        /// <returns></returns>
        public ACT_DEDUCTION Load(Guid idGlobal, bool isCopy)
        {
            // The procedure returns the header first, then the lines, then optionally a table of
            // marking codes for those lines.
            using (DataSet ds = bl.Execute("USP_ACT_DEDUCTION_LOAD_NEW " + BlUtils.GuidToString(idGlobal) + ", " + BlUtils.Bool2String(isCopy)))
            {
                // Any row count other than exactly one header row is treated as not found and
                // gives null.
                if(ds.Tables.Count == 0 || ds.Tables[0].Rows.Count != 1)
                    return null;

                ACT_DEDUCTION res = loader.GetList(ds.Tables[0])[0];
                List<ACT_DEDUCTION_ITEM> items = itemsLoader.GetList(ds.Tables[1]);
                res.Items.AddRange(items);

                // Marking codes are allocated to the lines only when a third table came back;
                // otherwise null is passed.
                GTINUtilsEx.AllocKiz(Kz.Ext, items, ds.Tables.Count > 2 ? ds.Tables[2] : null);

                return res;
            }
        }

        /// <summary>
        /// Сохраняет Акт списания
        /// </summary>
        /// <param name="item">Объект для сохранения</param>
        public void Save(ACT_DEDUCTION item)
        {
            // This check runs before any XML is built or sent, so an opened inventory session is
            // looked for before saving.
            InventorySessionLock.CheckExistsOpenedInventorySession();

            XmlDocument doc = new XmlDocument();
            // The XML root carries the act's own fields, and each line goes into a child ITEM
            // element under it.
            XmlNode xItem = doc.AddNode("XML");
            item.ToXml(xItem);
            foreach (ACT_DEDUCTION_ITEM act in item.Items)
            {
                XmlNode xAct = xItem.AddNode("ITEM");
                act.ToXml(xAct);
            }

            using (SqlConnection cnn = new SqlConnection(bl.ConnectionString))
            using (SqlCommandEx cmd = new SqlCommandEx(@"USP_ACT_DEDUCTION_SAVE_NEW", cnn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier)).Value = item.ID_ACT_DEDUCTION_GLOBAL;
                // The current user is recorded as the modifier of the saved act.
                cmd.Parameters.Add(new SqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier)).Value = SecurityContextEx.USER_GUID;
                cmd.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.NText)).Value = doc.InnerXml;
                cnn.Open();
                cmd.ExecuteNonQuery();
            }
        }
        
        /// <summary>
        /// Удаляет КИЗ из БД
        /// </summary>
        /// <param name="actDeductionId"></param>
        public void KizDestruction(Guid actDeductionId)
        {
            using (SqlConnection cnn = new SqlConnection(bl.ConnectionString))
            using (SqlCommandEx cmd = new SqlCommandEx("USP_KIZ_DOCUMENT_ACT_DEDUCTION_DESTRUCTION", cnn))
            {
                // The marking-code document id is passed as DBNull, so the procedure works only
                // from the act id.
                cmd.AddParameterIn("@ID_KIZ_DOC_GLOBAL", SqlDbType.UniqueIdentifier, DBNull.Value);
                cmd.AddParameterIn("@ID_DOCUMENT", SqlDbType.UniqueIdentifier, actDeductionId);
                cmd.CommandType = CommandType.StoredProcedure;
                cnn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Загружает позиции акта списания
        /// </summary>
        /// <param name="templates">Шаблоны, по которым загрузить акты списания</param>
        /// <returns></returns>
        public List<ACT_DEDUCTION_ITEM> LoadItems(List<Template> templates)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode xml = xmlDoc.AddNode("XML");

            // Every template is serialized into the same XML root, so a single procedure call
            // loads lines for all templates.
            foreach (Template item in templates)
            {
                item.ToXml(xml);
            }

            List<ACT_DEDUCTION_ITEM> actDeductionItems = new List<ACT_DEDUCTION_ITEM>();

            using (DataSet ds = new DataSet())
            {
                using (SqlConnection con = new SqlConnection(bl.ConnectionString))
                using (SqlCommandEx cmd = new SqlCommandEx("USP_ACT_DEDUCTION_ITEM_LOAD_PARAMS", con))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@XMLPARAM", SqlDbType.NText)).Value = xmlDoc.InnerXml;

                    using (SqlDataAdapter da = new SqlDataAdapter(cmd.SqlCommand))
                    {
                        da.Fill(ds);

                        List<ACT_DEDUCTION_ITEM> addActDeductionItems = itemsLoader.GetList(ds.Tables[0]);
                        actDeductionItems.AddRange(addActDeductionItems);

                        // As in Load, marking codes are attached only when a second result table
                        // exists.
                        GTINUtilsEx.AllocKiz(Kz.Ext, addActDeductionItems, ds.Tables.Count > 1 ? ds.Tables[1] : null);
                    }
                }
            }

            return actDeductionItems;
        }

        /// <summary>
        /// Проводит акт списания
        /// </summary>
        /// <param name="item">Объект для проведения</param>
        public void Proc(DataRowItem item)
        {
            // Posting is recorded under the current user; the returned DataSet is only disposed.
            using (DataSet ds = bl.Execute("EXEC USP_ACT_DEDUCTION_PROC " + BlUtils.GuidToString(item.Guid) + ", " + BlUtils.GuidToString(SecurityContextEx.USER_GUID)))
            {
            }
        }

        /// <summary>
        /// Снимает проведение с акта списания
        /// </summary>
        /// <param name="item">Объект для проведения</param>
        public void UnProc(DataRowItem item)
        {
            // Mirrors Proc: the same act id and user id go to the unpost procedure.
            using (DataSet ds = bl.Execute("EXEC USP_ACT_DEDUCTION_UNPROC " + BlUtils.GuidToString(item.Guid) + ", " + BlUtils.GuidToString(SecurityContextEx.USER_GUID)))
            {
            }
        }

        /// <summary>
        /// Удаляет акт расхода
        /// </summary>
        /// <param name="item">акт расхода</param>
        public void Delete(DataRowItem item)
        {
            using (DataSet ds = bl.Execute("EXEC USP_ACT_DEDUCTION_DEL " + BlUtils.GuidToString(item.Guid)))
            {
            }
        }

        /// <summary>
        /// Восстанавливает акт расхода
        /// </summary>
        /// <param name="item">акт расхода</param>
        public void Restore(DataRowItem item)
        {
            using (DataSet ds = bl.Execute("EXEC USP_ACT_DEDUCTION_RESTORE " + BlUtils.GuidToString(item.Guid)))
            {
            }
        }

        /// <summary>
        /// Отменяет загрузку в робота
        /// </summary>
        /// <param name="items">Товары</param>
        /// <param name="actDeduction">актд расхода</param>
        public void ClearUnloadItems(ValidatableList<ACT_DEDUCTION_ITEM> items, ACT_DEDUCTION actDeduction)
        {
            XmlDocument xmlStock = new XmlDocument();
            XmlNode xmlStockItem = xmlStock.AddNode("XML", null);
            XmlNode xmlStockItems = xmlStockItem.AddNode("ITEMS", null);

            // Each line goes into its own ITEM element under XML/ITEMS, with the robot's requester
            // number added as ID_CASH_REGISTER.
            foreach (ACT_DEDUCTION_ITEM item in items)
            {
                XmlNode xmlRowNode = xmlStockItems.AddNode("ITEM", null);
                item.ToXml(xmlRowNode);
                xmlRowNode.AddNode("ID_CASH_REGISTER", RobotManager.Instance.RequesterNumber);
            }

            // The robot manager gets the whole XML together with the act's global id.
            RobotManager.Instance.ClearUnloadItems(xmlStock, actDeduction.ID_ACT_DEDUCTION_GLOBAL);
        }

        /// <summary>
        /// Загружает тип уничтожения
        /// </summary>
        /// <param name="id">Идентификатор</param>
        /// <returns></returns>
        public KizDestructionType LoadKizDestructionType(long id)
        {
            // The id is sent as a parameter, and TOP 1 limits the result to at most one row.
            using (
                SqlDbCommand lda = CustomDataService.ExecText("SELECT TOP 1 * FROM MV_KIZ_DESTRUCTION_TYPE WHERE ID = @ID",
                                                              CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.BigInt, id)))
            {
                List<KizDestructionType> res = lda.AsCustomDataServiceReader<GenericCollectionDataLoader<KizDestructionType>>().Collection;
                // Null when no row matches the id.
                return res.Count == 1 ? res[0] : null;
            }
        }

        /// <summary>
        /// Загружает способ уничтожения
        /// </summary>
        /// <param name="id">Идентификатор</param>
        /// <returns></returns>
        public KizDestructionMethod LoadKizDestructionMethod(long id)
        {
            // Same pattern as LoadKizDestructionType, against the destruction-method view.
            using (
                SqlDbCommand lda = CustomDataService.ExecText("SELECT TOP 1 * FROM MV_KIZ_DESTRUCTION_METHOD WHERE ID = @ID",
                                                              CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.BigInt, id)))
            {
                List<KizDestructionMethod> res = lda.AsCustomDataServiceReader<GenericCollectionDataLoader<KizDestructionMethod>>().Collection;
                return res.Count == 1 ? res[0] : null;
            }
        }

        /// <summary>
        /// Снимает регистрацию в ИС МПТ
        /// </summary>
        /// <param name="actDeductionId">Идентификатор акта списания</param>
        /// <param name="reason">Причина списания</param>
        /// <returns>Id созданной заявки снятие регистрации в ИС МПТ</returns>
        public Guid KizCancel(Guid actDeductionId, string reason)
        {
            using (SqlConnection cnn = new SqlConnection(bl.ConnectionString))
            using (SqlCommand cmd = new SqlCommand("USP_ACT_DEDUCTION_KIZ_CANCEL", cnn))
            {
                // The procedure writes the id of the cancel request it creates into this output
                // parameter.
                SqlParameter prm1 = new SqlParameter("@ID_KIZ_CANCEL_GLOBAL", SqlDbType.UniqueIdentifier)
                                    {
                                        Direction = ParameterDirection.Output
                                    };
                cmd.Parameters.Add("@ID_MODIFIER", SqlDbType.UniqueIdentifier).Value = SecurityContextEx.USER_GUID;
                cmd.Parameters.Add("@ID_ACT_DEDUCTION_GLOBAL", SqlDbType.UniqueIdentifier).Value = actDeductionId;
                cmd.Parameters.Add("@KIZ_CANCEL_REASON", SqlDbType.NVarChar).Value = reason;
                cmd.Parameters.Add(prm1);
                cmd.CommandType = CommandType.StoredProcedure;
                cnn.Open();
                cmd.ExecuteNonQuery();

                // Guid.Empty is returned when the procedure leaves the output as NULL.
                return (prm1.Value != DBNull.Value) ? prm1.Value.GetGuid() : Guid.Empty;
            }
        }

        /// <summary>
        /// Проверяет контрагент который проставился при акте списания
        /// </summary>
        public string CheckDestructionContractor(Guid contractorId)
        {
            using (SqlConnection cnn = new SqlConnection(bl.ConnectionString))
            using (SqlCommand cmd = new SqlCommand("USP_KIZ_CHECK_ACT_DEDUCTION_DESTRUCTION_CONTRACTOR", cnn))
            {
                // Output message of up to 4000 characters; null is returned when the procedure
                // sets none.
                SqlParameter prm1 = new SqlParameter("@MSG", SqlDbType.NVarChar, 4000)
                                    {
                                        Direction = ParameterDirection.Output
                                    };
                cmd.Parameters.Add("@ID_CONTRACTOR_GLOBAL", SqlDbType.UniqueIdentifier).Value = contractorId;
                cmd.Parameters.Add(prm1);
                cmd.CommandType = CommandType.StoredProcedure;
                cnn.Open();
                cmd.ExecuteNonQuery();

                return (prm1.Value != DBNull.Value) ? prm1.Value.GetString() : null;
            }
        }

        /// <summary>
        /// Автоформирование позиций списания по модели
        /// </summary>
        /// <param name="idStore">Склад</param>
        /// <param name="idGlobal">Объект списания</param>
        /// <returns>Позиции списания</returns>
        public List<ACT_DEDUCTION_ITEM> GenerateDeductionItemsByStore(long idStore, Guid idGlobal)
        {
            SqlLoader<ACT_DEDUCTION_ITEM> loader = new SqlLoader<ACT_DEDUCTION_ITEM>();
            SqlLoader<KizDataItem> kizLoader = new SqlLoader<KizDataItem>();

            // The store id is written in as a number and the object id as a quoted string.
            using (DataSet ds = bl.Execute(String.Format("EXEC USP_GENERATE_INVOICE_OUT_ITEMS_BY_STORE {0}, '{1}'", idStore, idGlobal)))
            {
                // No result tables gives an empty list rather than null.
                if (ds.Tables.Count == 0)
                    return new List<ACT_DEDUCTION_ITEM>();

                List<ACT_DEDUCTION_ITEM> res = loader.GetList(ds.Tables[0]);
                List<KizDataItem> kiz = kizLoader.GetList(ds.Tables[1]);

                //Собираем КИЗ для строк расхода.
                foreach (KizDataItem kdi in kiz)
                {
                    // Each column holds comma-joined values that line up by position. For example,
                    // SGTINS "s1,s2", GTINS "g1,g2", BARCODES "b1,b2" and two guids give two
                    // KizItems, each with QUANTITY 1.
                    string[] gtins = kdi.GTINS.Split(',');
                    string[] sgtins = kdi.SGTINS.Split(',');
                    string[] barcodes = kdi.BARCODES.Split(',');
                    string[] guids = kdi.ID_KIZ_GLOBAL.Split(',');
                    List<KizItem> list = new List<KizItem>();
                    // The loop runs over the SGTIN count, so the other three lists must have at
                    // least as many entries.
                    for (int i = 0; i < sgtins.Length; i++)
                    {
                        list.Add(new KizItem
                                 {
                                     BARCODE = barcodes[i],
                                     GTIN = gtins[i],
                                     SGTIN = sgtins[i],
                                     QUANTITY = 1,
                                     ID_DOCUMENT_ITEM_ADD = kdi.ID_DOCUMENT_ITEM_ADD,
                                     ID_KIZ_GLOBAL = Guid.Parse(guids[i])
                                 });
                    }

                    // Find returns the first line with the same ID_DOCUMENT_ITEM_ADD, and the
                    // codes are appended to that line.
                    ACT_DEDUCTION_ITEM aadi = res.Find(x => x.ID_DOCUMENT_ITEM_ADD == kdi.ID_DOCUMENT_ITEM_ADD);
                    aadi.Kiz.AddRange(list);
                }

                return res;
            }
        }

        /// <summary>
        /// Shape of one row of the second result table: one source item line and all its marking
        /// codes as comma-joined lists.
        /// </summary>
        private class KizDataItem
        {
            public Guid ID_DOCUMENT_ITEM_ADD { get; set; }
            public string GTINS { get; set; }
            public string SGTINS { get; set; }
            public string BARCODES { get; set; }
            public string ID_KIZ_GLOBAL { get; set; }
        }

		#endregion
    }
}
