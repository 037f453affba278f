using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using ralraRex.CommonEx;
using ralraRex.Gardelia;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.InvoiceOut
{
    /// <summary>
    /// Бизнес-логика расходных накладных: загрузка, сохранение, проведение, распроведение,
    /// удаление, восстановление и отзыв КИЗ. Документ находится по глобальному id.
    /// </summary>
    public class INVOICE_OUT_BL
    {
        private readonly DataService_BL _dataService;

        public INVOICE_OUT_BL()
        {
            _dataService = new DataService_BL();
        }

        public INVOICE_OUT_BL(string connectionString)
        {
            _dataService = new DataService_BL(connectionString);
        }

        /// <summary>
        /// Загрузка накладной со строками и их КИЗ.
        /// </summary>
        public INVOICE_OUT Load(Guid idInvoiceOutGlobal)
        {
            return Load(idInvoiceOutGlobal, false);
        }

        /// <summary>
        /// Загрузка накладной: первая таблица - шапка, вторая - строки, третья (если есть) - КИЗ
        /// строк. Нет шапки - null.
        /// </summary>
        public INVOICE_OUT Load(Guid idInvoiceOutGlobal, bool isCopy)
        {
            using (SqlDbCommand cmd = CustomDataService.ExecStoredProc("USP_INVOICE_OUT_LOAD",
                CustomDataService.CreateSqlParameter("@ID_INVOICE_OUT_GLOBAL", SqlDbType.UniqueIdentifier, idInvoiceOutGlobal),
                CustomDataService.CreateSqlParameter("@IS_COPY", SqlDbType.Bit, isCopy)))
            using (var ds = cmd.AsDataSet())
            {
                if (ds.Tables.Count == 0)
                {
                    return null;
                }
                var list = new SqlLoaderEx<INVOICE_OUT>().GetList(ds.Tables[0]);
                if (list.Count == 0)
                {
                    return null;
                }

                INVOICE_OUT invoiceOut = list[0];
                if (ds.Tables.Count > 1)
                {
                    var items = new SqlLoaderEx<INVOICE_OUT_ITEM>().GetList(ds.Tables[1]);
                    invoiceOut.Items.AddRange(items);
                    Kz.Ext.AllocKiz(items, ds.Tables.Count > 2 ? ds.Tables[2] : null, _dataService);
                }
                return invoiceOut;
            }
        }

        /// <summary>
        /// Дата отгрузки проведённой накладной.
        /// </summary>
        public void UpdateDateShipment(Guid idInvoiceOutGlobal, DateTime dateShipment)
        {
            using (SqlDbCommand cmd = CustomDataService.ExecText(
                "UPDATE INVOICE_OUT SET DATE_SHIPMENT = @DATE_SHIPMENT WHERE ID_INVOICE_OUT_GLOBAL = @ID_INVOICE_OUT_GLOBAL",
                CustomDataService.CreateSqlParameter("@DATE_SHIPMENT", SqlDbType.DateTime, dateShipment),
                CustomDataService.CreateSqlParameter("@ID_INVOICE_OUT_GLOBAL", SqlDbType.UniqueIdentifier, idInvoiceOutGlobal)))
            {
                cmd.AsNonQuery();
            }
        }

        /// <summary>
        /// Сохранение накладной. Пустой контекст журнала строится для текущего пользователя.
        /// Резерв документа создаётся процедурой, когда createDocReserve = Create.
        /// </summary>
        public void Save(INVOICE_OUT invoiceOut, string xmlLoggerContext, ECreateDocReserve createDocReserve)
        {
            using (var conn = new SqlConnection(_dataService.ConnectionString))
            {
                conn.Open();
                Save(invoiceOut, xmlLoggerContext, conn, null, createDocReserve);
            }
        }

        /// <summary>
        /// Сохранение накладной в соединении и транзакции вызывающего; фиксирует транзакцию он.
        /// </summary>
        public void Save(INVOICE_OUT invoiceOut, string xmlLoggerContext, SqlConnection conn, SqlTransaction transaction, ECreateDocReserve createDocReserve)
        {
            Save(invoiceOut, xmlLoggerContext, conn, transaction, SecurityContextEx.USER_GUID, createDocReserve);
        }

        /// <summary>
        /// Сохранение накладной от имени пользователя idUser (служба склада 194 работает без
        /// контекста безопасности и передаёт пользователя сама).
        /// </summary>
        public void Save(INVOICE_OUT invoiceOut, string xmlLoggerContext, Guid idUser, ECreateDocReserve createDocReserve)
        {
            using (var conn = new SqlConnection(_dataService.ConnectionString))
            {
                conn.Open();
                Save(invoiceOut, xmlLoggerContext, conn, null, idUser, createDocReserve);
            }
        }

        private void Save(INVOICE_OUT invoiceOut, string xmlLoggerContext, SqlConnection conn, SqlTransaction transaction, Guid idUser, ECreateDocReserve createDocReserve)
        {
            // Сохранение запрещено, пока открыта сессия инвентаризации.
            InventorySessionLock.CheckExistsOpenedInventorySession();

            XmlDocument doc = new XmlDocument();
            XmlNode root = Utils.AddNode(doc, "XML");
            invoiceOut.ToXml(doc, root, idUser);

            using (var cmd = new SqlCommand("USP_INVOICE_OUT_SAVE", conn, transaction))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = 600;
                // @ITEMID: id документа туда и обратно (0 для новой накладной).
                SqlParameter idParam = cmd.Parameters.Add("@ITEMID", SqlDbType.BigInt);
                idParam.Direction = ParameterDirection.InputOutput;
                idParam.Value = invoiceOut.ID_INVOICE_OUT;
                cmd.Parameters.Add("@XMLDATA", SqlDbType.NText).Value = doc.InnerXml;
                cmd.Parameters.Add("@XML_LOGGER_CONTEXT", SqlDbType.VarChar).Value =
                    xmlLoggerContext ?? ActionLogger.GetXmlContext("INVOICE_OUT", idUser);
                cmd.Parameters.Add("@CREATE_DOC_RESERVE", SqlDbType.TinyInt).Value = (byte)createDocReserve;
                cmd.ExecuteNonQuery();
                if (idParam.Value != null && idParam.Value != DBNull.Value)
                {
                    invoiceOut.ID_INVOICE_OUT = Convert.ToInt64(idParam.Value);
                }
            }
        }

        public void Proc(Guid idInvoiceOutGlobal)
        {
            ExecForDocument("USP_INVOICE_OUT_PROC", idInvoiceOutGlobal);
        }

        public void Unproc(Guid idInvoiceOutGlobal)
        {
            ExecForDocument("USP_INVOICE_OUT_UNPROC", idInvoiceOutGlobal);
        }

        public void Delete(Guid idInvoiceOutGlobal)
        {
            ExecForDocument("USP_INVOICE_OUT_DEL", idInvoiceOutGlobal);
        }

        public void Restore(Guid idInvoiceOutGlobal)
        {
            ExecForDocument("USP_INVOICE_OUT_RESTORE", idInvoiceOutGlobal);
        }

        /// <summary>
        /// Текстовый экспорт накладной (Export2TxtAction) в каталог dir; возвращает имя файла.
        /// </summary>
        public string Export2Txt(Guid idInvoiceOutGlobal, string dir)
        {
            INVOICE_OUT invoiceOut = Load(idInvoiceOutGlobal);
            if (invoiceOut == null)
            {
                throw new Exception("Накладная не найдена");
            }
            return Export2Txt(invoiceOut, dir);
        }

        /// <summary>
        /// Файл - мнемокод накладной (знаки, недопустимые в имени файла, заменены на "_") с
        /// расширением .txt, в кодировке windows-1251, поля через ";". Первая строка - шапка: номер,
        /// дата, номер и дата документа, сумма с НДС, сумма НДС, число строк; далее по строке на
        /// позицию: код и наименование товара, серия, срок годности, количество, цена с НДС, ставка
        /// НДС, НДС с единицы, сумма с НДС. Даты - дд.мм.гггг, числа - с точкой.
        /// </summary>
        public static string Export2Txt(INVOICE_OUT invoiceOut, string dir)
        {
            string name = string.IsNullOrEmpty(invoiceOut.MNEMOCODE) ? invoiceOut.ID_INVOICE_OUT_GLOBAL.ToString() : invoiceOut.MNEMOCODE;
            string fileName = ralraRex.MetaData.Core.Utils.ReplaceInvalidFileNameChars(name, '_') + ".txt";

            var lines = new List<string>();
            lines.Add(TxtLine(invoiceOut.MNEMOCODE, TxtDate(invoiceOut.DATE), invoiceOut.DOC_NUM, TxtDate(invoiceOut.DOC_DATE),
                TxtNumber(invoiceOut.SUM_SAL), TxtNumber(invoiceOut.SVAT_SAL), invoiceOut.Items.Count.ToString(CultureInfo.InvariantCulture)));
            foreach (INVOICE_OUT_ITEM item in invoiceOut.Items)
            {
                lines.Add(TxtLine(item.GOODS_CODE, item.GOODS_NAME, item.SERIES_NUMBER, TxtDate(item.BEST_BEFORE), TxtNumber(item.QUANTITY),
                    TxtNumber(item.PRICE_SAL), TxtNumber(item.VAT_SAL), TxtNumber(item.PVAT_SAL), TxtNumber(item.SUM_SAL)));
            }
            File.WriteAllLines(Path.Combine(dir, fileName), lines, Encoding.GetEncoding(1251));
            return fileName;
        }

        // Разделитель и переводы строк внутри значения заменяются пробелом.
        private static string TxtLine(params string[] values)
        {
            return string.Join(";", values.Select(v => (v ?? string.Empty).Replace(';', ' ').Replace('\r', ' ').Replace('\n', ' ')));
        }

        private static string TxtDate(DateTime value)
        {
            return value == DateTime.MinValue ? string.Empty : value.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
        }

        private static string TxtNumber(decimal value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        private void ExecForDocument(string procedure, Guid idInvoiceOutGlobal)
        {
            using (var cmd = CustomDataService.ExecStoredProc(procedure,
                CustomDataService.CreateSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, idInvoiceOutGlobal),
                CustomDataService.CreateSqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.USER_GUID)))
            {
                cmd.AsNonQuery();
            }
        }

        /// <summary>
        /// Количество партии, уже записанное в строках накладной (0, если строк с ней нет).
        /// </summary>
        public decimal GetLotQuantity(Guid idInvoiceOutGlobal, long idLot)
        {
            const string sql = @"SELECT SUM(IOI.QUANTITY)
FROM dbo.INVOICE_OUT_ITEM IOI
INNER JOIN dbo.INVOICE_OUT IO ON IO.ID_INVOICE_OUT = IOI.ID_INVOICE_OUT
WHERE IO.ID_INVOICE_OUT_GLOBAL = @ID_INVOICE_OUT_GLOBAL AND IOI.ID_LOT = @ID_LOT";

            using (var conn = new SqlConnection(_dataService.ConnectionString))
            using (var cmd = new SqlCommand(sql, conn))
            {
                cmd.Parameters.Add("@ID_INVOICE_OUT_GLOBAL", SqlDbType.UniqueIdentifier).Value = idInvoiceOutGlobal;
                cmd.Parameters.Add("@ID_LOT", SqlDbType.BigInt).Value = idLot;
                conn.Open();
                return Utils.GetDecimal(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// Отзыв/отказ КИЗ проведённой накладной. Возвращает id документа отзыва, Guid.Empty -
        /// если он не создан; message - сообщение процедуры (null, если его нет). Пустая причина
        /// только проверяет, можно ли отозвать.
        /// </summary>
        public Guid KizCancelEx(Guid idInvoiceOutGlobal, string reason, out string message)
        {
            using (var conn = new SqlConnection(_dataService.ConnectionString))
            using (var cmd = new SqlCommand("USP_INVOICE_OUT_KIZ_CANCEL_EX", conn))
            {
                var guidParam = new SqlParameter("@ID_KIZ_CANCEL_GLOBAL", SqlDbType.UniqueIdentifier) { Direction = ParameterDirection.Output };
                var messageParam = new SqlParameter("@MESSAGE", SqlDbType.NVarChar, 4000) { Direction = ParameterDirection.Output };

                cmd.Parameters.Add("@ID_MODIFIER", SqlDbType.UniqueIdentifier).Value = SecurityContextEx.USER_GUID;
                cmd.Parameters.Add("@ID_INVOICE_OUT_GLOBAL", SqlDbType.UniqueIdentifier).Value = idInvoiceOutGlobal;
                cmd.Parameters.Add("@KIZ_CANCEL_REASON", SqlDbType.NVarChar).Value = reason;
                cmd.Parameters.Add(guidParam);
                cmd.Parameters.Add(messageParam);
                cmd.CommandType = CommandType.StoredProcedure;

                conn.Open();
                cmd.ExecuteNonQuery();
                message = messageParam.Value != null && messageParam.Value != DBNull.Value ? messageParam.Value.ToString() : null;
                return guidParam.Value != null && guidParam.Value != DBNull.Value ? Utils.GetGuid(guidParam.Value) : Guid.Empty;
            }
        }

        /// <summary>
        /// Вид документа маркировки (KIZ_DOC_TYPE, например "HealthCare"), созданного по накладной
        /// с номером mnemocode; пустая строка, если его нет.
        /// </summary>
        public string GetKizDocType(string mnemocode)
        {
            object value = CustomDataService.ExecText(@"
SELECT TOP 1 KD.KIZ_DOC_TYPE
FROM KIZ_DOC KD
INNER JOIN INVOICE_OUT IO ON IO.ID_INVOICE_OUT_GLOBAL = KD.ID_DOCUMENT
WHERE IO.MNEMOCODE = @MNEMOCODE",
                CustomDataService.CreateSqlParameter("@MNEMOCODE", SqlDbType.NVarChar, mnemocode ?? string.Empty)).AsScalar();
            return value == null || value == DBNull.Value ? string.Empty : value.ToString();
        }

        /// <summary>
        /// Дата счёта-фактуры повторяет дату накладной (системная опция DUPLICATE_BILL_DATE = "Да").
        /// </summary>
        public bool DuplicateBillDate()
        {
            return SysOption.GetValue("DUPLICATE_BILL_DATE") == "Да";
        }

        /// <summary>
        /// Строки по партиям: ключ - партия строки (в накладной партия встречается один раз).
        /// </summary>
        public static Dictionary<Guid, INVOICE_OUT_ITEM> ToDictionary(IEnumerable<INVOICE_OUT_ITEM> items)
        {
            var result = new Dictionary<Guid, INVOICE_OUT_ITEM>();
            foreach (INVOICE_OUT_ITEM item in items)
                result[item.ID_LOT_GLOBAL] = item;
            return result;
        }

        /// <summary>
        /// Цена продажи, НДС и наценка партии каждой строки (LOT_PRICE_SAL, LOT_VAT_SAL,
        /// LOT_ADPRICE_SAL) - значения партии из USP_INVOICE_OUT_ITEM_GET_LOT_VALUES.
        /// </summary>
        public void GetLotPrice(List<INVOICE_OUT_ITEM> items)
        {
            var itemBl = new INVOICE_OUT_ITEM_BL();
            foreach (INVOICE_OUT_ITEM item in items)
            {
                if (item.ID_LOT_GLOBAL == Guid.Empty)
                    continue;
                INVOICE_OUT_ITEM lot = itemBl.GetOriginal(item);
                if (lot == null)
                    continue;
                item.LOT_PRICE_SAL = lot.PRICE_SAL;
                item.LOT_VAT_SAL = lot.VAT_SAL;
                item.LOT_ADPRICE_SAL = lot.ADPRICE_SAL;
            }
        }

        /// <summary>
        /// Цена продажи и НДС строки в резервирующем её счёте (RESERVE_PRICE_SAL, RESERVE_VAT_SAL);
        /// у строки без резервирующего документа они 0.
        /// </summary>
        public void GetReservedPrice(List<INVOICE_OUT_ITEM> items)
        {
            foreach (INVOICE_OUT_ITEM item in items)
            {
                item.RESERVE_PRICE_SAL = 0;
                item.RESERVE_VAT_SAL = 0;
                if (item.ID_DOCUMENT_RESERVED == Guid.Empty || item.ID_LOT_GLOBAL == Guid.Empty)
                    continue;
                DataSet ds = CustomDataService.ExecText(@"
SELECT TOP 1 BI.PRICE_SAL, BI.VAT_SAL
FROM BILL_ITEM BI
WHERE BI.ID_BILL_GLOBAL = @ID_BILL_GLOBAL AND BI.ID_LOT_GLOBAL = @ID_LOT_GLOBAL",
                    CustomDataService.CreateSqlParameter("@ID_BILL_GLOBAL", SqlDbType.UniqueIdentifier, item.ID_DOCUMENT_RESERVED),
                    CustomDataService.CreateSqlParameter("@ID_LOT_GLOBAL", SqlDbType.UniqueIdentifier, item.ID_LOT_GLOBAL)).AsDataSet();
                if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                    continue;
                item.RESERVE_PRICE_SAL = Utils.GetDecimal(ds.Tables[0].Rows[0]["PRICE_SAL"]);
                item.RESERVE_VAT_SAL = Utils.GetDecimal(ds.Tables[0].Rows[0]["VAT_SAL"]);
            }
        }

        /// <summary>
        /// Строки на все остатки склада idStore: по строке на партию с остатком, количество - весь
        /// остаток партии, значения - партии.
        /// </summary>
        public List<INVOICE_OUT_ITEM> GenerateInvoiceOutItemsByStore(long idStore, Guid idInvoiceOutGlobal)
        {
            var result = new List<INVOICE_OUT_ITEM>();
            DataSet lots = CustomDataService.ExecText(
                "SELECT L.ID_LOT_GLOBAL, L.QUANTITY_REM FROM LOT L WHERE L.ID_STORE = @ID_STORE AND L.QUANTITY_REM > 0",
                CustomDataService.CreateSqlParameter("@ID_STORE", SqlDbType.BigInt, idStore)).AsDataSet();
            if (lots.Tables.Count == 0)
                return result;
            var itemBl = new INVOICE_OUT_ITEM_BL();
            foreach (DataRow lot in lots.Tables[0].Rows)
            {
                var item = new INVOICE_OUT_ITEM
                {
                    ID_INVOICE_OUT_GLOBAL = idInvoiceOutGlobal,
                    ID_LOT_GLOBAL = Utils.GetGuid(lot["ID_LOT_GLOBAL"]),
                    QUANTITY = Utils.GetDecimal(lot["QUANTITY_REM"])
                };
                itemBl.GetLotValues(item);
                result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// Партии склада по данным терминала сбора данных (doc); место хранения - только если задано.
        /// </summary>
        public DataTable GetInvoiceOutLots(XmlDocument doc, long idStore, Guid idStorePlace)
        {
            var result = new DataTable();
            using (var connection = new SqlConnection(_dataService.ConnectionString))
            using (var cmd = new SqlCommand("USP_GET_INVENTORY_LOTS", connection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@XMLDATA", SqlDbType.NText).Value = doc.InnerXml;
                cmd.Parameters.Add("@ID_STORE", SqlDbType.BigInt).Value = idStore;
                if (idStorePlace != Guid.Empty)
                    cmd.Parameters.Add("@ID_STORE_PLACE", SqlDbType.UniqueIdentifier).Value = idStorePlace;
                connection.Open();
                using (var adapter = new SqlDataAdapter(cmd))
                    adapter.Fill(result);
            }
            return result;
        }
    }
}
