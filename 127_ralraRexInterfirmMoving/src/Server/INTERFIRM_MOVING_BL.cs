using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Xml;
using Dapper;
using ralraRex.Client.Core.TCD;
using ralraRex.Dictionary.Client.Contractor.Actions;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.InterfirmMoving.Server
{
    /// <summary>
    /// Бизнес-логика перемещения товаров между юр. лицами: загрузка, сохранение, пометка на
    /// удаление, проведение и строки из партий, документов-оснований, ТСД, заявок и договоров.
    /// </summary>
    public class INTERFIRM_MOVING_BL
    {
        DataService_BL dataService;

        public INTERFIRM_MOVING_BL()
        {
            dataService = new DataService_BL();
        }

        private static bool? _kizInterfirmMovingWithoutScanSysOption;
        private static bool? _kizInterfirmMovingAcceptanceActAsInvoiceSysOption;

        /// <summary>
        /// Опция ИС МАРКИРОВКА: перемещение между юр. лицами без 2-х мерного сканирования (читается один раз).
        /// </summary>
        public static bool KizInterfirmMovingWithoutScanSysOption
        {
            get
            {
                if (_kizInterfirmMovingWithoutScanSysOption == null)
                    _kizInterfirmMovingWithoutScanSysOption = GetBoolSysOption("DBO.FN_SO_KIZ_INTERFIRM_MOVING_WITHOUT_SCAN()");
                return _kizInterfirmMovingWithoutScanSysOption.Value;
            }
        }

        /// <summary>
        /// Опция ИС МАРКИРОВКА: акт приема-передачи между юр. лицами принимается как приходная накладная
        /// (читается один раз, до вызова ResetKizInterfirmMovingAcceptanceActAsInvoiceSysOption).
        /// </summary>
        public static bool KizInterfirmMovingAcceptanceActAsInvoiceSysOption
        {
            get
            {
                if (_kizInterfirmMovingAcceptanceActAsInvoiceSysOption == null)
                    _kizInterfirmMovingAcceptanceActAsInvoiceSysOption = GetBoolSysOption("DBO.FN_SO_KIZ_INTERFIRM_MOVING_ACCEPTANCE_ACT_AS_INVOICE()");
                return _kizInterfirmMovingAcceptanceActAsInvoiceSysOption.Value;
            }
        }

        /// <summary>
        /// Сбрасывает прочитанное значение опции: следующее обращение читает её из базы заново.
        /// </summary>
        public static void ResetKizInterfirmMovingAcceptanceActAsInvoiceSysOption()
        {
            _kizInterfirmMovingAcceptanceActAsInvoiceSysOption = null;
        }

        /// <summary>
        /// Значение функции опции; NULL считается ложью.
        /// </summary>
        private static bool GetBoolSysOption(string function)
        {
            using (DbCommand cmd = CustomDataService.ExecText("SELECT " + function))
            {
                object value = cmd.AsScalar();
                return value != null && value != DBNull.Value && Convert.ToBoolean(value);
            }
        }

        /// <summary>
        /// Истина, когда склады отправителя и получателя принадлежат разным контрагентам (так, как
        /// ждёт проверка InvalidStoreClientValidationError); ненайденный склад даёт ложь.
        /// </summary>
        public bool IsEqualsClientOnStoreSourceAndDestination(INTERFIRM_MOVING obj)
        {
            using (DbCommand cmd = CustomDataService.ExecText(@"
        SELECT CASE WHEN SF.ID_CONTRACTOR <> ST.ID_CONTRACTOR THEN 1 ELSE 0 END
        FROM STORE SF, STORE ST
        WHERE SF.ID_STORE = @ID_STORE_FROM AND ST.ID_STORE = @ID_STORE_TO",
                CustomDataService.CreateSqlParameter("@ID_STORE_FROM", SqlDbType.BigInt, obj.ID_STORE_FROM_MAIN),
                CustomDataService.CreateSqlParameter("@ID_STORE_TO", SqlDbType.BigInt, obj.ID_STORE_TO_MAIN)))
            {
                return Utils.GetLong(cmd.AsScalar()) == 1;
            }
        }

        /// <summary>
        /// Истина, когда у складов один тип (комиссионный склад перемещает только на комиссионный).
        /// </summary>
        public bool IsEqualsStoreTypes(long idStoreFrom, long idStoreTo)
        {
            using (DbCommand cmd = CustomDataService.ExecText(@"
        SELECT CASE WHEN ISNULL(SF.ID_STORE_TYPE_GLOBAL, '00000000-0000-0000-0000-000000000000')
                       = ISNULL(ST.ID_STORE_TYPE_GLOBAL, '00000000-0000-0000-0000-000000000000') THEN 1 ELSE 0 END
        FROM STORE SF, STORE ST
        WHERE SF.ID_STORE = @ID_STORE_FROM AND ST.ID_STORE = @ID_STORE_TO",
                CustomDataService.CreateSqlParameter("@ID_STORE_FROM", SqlDbType.BigInt, idStoreFrom),
                CustomDataService.CreateSqlParameter("@ID_STORE_TO", SqlDbType.BigInt, idStoreTo)))
            {
                return Utils.GetLong(cmd.AsScalar()) == 1;
            }
        }

        /// <summary>
        /// Загружает перемещение с его строками: таблица 0 — заголовок, таблица 1 — строки.
        /// </summary>
        public INTERFIRM_MOVING Load(Guid id, bool viewOnly)
        {
            DataSet dataSet = CustomDataService.ExecStoredProc("USP_INTERFIRM_MOVING_LOAD",
                CustomDataService.CreateSqlParameter("@ID_INTERFIRM_MOVING_GLOBAL", SqlDbType.UniqueIdentifier, id),
                CustomDataService.CreateSqlParameter("@VIEW_ONLY", SqlDbType.Bit, viewOnly)).AsDataSet();
            INTERFIRM_MOVING item = new SqlLoaderEx<INTERFIRM_MOVING>().LoadItem(dataSet.Tables[0]);
            List<INTERFIRM_MOVING_ITEM> list = new SqlLoaderEx<INTERFIRM_MOVING_ITEM>().GetList(dataSet.Tables[1]);
            item.Items.AddRange(list);
            return item;
        }

        /// <summary>
        /// Помечает перемещение на удаление.
        /// </summary>
        public void Delete(DataRowItem item)
        {
            CustomDataService.ExecStoredProc("USP_INTERFIRM_MOVING_DELETE",
                CustomDataService.CreateSqlParameter("@ID_INTERFIRM_MOVING_GLOBAL", SqlDbType.UniqueIdentifier, item.Guid)).AsNonQuery();
        }

        /// <summary>
        /// Помечает перемещение на удаление в соединении и транзакции вызывающего.
        /// </summary>
        public void Delete(DataRowItem item, SqlConnection connection, SqlTransaction transaction)
        {
            SqlCommand command = new SqlCommand("USP_INTERFIRM_MOVING_DELETE", connection, transaction);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@ID_INTERFIRM_MOVING_GLOBAL", SqlDbType.UniqueIdentifier).Value = item.Guid;
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Сохраняет перемещение со строками одним XML-документом.
        /// </summary>
        public void Save(INTERFIRM_MOVING item)
        {
            using (SqlConnection connection = new SqlConnection(dataService.ConnectionString))
            {
                connection.Open();
                Save(item, connection, null);
            }
        }

        /// <summary>
        /// Сохраняет перемещение в соединении и транзакции вызывающего.
        /// </summary>
        public void Save(INTERFIRM_MOVING item, SqlConnection connection, SqlTransaction transaction)
        {
            XmlDocument xmlDocument = new XmlDocument();
            XmlNode node = Utils.AddNode(xmlDocument, "XML", null);
            XmlNode subNode = Utils.AddNode(node, "INTERFIRM_MOVING", null);
            item.ToXml(subNode);

            SqlCommand command = new SqlCommand("USP_INTERFIRM_MOVING_SAVE", connection, transaction);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@XML_DATA", SqlDbType.NText).Value = xmlDocument.InnerXml;
            command.ExecuteNonQuery();
        }

        #region Операции над документом из списка

        /// <summary>
        /// Проводит перемещение от имени текущего пользователя.
        /// </summary>
        public void Proc(DataRowItem item)
        {
            ExecDocumentProc("USP_INTERFIRM_MOVING_PROC", item);
        }

        /// <summary>
        /// Снимает проведение от имени текущего пользователя.
        /// </summary>
        public void UnProc(DataRowItem item)
        {
            ExecDocumentProc("USP_INTERFIRM_MOVING_UNPROC", item);
        }

        /// <summary>
        /// Снимает пометку на удаление.
        /// </summary>
        public void Restore(DataRowItem item)
        {
            ExecDocumentProc("USP_INTERFIRM_MOVING_RESTORE", item);
        }

        /// <summary>
        /// Отмечает, что товар по перемещению отгружен (GOODS_SENT).
        /// </summary>
        public void GoodsSent(DataRowItem item)
        {
            ExecDocumentProc("USP_INTERFIRM_MOVING_GOODS_SENT", item);
        }

        private static void ExecDocumentProc(string procedure, DataRowItem item)
        {
            using (var cmd = CustomDataService.ExecStoredProc(procedure,
                CustomDataService.CreateSqlParameter("@ID_INTERFIRM_MOVING_GLOBAL", SqlDbType.UniqueIdentifier, item.Guid),
                CustomDataService.CreateSqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.USER_GUID)))
            {
                cmd.AsNonQuery();
            }
        }

        #endregion

        #region Справки

        /// <summary>
        /// Контрагент - собственное юр. лицо (та же функция, что у справочника контрагентов).
        /// </summary>
        public bool IsContractorSelf(long idContractor)
        {
            return ContractorSecurity.IsContractorSelf(idContractor);
        }

        /// <summary>
        /// Склад льготный: один из складов настроек льготного отпуска (как у импорта остатков).
        /// </summary>
        public bool IsLgotaStore(long storeId)
        {
            return new ralraRex.ImportRemains.Server.IMPORT_REMAINS_BL().IsLgotaStore(storeId);
        }

        /// <summary>
        /// Склады контрагента-получателя (кроме excludedStoreId), привязанные к целевой программе
        /// госконтракта хотя бы одной из партий строк; строк нет - список пуст.
        /// </summary>
        public List<long> GetStoresToByLots(IEnumerable<INTERFIRM_MOVING_ITEM> lotItems, long idContractor, long excludedStoreId)
        {
            var idLots = lotItems.Select(i => i.ID_LOT_FROM).Distinct().ToList();
            if (idLots.Count == 0)
                return new List<long>();

            const string sql = @"
        SELECT DISTINCT s.ID_STORE
        FROM dbo.TASK_PROGRAM tp
            JOIN dbo.TASK_PROGRAM_TO_STORE tpts ON tpts.ID_TASK_PROGRAM_GLOBAL = tp.ID_TASK_PROGRAM_GLOBAL
            JOIN dbo.STORE s ON s.ID_STORE_GLOBAL = tpts.ID_STORE_GLOBAL
        WHERE s.ID_CONTRACTOR = @idContractor
            AND s.ID_STORE <> @excludedStoreId
            AND EXISTS (
                SELECT 1
                FROM dbo.GOS_CONTRACT_GOODS gcg
                    JOIN dbo.GOS_CONTRACT gc ON gc.ID_GOS_CONTRACT = gcg.ID_GOS_CONTRACT
                    JOIN dbo.LOT l ON l.ID_GOS_CONTRACT_GOODS = gcg.ID_GOS_CONTRACT_GOODS
                WHERE l.ID_LOT IN @idLots AND gc.ID_TASK_PROGRAM = tp.ID_TASK_PROGRAM_GLOBAL)";
            using (var connection = new SqlConnection(dataService.ConnectionString))
                return connection.Query<long>(sql, new { idContractor, excludedStoreId, idLots }).ToList();
        }

        /// <summary>
        /// Партии склада по данным ТСД (XML документа ТСД), как у внутреннего перемещения.
        /// </summary>
        public DataTable GetMovementLots(XmlDocument doc, long idStore, Guid idStorePlace)
        {
            return new ralraRex.Movement.Server.MOVEMENT_BL().GetMovementLots(doc, idStore, idStorePlace);
        }

        #endregion

        #region Строки

        /// <summary>
        /// Строка перемещения по партии склада-отправителя (количество 0, цены партии); партии нет -
        /// null.
        /// </summary>
        public INTERFIRM_MOVING_ITEM LoadItem(long idLot)
        {
            return LoadItems("USP_INTERFIRM_MOVING_ITEM_LOAD",
                CustomDataService.CreateSqlParameter("@ID_LOT", SqlDbType.BigInt, idLot)).FirstOrDefault();
        }

        /// <summary>
        /// Строки из документа-основания (приходная накладная, счёт-фактура, предложение, производство).
        /// </summary>
        public List<INTERFIRM_MOVING_ITEM> LoadDocItems(Guid idDoc)
        {
            return LoadItems("USP_INTERFIRM_MOVING_ITEMS_FROM_DOC_LOAD",
                CustomDataService.CreateSqlParameter("@ID_DOC_GLOBAL", SqlDbType.UniqueIdentifier, idDoc));
        }

        /// <summary>
        /// Строки по данным ТСД с остатков склада отправителя; резерв самого перемещения не
        /// считается занятым.
        /// </summary>
        public List<INTERFIRM_MOVING_ITEM> LoadStoreAndTCDItems(INTERFIRM_MOVING movement, long idStore, List<TCD_LOT_DATA> tcdDataList)
        {
            return LoadItems("USP_INTERFIRM_MOVING_ITEMS_FROM_TCD_LOAD",
                CustomDataService.CreateSqlParameter("@ID_INTERFIRM_MOVING_GLOBAL", SqlDbType.UniqueIdentifier, movement.ID_INTERFIRM_MOVING_GLOBAL),
                CustomDataService.CreateSqlParameter("@ID_STORE", SqlDbType.BigInt, idStore),
                CustomDataService.CreateSqlParameter("@XMLPARAM", SqlDbType.NText, ObjectXmlSerializer.ToXml(tcdDataList, "TCD").InnerXml));
        }

        /// <summary>
        /// Строки заново по партиям заявки на перемещение (количество - заявленное).
        /// </summary>
        public List<INTERFIRM_MOVING_ITEM> ReLoadItems(Guid idInterfirmMovingGlobal, MOVEMENT_REQUEST request)
        {
            return LoadItems("USP_INTERFIRM_MOVING_ITEMS_FROM_REQUEST_LOAD",
                CustomDataService.CreateSqlParameter("@ID_INTERFIRM_MOVING_GLOBAL", SqlDbType.UniqueIdentifier, idInterfirmMovingGlobal),
                CustomDataService.CreateSqlParameter("@ID_MOVEMENT_REQUEST_GLOBAL", SqlDbType.UniqueIdentifier, request.ID_MOVEMENT_REQUEST_GLOBAL),
                CustomDataService.CreateSqlParameter("@XMLPARAM", SqlDbType.NText, ObjectXmlSerializer.ToXml(request.LotItems, "LOT").InnerXml));
        }

        /// <summary>
        /// Строки договора поставки (товар, количество, выполнено) без учёта этого перемещения.
        /// </summary>
        public List<INTERFIRM_MOVING_CONTRACT_ITEM> GetSupplyContractItems(Guid idContractsGlobal, Guid idInterfirmMovingGlobal)
        {
            using (var cmd = CustomDataService.ExecStoredProc("USP_INTERFIRM_MOVING_SUPPLY_CONTRACT_ITEMS",
                CustomDataService.CreateSqlParameter("@ID_CONTRACTS_GLOBAL", SqlDbType.UniqueIdentifier, idContractsGlobal),
                CustomDataService.CreateSqlParameter("@ID_INTERFIRM_MOVING_GLOBAL", SqlDbType.UniqueIdentifier, idInterfirmMovingGlobal)))
            using (var ds = cmd.AsDataSet())
            {
                return new SqlLoaderEx<INTERFIRM_MOVING_CONTRACT_ITEM>().GetList(ds.Tables[0]);
            }
        }

        /// <summary>
        /// Строки договора поставки и партии склада по его товару: таблица 0 - строки договора,
        /// таблица 1 - строки перемещения (lotItems), таблица 2 - их КИЗ.
        /// </summary>
        public List<INTERFIRM_MOVING_CONTRACT_ITEM> LoadItemsBySupplyContract(Guid idContractsGlobal, long idStore,
            out List<INTERFIRM_MOVING_ITEM> lotItems, Guid idInterfirmMovingGlobal)
        {
            using (var cmd = CustomDataService.ExecStoredProc("USP_INTERFIRM_MOVING_ITEMS_BY_SUPPLY_CONTRACT_LOAD",
                CustomDataService.CreateSqlParameter("@ID_CONTRACTS_GLOBAL", SqlDbType.UniqueIdentifier, idContractsGlobal),
                CustomDataService.CreateSqlParameter("@ID_STORE", SqlDbType.BigInt, idStore),
                CustomDataService.CreateSqlParameter("@ID_INTERFIRM_MOVING_GLOBAL", SqlDbType.UniqueIdentifier, idInterfirmMovingGlobal)))
            using (var ds = cmd.AsDataSet())
            {
                lotItems = ds.Tables.Count > 1 ? new SqlLoaderEx<INTERFIRM_MOVING_ITEM>().GetList(ds.Tables[1]) : new List<INTERFIRM_MOVING_ITEM>();
                Kz.Ext.AllocKiz(lotItems, ds.Tables.Count > 2 ? ds.Tables[2] : null);
                return new SqlLoaderEx<INTERFIRM_MOVING_CONTRACT_ITEM>().GetList(ds.Tables[0]);
            }
        }

        /// <summary>
        /// Строки из результата процедуры: таблица 0 - строки, таблица 1 (если есть) - их КИЗ.
        /// </summary>
        private static List<INTERFIRM_MOVING_ITEM> LoadItems(string procedure, params SqlParameter[] parameters)
        {
            using (var cmd = CustomDataService.ExecStoredProc(procedure, parameters))
            using (var ds = cmd.AsDataSet())
            {
                var items = new SqlLoaderEx<INTERFIRM_MOVING_ITEM>().GetList(ds.Tables[0]);
                Kz.Ext.AllocKiz(items, ds.Tables.Count > 1 ? ds.Tables[1] : null);
                return items;
            }
        }

        #endregion
    }
}
