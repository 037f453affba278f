// Written for the build: the order editing and processing members of INTERNET_ORDER_BL that the order
// editor (FrmInternetOrder), the list's add/edit/cancel/delete/processing actions and the cash register's
// internet-order screens call, and the first commit lacks. The arithmetic of the lines (sums, discount)
// is done here; loading, saving and processing go to the database's procedures with parameters.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.InternetOrder.BusinessLogic
{
    public partial class INTERNET_ORDER_BL
    {
        /// <summary>Код системной опции с типами складов для подбора партий в интернет-заказ.</summary>
        public const string StoreTypesSysOptionCode = "INTERNET_ORDER_LOT_STORE_TYPES";

        #region Редактирование заказа

        /// <summary>
        /// Сохраняет заказ со строками и программами скидок (INTERNET_ORDER_SAVE, данные - XML заказа);
        /// false - сохранять нечего (заказ без идентификатора).
        /// </summary>
        public bool Save(INTERNET_ORDER order)
        {
            if (order == null || order.ID_INTERNET_ORDER_GLOBAL == Guid.Empty)
                return false;
            XmlDocument document = new XmlDocument();
            XmlNode root = Utils.AddNode(document, "XML");
            order.ToXml(root);
            CustomDataService.ExecStoredProc("INTERNET_ORDER_SAVE",
                CustomDataService.CreateSqlParameter("@ID", SqlDbType.UniqueIdentifier, order.ID_INTERNET_ORDER_GLOBAL),
                CustomDataService.CreateNullableSqlParameter("@XML_DATA", SqlDbType.NText, document.InnerXml)).AsNonQuery();
            return true;
        }

        /// <summary>
        /// Уникален ли номер заказа среди других заказов; повтор номера допускается, если это
        /// разрешает системная опция INTERNET_ORDER_ENABLE_DOUBLE_NUMBER_DOC.
        /// </summary>
        public EInternetOrderUnique IsInternetOrderNumberDoc_Unique(INTERNET_ORDER order)
        {
            if (order == null || string.IsNullOrEmpty(order.NUMBER_DOC))
                return EInternetOrderUnique.None;
            object count = CustomDataService.ExecText(@"
SELECT COUNT(*) FROM dbo.INTERNET_ORDER
WHERE NUMBER_DOC = @NUMBER_DOC AND ID_INTERNET_ORDER_GLOBAL <> @ID AND DATE_DELETED IS NULL",
                CustomDataService.CreateSqlParameter("@NUMBER_DOC", SqlDbType.NVarChar, order.NUMBER_DOC),
                CustomDataService.CreateSqlParameter("@ID", SqlDbType.UniqueIdentifier, order.ID_INTERNET_ORDER_GLOBAL)).AsScalar();
            bool doubleEnabled = Utils.GetBool(CommonEx.SysOption.GetValue("INTERNET_ORDER_ENABLE_DOUBLE_NUMBER_DOC"));
            return UniqueByCount(Convert.ToInt32(count), doubleEnabled);
        }

        /// <summary>Уникальность номера по числу других заказов с этим номером.</summary>
        public static EInternetOrderUnique UniqueByCount(int sameNumberCount, bool doubleEnabled)
        {
            if (sameNumberCount <= 0)
                return EInternetOrderUnique.Uniqued;
            return doubleEnabled ? EInternetOrderUnique.NotUniquedEnabled : EInternetOrderUnique.NotUniquedDisabled;
        }

        /// <summary>
        /// Пересчитывает суммы строк: SUM = PRICE * QUANTITY, SUM_DISCOUNT = PRICE_DISCOUNT * QUANTITY
        /// (цена со скидкой; без неё - цена строки), с округлением до копеек.
        /// </summary>
        public void RecalcItems(ref INTERNET_ORDER order)
        {
            if (order == null)
                return;
            foreach (INTERNET_ORDER_ITEM item in order.Items)
            {
                if (item.PRICE_DISCOUNT <= 0)
                    item.PRICE_DISCOUNT = item.PRICE;
                item.SUM = Math.Round(item.PRICE * item.QUANTITY, 2, MidpointRounding.AwayFromZero);
                item.SUM_DISCOUNT = Math.Round(item.PRICE_DISCOUNT * item.QUANTITY, 2, MidpointRounding.AwayFromZero);
            }
        }

        /// <summary>
        /// Скидка заказа для отложенного чека: сумма разниц между суммой строки и её суммой со
        /// скидкой (строка с ценой со скидкой выше цены ничего не даёт).
        /// </summary>
        public decimal CalcDiscount(INTERNET_ORDER order)
        {
            if (order == null)
                return 0m;
            INTERNET_ORDER recalculated = order;
            RecalcItems(ref recalculated);
            return recalculated.Items.Sum(x => Math.Max(x.SUM - x.SUM_DISCOUNT, 0m));
        }

        /// <summary>Применяет к заказу его программы скидок (цены со скидкой строк пишутся в базу).</summary>
        public void PreviewDiscount(INTERNET_ORDER order)
        {
            CustomDataService.ExecStoredProc("INTERNET_ORDER_PREVIEW_DISCOUNT",
                CustomDataService.CreateSqlParameter("@ID_INTERNET_ORDER_GLOBAL", SqlDbType.UniqueIdentifier, order.ID_INTERNET_ORDER_GLOBAL)).AsNonQuery();
        }

        /// <summary>
        /// Типы складов для подбора партий (системная опция INTERNET_ORDER_LOT_STORE_TYPES); пусто,
        /// если опция не задана.
        /// </summary>
        public List<DataRowItem> GetStoreTypesFilterBySysOption()
        {
            return ParseStoreTypes(CommonEx.SysOption.GetValue(StoreTypesSysOptionCode));
        }

        /// <summary>Типы складов из значения опции (XML); пусто при пустом или неверном значении.</summary>
        public static List<DataRowItem> ParseStoreTypes(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return new List<DataRowItem>();
            try
            {
                XmlDocument document = new XmlDocument { XmlResolver = null };
                document.LoadXml(value);
                StoreTypes types = (StoreTypes)ObjectXmlSerializer.FromXml(document, typeof(StoreTypes));
                return types.Types.Where(x => x != null).ToList();
            }
            catch (XmlException)
            {
                return new List<DataRowItem>();
            }
        }

        /// <summary>Значение опции типов складов (так его пишет редактор опции).</summary>
        private class StoreTypes
        {
            private readonly List<DataRowItem> _types = new List<DataRowItem>();

            [XmlProperty("INTERNET_ORDER_LOT_STORE_TYPES")]
            public List<DataRowItem> Types
            {
                get { return _types; }
            }
        }

        /// <summary>Новая строка заказа по партии (товар, цена, остаток и резерв партии); количество 0.</summary>
        public INTERNET_ORDER_ITEM GetItemByLot(INTERNET_ORDER order, Guid idLotGlobal)
        {
            return NewItem(order, "INTERNET_ORDER_ITEM_BY_LOT",
                CustomDataService.CreateSqlParameter("@ID_LOT_GLOBAL", SqlDbType.UniqueIdentifier, idLotGlobal));
        }

        /// <summary>Новая строка заказа по товару (без партии); количество 0.</summary>
        public INTERNET_ORDER_ITEM CreateItemByGoods(INTERNET_ORDER order, long idGoods)
        {
            return NewItem(order, "INTERNET_ORDER_ITEM_BY_GOODS",
                CustomDataService.CreateSqlParameter("@ID_GOODS", SqlDbType.BigInt, idGoods));
        }

        /// <summary>Новая строка заказа по услуге; количество 0.</summary>
        public INTERNET_ORDER_ITEM CreateItemByService(INTERNET_ORDER order, Guid idServiceGlobal)
        {
            return NewItem(order, "INTERNET_ORDER_ITEM_BY_SERVICE",
                CustomDataService.CreateSqlParameter("@ID_SERVICE_GLOBAL", SqlDbType.UniqueIdentifier, idServiceGlobal));
        }

        private INTERNET_ORDER_ITEM NewItem(INTERNET_ORDER order, string procedure, SqlParameter source)
        {
            DataSet ds = CustomDataService.ExecStoredProc(procedure, source,
                CustomDataService.CreateSqlParameter("@ID_INTERNET_ORDER_GLOBAL", SqlDbType.UniqueIdentifier, order.ID_INTERNET_ORDER_GLOBAL)).AsDataSet();
            INTERNET_ORDER_ITEM item = ds.Tables.Count == 0 ? null : new SqlLoader<INTERNET_ORDER_ITEM>().LoadItem(ds.Tables[0]);
            if (item == null)
                throw new InvalidOperationException("Не найдены данные для строки интернет-заказа (" + procedure + ")");
            item.ID_INTERNET_ORDER_ITEM_GLOBAL = Guid.NewGuid();
            item.ID_INTERNET_ORDER_GLOBAL = order.ID_INTERNET_ORDER_GLOBAL;
            item.QUANTITY = 0;
            return item;
        }

        /// <summary>Ошибки предварительной блокировки товара по интернет-заявке заказа.</summary>
        public List<INTERNET_REQUESTE_LOCK_ERROR> GetInternetRequestLockError(Guid idInternetOrderGlobal)
        {
            return LoadList<INTERNET_REQUESTE_LOCK_ERROR>("INTERNET_ORDER_REQUEST_LOCK_ERROR", idInternetOrderGlobal);
        }

        #endregion

        #region Состояния и журнал состояний

        /// <summary>
        /// Удаление заказа; newOrder - заказ так и не был сохранён (резерва у него нет), иначе
        /// снимается и резерв заказа.
        /// </summary>
        public void SetDocState_DELETE(Guid idInternetOrderGlobal, string reason, bool newOrder)
        {
            SetDocState(idInternetOrderGlobal, EDocState.DELETE, reason);
            CustomDataService.ExecText(
                "UPDATE dbo.INTERNET_ORDER SET DATE_DELETED = GETDATE() WHERE ID_INTERNET_ORDER_GLOBAL = @ID_INTERNET_ORDER_GLOBAL",
                CustomDataService.CreateSqlParameter("@ID_INTERNET_ORDER_GLOBAL", SqlDbType.UniqueIdentifier, idInternetOrderGlobal)).AsNonQuery();
            if (!newOrder)
                ReserveDocClear(idInternetOrderGlobal);
        }

        /// <summary>Отмена заказа с причиной (текстом и, если выбрана из справочника, её идентификатором); резерв снимается.</summary>
        public void SetDocState_CANCEL(Guid idInternetOrderGlobal, string reason, Guid? idReasonCancelGlobal)
        {
            SetDocState(idInternetOrderGlobal, EDocState.CANCEL, reason);
            CustomDataService.ExecText(
                "UPDATE dbo.INTERNET_ORDER SET ID_INTERNET_ORDER_REASON_CANCEL_GLOBAL = @ID_REASON WHERE ID_INTERNET_ORDER_GLOBAL = @ID_INTERNET_ORDER_GLOBAL",
                CustomDataService.CreateNullableSqlParameter("@ID_REASON", SqlDbType.UniqueIdentifier,
                    idReasonCancelGlobal == Guid.Empty ? null : idReasonCancelGlobal),
                CustomDataService.CreateSqlParameter("@ID_INTERNET_ORDER_GLOBAL", SqlDbType.UniqueIdentifier, idInternetOrderGlobal)).AsNonQuery();
            ReserveDocClear(idInternetOrderGlobal);
        }

        /// <summary>Отмена заказа с причиной-текстом (без причины из справочника).</summary>
        public void SetDocState_CANCEL(Guid idInternetOrderGlobal, string reason)
        {
            SetDocState_CANCEL(idInternetOrderGlobal, reason, null);
        }

        /// <summary>
        /// Интернет-заказ, по которому пробит чек (документ-основание чека); Guid.Empty - чека нет
        /// или он не по заказу.
        /// </summary>
        public Guid GetInternetOrderByChequeId(Guid idChequeGlobal)
        {
            object id = CustomDataService.ExecText(@"
SELECT C.ID_DOCUMENT_BASE_GLOBAL FROM dbo.CHEQUE C
INNER JOIN dbo.INTERNET_ORDER IO ON IO.ID_INTERNET_ORDER_GLOBAL = C.ID_DOCUMENT_BASE_GLOBAL
WHERE C.ID_CHEQUE_GLOBAL = @ID_CHEQUE_GLOBAL",
                CustomDataService.CreateSqlParameter("@ID_CHEQUE_GLOBAL", SqlDbType.UniqueIdentifier, idChequeGlobal)).AsScalar();
            return id == null || id == DBNull.Value ? Guid.Empty : (Guid)id;
        }

        /// <summary>
        /// Заказ отработан: по нему создаётся отложенный чек со скидкой discount (INTERNET_ORDER_PROC).
        /// </summary>
        public void SetDocState_PROC(Guid idInternetOrderGlobal, decimal discount, string reason)
        {
            CustomDataService.ExecStoredProc("INTERNET_ORDER_PROC",
                CustomDataService.CreateSqlParameter("@ID_INTERNET_ORDER_GLOBAL", SqlDbType.UniqueIdentifier, idInternetOrderGlobal),
                CustomDataService.CreateSqlParameter("@DISCOUNT", SqlDbType.Money, discount)).AsNonQuery();
            SetDocState(idInternetOrderGlobal, EDocState.PROC, reason);
        }

        /// <summary>
        /// Есть ли в журнале состояний заказа запись, подходящая под условие filter (часть условия
        /// WHERE, как её передают действия списка).
        /// </summary>
        public bool IsInternetOrderStatusInLogExisted(Guid idInternetOrderGlobal, string filter)
        {
            object result = CustomDataService.ExecStoredProc("INTERNET_ORDER_STATUS_LOG_EXISTS",
                CustomDataService.CreateSqlParameter("@ID_INTERNET_ORDER_GLOBAL", SqlDbType.UniqueIdentifier, idInternetOrderGlobal),
                CustomDataService.CreateNullableSqlParameter("@FILTER", SqlDbType.NVarChar, filter)).AsScalar();
            return result != null && result != DBNull.Value && Convert.ToBoolean(result);
        }

        /// <summary>Запись о попытке (ошибке) отмены или удаления заказа в журнал его состояний.</summary>
        public void AddLogStatusErrorCancelOrDelete(Guid idInternetOrderGlobal, string documentStateOld, string documentState, string message)
        {
            CustomDataService.ExecText(@"
INSERT INTO dbo.INTERNET_ORDER_STATUS_LOG (ID_INTERNET_ORDER_GLOBAL, DOCUMENT_STATE_OLD, DOCUMENT_STATE, MESSAGE, DATE_CHANGE)
VALUES (@ID_INTERNET_ORDER_GLOBAL, @DOCUMENT_STATE_OLD, @DOCUMENT_STATE, @MESSAGE, GETDATE())",
                CustomDataService.CreateSqlParameter("@ID_INTERNET_ORDER_GLOBAL", SqlDbType.UniqueIdentifier, idInternetOrderGlobal),
                CustomDataService.CreateNullableSqlParameter("@DOCUMENT_STATE_OLD", SqlDbType.VarChar, documentStateOld),
                CustomDataService.CreateNullableSqlParameter("@DOCUMENT_STATE", SqlDbType.VarChar, documentState),
                CustomDataService.CreateNullableSqlParameter("@MESSAGE", SqlDbType.NVarChar, message)).AsNonQuery();
        }

        /// <summary>Причины отмены заказа (справочник INTERNET_ORDER_REASON_CANCEL, неудалённые).</summary>
        public List<INTERNET_ORDER_REASON_CANCEL> GetInternetOrderReasonCancelList()
        {
            DataSet ds = CustomDataService.ExecText(@"
SELECT ID_INTERNET_ORDER_REASON_CANCEL_GLOBAL, NAME FROM dbo.INTERNET_ORDER_REASON_CANCEL
WHERE DATE_DELETED IS NULL ORDER BY NAME").AsDataSet();
            return ds.Tables.Count == 0 ? new List<INTERNET_ORDER_REASON_CANCEL>() : new SqlLoader<INTERNET_ORDER_REASON_CANCEL>().GetList(ds.Tables[0]);
        }

        #endregion

        #region Отработка

        /// <summary>Подбор партий заказа на складах (и в роботе); reserve - сразу резервировать подобранное.</summary>
        public void FindLotOnStoreOfRobot(Guid idInternetOrderGlobal, bool reserve)
        {
            CustomDataService.ExecStoredProc("INTERNET_ORDER_FIND_LOT",
                CustomDataService.CreateSqlParameter("@ID_INTERNET_ORDER_GLOBAL", SqlDbType.UniqueIdentifier, idInternetOrderGlobal),
                CustomDataService.CreateSqlParameter("@RESERVE", SqlDbType.Bit, reserve)).AsNonQuery();
        }

        /// <summary>
        /// Готов ли заказ к отработке: его состояние это допускает и у каждой строки есть партия.
        /// </summary>
        public bool IsInternetOrderReadyForProcess(Guid idInternetOrderGlobal)
        {
            INTERNET_ORDER order = Load(idInternetOrderGlobal);
            return PresentationControllers.InternetOrdersPresenter.IsInternetOrderReadyForProcess(order)
                && PresentationControllers.InternetOrdersPresenter.IsInternetOrderItemReadyForProcessAuto(order);
        }

        /// <summary>Есть ли у заказа документы сервиса заказов NortaVel.</summary>
        public bool AnyDocumentNortavel(Guid idInternetOrderGlobal)
        {
            object result = CustomDataService.ExecStoredProc("INTERNET_ORDER_ANY_DOCUMENT_NORTAVEL",
                CustomDataService.CreateSqlParameter("@ID_INTERNET_ORDER_GLOBAL", SqlDbType.UniqueIdentifier, idInternetOrderGlobal)).AsScalar();
            return result != null && result != DBNull.Value && Convert.ToBoolean(result);
        }

        /// <summary>Строки интернет-заявки заказа (что заказано на сайте).</summary>
        public List<INTERNET_ORDER_REQUEST_ITEM> GetInternetOrderRequestItems(Guid idInternetOrderGlobal)
        {
            return LoadList<INTERNET_ORDER_REQUEST_ITEM>("INTERNET_ORDER_REQUEST_ITEM_LIST", idInternetOrderGlobal);
        }

        /// <summary>Создаёт по заказу расходную накладную и проводит её; comment - комментарий накладной.</summary>
        public void CreateAndProcInvoiceOut(Guid idInternetOrderGlobal, string comment)
        {
            CustomDataService.ExecStoredProc("INTERNET_ORDER_CREATE_AND_PROC_INVOICE_OUT",
                CustomDataService.CreateSqlParameter("@ID_INTERNET_ORDER_GLOBAL", SqlDbType.UniqueIdentifier, idInternetOrderGlobal),
                CustomDataService.CreateNullableSqlParameter("@COMMENT", SqlDbType.NVarChar, comment)).AsNonQuery();
        }

        /// <summary>Снимает предварительную блокировку товара по интернет-заявке заказа.</summary>
        public void InternetOrderReleaseLockToRequest(Guid idInternetOrderGlobal)
        {
            CustomDataService.ExecStoredProc("INTERNET_ORDER_RELEASE_LOCK_TO_REQUEST",
                CustomDataService.CreateSqlParameter("@ID_INTERNET_ORDER_GLOBAL", SqlDbType.UniqueIdentifier, idInternetOrderGlobal)).AsNonQuery();
        }

        /// <summary>Проводит приходную накладную хаба, созданную по заказу (от имени текущего пользователя).</summary>
        public void ProcInvoiceFromHub(Guid idInternetOrderGlobal)
        {
            CustomDataService.ExecStoredProc("USP_INTERNET_ORDER_INVOICE_PROC",
                CustomDataService.CreateSqlParameter("@ID_INTERNET_ORDER", SqlDbType.UniqueIdentifier, idInternetOrderGlobal),
                CustomDataService.CreateSqlParameter("@ID_USER", SqlDbType.UniqueIdentifier, SecurityContextEx.USER_GUID)).AsNonQuery();
        }

        #endregion

        #region Список заказов кассы

        /// <summary>
        /// Заказы, созданные в периоде; showAll - и закрытые, showDelivery - и с доставкой; filter -
        /// условие поиска по полю заказа (IO - таблица заказов), как его строит окно списка.
        /// </summary>
        public List<INTERNET_ORDER> GetInternetOrders(DateTime dateFrom, DateTime dateTo, bool showAll, bool showDelivery, string filter)
        {
            DataSet ds = CustomDataService.ExecStoredProc("INTERNET_ORDER_LIST",
                CustomDataService.CreateSqlParameter("@DATE_FROM", SqlDbType.DateTime, dateFrom),
                CustomDataService.CreateSqlParameter("@DATE_TO", SqlDbType.DateTime, dateTo),
                CustomDataService.CreateSqlParameter("@SHOW_ALL", SqlDbType.Bit, showAll),
                CustomDataService.CreateSqlParameter("@SHOW_DELIVERY", SqlDbType.Bit, showDelivery),
                CustomDataService.CreateNullableSqlParameter("@FILTER", SqlDbType.NVarChar, string.IsNullOrEmpty(filter) ? null : filter)).AsDataSet();
            return ds.Tables.Count == 0 ? new List<INTERNET_ORDER>() : new SqlLoader<INTERNET_ORDER>().GetList(ds.Tables[0]);
        }

        /// <summary>Строки заказа (пусто, если заказа нет).</summary>
        public List<INTERNET_ORDER_ITEM> GetInternetOrderItems(Guid idInternetOrderGlobal)
        {
            INTERNET_ORDER order = Load(idInternetOrderGlobal);
            return order == null ? new List<INTERNET_ORDER_ITEM>() : order.Items.ToList();
        }

        /// <summary>Строки чека, пробитого по заказу.</summary>
        public List<INTERNET_ORDER_CHEQUE_ITEM> GetInternetOrderChequeItems(Guid idInternetOrderGlobal)
        {
            return LoadList<INTERNET_ORDER_CHEQUE_ITEM>("INTERNET_ORDER_CHEQUE_ITEM_LIST", idInternetOrderGlobal);
        }

        /// <summary>Строки накладных, созданных по заказу.</summary>
        public List<INTERNET_ORDER_INVOICE_ITEM> GetInternetOrderInvoiceItems(Guid idInternetOrderGlobal)
        {
            return LoadList<INTERNET_ORDER_INVOICE_ITEM>("INTERNET_ORDER_INVOICE_ITEM_LIST", idInternetOrderGlobal);
        }

        #endregion

        private static List<T> LoadList<T>(string procedure, Guid idInternetOrderGlobal) where T : new()
        {
            DataSet ds = CustomDataService.ExecStoredProc(procedure,
                CustomDataService.CreateSqlParameter("@ID_INTERNET_ORDER_GLOBAL", SqlDbType.UniqueIdentifier, idInternetOrderGlobal)).AsDataSet();
            return ds.Tables.Count == 0 ? new List<T>() : new SqlLoader<T>().GetList(ds.Tables[0]);
        }
    }
}
