/*
 * Maps each base-document kind to its journal plugin form, its table and the column names that
 * turn a journal row into a DataRowItem reference. The static Infos table holds the settings for
 * each kind. The constructor picks a kind's entry, or a fallback with an empty name, plugin and
 * table, and the properties derive any missing key or number column from the table name. ParseRow
 * reads a row through GetValue using those column names, and GetDocumentType goes the other way,
 * from a plugin code to a kind. GetIdTableData resolves the table's TABLE_DATA key, either from
 * the entry or by a database query, and equality compares the kind and the current plugin code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Описание вида документа-основания: название, форма плагина журнала, таблица и её колонки
    /// (ключи, номер, дата, склад, состояние), по которым строка журнала становится ссылкой на
    /// документ.
    /// </summary>
    public class BaseDocumentTypeDescription
    {
        /// <summary>
        /// Settings for one kind. Fields left unset stay null, and the properties below turn null
        /// into a derived column name, while an empty string means the kind has no such column.
        /// </summary>
        private class Info
        {
            public string Name;
            public string Plugin;
            public string Table;
            public string DateField;
            public string StoreField;
            public string StateField;
            /// <summary>
            /// Non-zero only for Invoice and ProviderProtocol here, and then GetIdTableData returns
            /// it without touching the database; 0 makes GetIdTableData look the key up instead.
            /// </summary>
            public long IdTableData;
            // Ключи и номер, где они названы не по таблице (ID_<таблица>, ID_<таблица>_GLOBAL,
            // MNEMOCODE); пустая строка - такой колонки у документа нет.
            public string IdField;
            public string GuidField;
            public string NumberField;
        }

        /// <summary>
        /// Must stay declared before Empty: static initializers run in text order, and Empty's
        /// constructor reads this dictionary, which would still be null if it came later. Several
        /// kinds share one plugin or table (the three production kinds all use PRODUCTION, and
        /// Movement and MovementIn both use Movement), so only the kind tells them apart, and
        /// GetDocumentType resolves a shared plugin to just one kind.
        /// </summary>
        private static readonly Dictionary<BaseDocumentType, Info> Infos = new Dictionary<BaseDocumentType, Info>
        {
            { BaseDocumentType.Invoice, new Info { Name = "Приходная накладная", Plugin = "INVOICE", Table = "INVOICE", DateField = "DOCUMENT_DATE", StoreField = "ID_STORE", StateField = "DOCUMENT_STATE", IdTableData = 2 } },
            { BaseDocumentType.ProviderProtocol, new Info { Name = "Протокол поставщика", Plugin = "PROVIDER_PROTOCOL", Table = "PROVIDER_PROTOCOL", DateField = "DATE", StoreField = "ID_STORE", StateField = "DOCUMENT_STATE", IdTableData = 8 } },
            { BaseDocumentType.InvoiceFact, new Info { Name = "Счёт-фактура", Plugin = "INVOICE_FACT", Table = "INVOICE_FACT", DateField = "DATE", StoreField = "ID_STORE", StateField = "DOCUMENT_STATE" } },
            { BaseDocumentType.UPD, new Info { Name = "УПД", Plugin = "UPD", Table = "UPD", DateField = "DATE", StoreField = "ID_STORE", StateField = "DOCUMENT_STATE" } },
            { BaseDocumentType.SalesInvoice, new Info { Name = "Товарная накладная", Plugin = "SALES_INVOICE", Table = "SALES_INVOICE", DateField = "DATE", StoreField = "ID_STORE", StateField = "DOCUMENT_STATE" } },
            { BaseDocumentType.SALES_INVOICE_KIZ, new Info { Name = "Товарная накладная (маркировка)", Plugin = "SALES_INVOICE_KIZ", Table = "SALES_INVOICE", DateField = "DATE", StoreField = "ID_STORE", StateField = "DOCUMENT_STATE" } },
            { BaseDocumentType.InvoiceOut, new Info { Name = "Расходная накладная", Plugin = "INVOICE_OUT", Table = "INVOICE_OUT", DateField = "DATE", StoreField = "ID_STORE", StateField = "STATE" } },
            { BaseDocumentType.Movement, new Info { Name = "Перемещение", Plugin = "Movement", Table = "MOVEMENT", DateField = "DATE", StoreField = "ID_STORE_FROM", StateField = "DOCUMENT_STATE" } },
            { BaseDocumentType.MovementIn, new Info { Name = "Входящее перемещение", Plugin = "Movement", Table = "MOVEMENT", DateField = "DATE", StoreField = "ID_STORE_TO", StateField = "DOCUMENT_STATE" } },
            { BaseDocumentType.Bill, new Info { Name = "Счёт", Plugin = "BILL", Table = "BILL", DateField = "DOC_DATE", StoreField = "ID_STORE", StateField = "DOC_STATE" } },
            { BaseDocumentType.ActReturnToBuyer, new Info { Name = "Акт возврата от покупателя", Plugin = "ActReturnBuyer", Table = "ACT_RETURN_BUYER", DateField = "DATE", StoreField = "ID_STORE", StateField = "DOCUMENT_STATE" } },
            { BaseDocumentType.CashSession, new Info { Name = "Кассовая смена", Plugin = "CASH_SESSION", Table = "CASH_SESSION", DateField = "DATE_OPEN", StoreField = "ID_STORE", StateField = "DOCUMENT_STATE" } },
            // Документы производства - журнал PRODUCTION с его компонентом отбора (IProductionFilterComponent);
            // склад отбора - склад-получатель, как его отбирают вызывающие формы (FilterIdStoreTo).
            { BaseDocumentType.Production, new Info { Name = "Производство", Plugin = "PRODUCTION", Table = "PRODUCTION", DateField = "DATE", StoreField = "ID_STORE_TO", StateField = "DOCUMENT_STATE" } },
            { BaseDocumentType.ProductionOut, new Info { Name = "Выпуск продукции", Plugin = "PRODUCTION", Table = "PRODUCTION", DateField = "DATE", StoreField = "ID_STORE_TO", StateField = "DOCUMENT_STATE" } },
            { BaseDocumentType.AcceptanceProduction, new Info { Name = "Приёмка продукции", Plugin = "PRODUCTION", Table = "PRODUCTION", DateField = "DATE", StoreField = "ID_STORE_TO", StateField = "DOCUMENT_STATE" } },
            // Ключ заявки ID_REQUEST - guid (REQUEST_BL части 183).
            { BaseDocumentType.REQUEST, new Info { Name = "Заявка", Plugin = "REQUEST", Table = "REQUEST", DateField = "DOC_DATE", StoreField = "ID_STORE", StateField = "DOC_STATE", IdField = string.Empty, GuidField = "ID_REQUEST", NumberField = "DOC_NUM" } },
            // Оперативная заявка (REQUEST_OPERATIONAL части 183): без склада.
            { BaseDocumentType.RequestOperational, new Info { Name = "Оперативная заявка", Plugin = "REQUEST_OPERATIONAL", Table = "REQUEST_OPERATIONAL", DateField = "DATE_CREATED", StoreField = string.Empty, StateField = "STATE", IdField = string.Empty, NumberField = "NUMBER" } },
            { BaseDocumentType.ORDER, new Info { Name = "Заказ", Plugin = "ORDERS", Table = "ORDERS", DateField = "DOC_DATE", StoreField = "ID_STORE", StateField = "DOC_STATE", IdField = string.Empty, GuidField = "ID_ORDER_GLOBAL", NumberField = "DOC_NUM" } },
            { BaseDocumentType.ORDER_BUYER_OUT, new Info { Name = "Заказ покупателя", Plugin = "ORDER_BUYER_OUT", Table = "ORDERS", DateField = "DATE", StoreField = "ID_STORE", StateField = "DOCUMENT_STATE" } },
            { BaseDocumentType.ORDER_OUT_PROVISORY, new Info { Name = "Предварительный заказ", Plugin = "ORDER_OUT_PROVISORY", Table = "ORDERS", DateField = "DATE", StoreField = "ID_STORE", StateField = "DOCUMENT_STATE" } },
            { BaseDocumentType.ORDER_BUYER_OUT_PROVISORY, new Info { Name = "Предварительный заказ покупателя", Plugin = "ORDER_BUYER_OUT_PROVISORY", Table = "ORDERS", DateField = "DATE", StoreField = "ID_STORE", StateField = "DOCUMENT_STATE" } },
            { BaseDocumentType.TorgProposal, new Info { Name = "Торговое предложение", Plugin = "TORG_PROPOSAL", Table = "TORG_PROPOSAL", DateField = "DATE", StoreField = "ID_STORE", StateField = "DOCUMENT_STATE" } },
            // Договор: без склада и состояния, номер - наименование договора.
            { BaseDocumentType.SupplyContract, new Info { Name = "Договор поставки", Plugin = "CONTRACTS", Table = "CONTRACTS", DateField = "START_DATE", StoreField = string.Empty, StateField = string.Empty, IdField = string.Empty, NumberField = "NAME" } },
            { BaseDocumentType.Eshop, new Info { Name = "Заказ интернет-магазина", Plugin = "INTERNET_ORDER", Table = "INTERNET_ORDER", DateField = "DATE", StoreField = "ID_STORE", StateField = "DOCUMENT_STATE" } },
            // Заявка на переоценку: ключ - ID_REVALUATION_REQUEST (без guid), без склада (получатели - контрагенты).
            { BaseDocumentType.RevaluationRequest, new Info { Name = "Заявка на переоценку", Plugin = "REVALUATION_REQUEST", Table = "REVALUATION_REQUEST", DateField = "DOC_DATE", StoreField = string.Empty, StateField = "DOC_STATE", GuidField = string.Empty, NumberField = "DOC_NUM" } },
            { BaseDocumentType.RevaluationSale, new Info { Name = "Акт переоценки", Plugin = "ACT_REVALUATION2", Table = "ACT_REVALUATION2", DateField = "DATE", StoreField = "ID_STORE", StateField = "DOCUMENT_STATE" } },
            { BaseDocumentType.CreationDocumentAsignment, new Info { Name = "Задание на создание документа", Plugin = "CREATION_DOCUMENT_ASIGNMENT", Table = "CREATION_DOCUMENT_ASIGNMENT", DateField = "DATE", StoreField = "ID_STORE", StateField = "DOCUMENT_STATE" } }
        };

        private readonly BaseDocumentType type;
        private readonly Info info;
        /// <summary>
        /// Starts as the entry's plugin but can be replaced through PluginMnemocode, and Equals
        /// takes the current value into account.
        /// </summary>
        private string pluginMnemocode;

        public BaseDocumentTypeDescription(BaseDocumentType type)
        {
            this.type = type;
            // A kind missing from Infos gets a fallback with an empty name, plugin and table, so
            // IdField and GuidField become ID_ and ID__GLOBAL, ParseRow finds no keys unless such
            // columns exist, and GetIdTableData returns 0.
            if (!Infos.TryGetValue(type, out info))
                info = new Info { Name = string.Empty, Plugin = string.Empty, Table = string.Empty, DateField = "DATE", StoreField = "ID_STORE", StateField = "DOCUMENT_STATE" };
            pluginMnemocode = info.Plugin;
        }

        /// <summary>
        /// Built through the same lookup as any other kind; because it is one shared static
        /// instance, setting its PluginMnemocode changes it for every place that uses Empty.
        /// </summary>
        public static readonly BaseDocumentTypeDescription Empty = new BaseDocumentTypeDescription(BaseDocumentType.None);

        public BaseDocumentType Type
        {
            get { return type; }
        }

        public string Name
        {
            get { return info.Name; }
        }

        /// <summary>
        /// Форма плагина журнала документов вида.
        /// </summary>
        public string PluginMnemocode
        {
            get { return pluginMnemocode; }
            set { pluginMnemocode = value; }
        }

        public string TableName
        {
            get { return info.Table; }
        }

        public string IdField
        {
            // Null in the entry means the derived name, for example INVOICE gives ID_INVOICE; an
            // empty string in the entry is returned as is and makes GetValue skip the column.
            get { return info.IdField ?? "ID_" + info.Table; }
        }

        public string GuidField
        {
            // Same rule as IdField: INVOICE gives ID_INVOICE_GLOBAL, REQUEST uses ID_REQUEST, and
            // RevaluationRequest has none.
            get { return info.GuidField ?? "ID_" + info.Table + "_GLOBAL"; }
        }

        public string IdStoreField
        {
            get { return info.StoreField; }
        }

        public string DocumentStateField
        {
            get { return info.StateField; }
        }

        public string DateField
        {
            get { return info.DateField; }
        }

        /// <summary>Колонка даты документа в строке журнала (как DateField).</summary>
        public string DocDateField
        {
            get { return info.DateField; }
        }

        /// <summary>Колонка номера документа в строке журнала.</summary>
        public string DocNumField
        {
            // Kinds without a NumberField read the number from MNEMOCODE.
            get { return info.NumberField ?? "MNEMOCODE"; }
        }

        /// <summary>Название вида документа (как Name).</summary>
        public string Description
        {
            get { return info.Name; }
        }

        /// <summary>
        /// Вид документа по коду формы журнала; None - не документ-основание. Журнал, который
        /// несколько видов делят, даёт первый из них в таблице - вид, чей это журнал.
        /// </summary>
        public static BaseDocumentType GetDocumentType(string pluginMnemocode)
        {
            // The comparison ignores case and returns at the first entry met while enumerating the
            // dictionary, so a plugin shared by several kinds yields whichever of them is
            // enumerated first; a code that matches no entry, including null, gives None.
            foreach (KeyValuePair<BaseDocumentType, Info> pair in Infos)
            {
                if (string.Equals(pair.Value.Plugin, pluginMnemocode, StringComparison.OrdinalIgnoreCase))
                    return pair.Key;
            }
            return BaseDocumentType.None;
        }

        /// <summary>
        /// Ссылка на документ по строке журнала: ключи, номер и текст "вид № номер от даты";
        /// false - в строке нет ключей документа.
        /// </summary>
        public bool ParseRow(DataRow row, out DataRowItem item)
        {
            item = null;
            if (row == null)
                return false;
            // A Guid in the id column, or no column at all, counts as no numeric key;
            // Convert.ToInt64 accepts other numeric column types such as int or decimal.
            object idValue = GetValue(row, IdField);
            long id = idValue == null || idValue is Guid ? 0 : Convert.ToInt64(idValue);
            object guidValue = GetValue(row, GuidField);
            Guid guid = guidValue is Guid ? (Guid)guidValue : Guid.Empty;
            // A row needs at least one key. For example, a REQUEST row has no numeric id column
            // configured, so only a non-empty ID_REQUEST guid lets it through.
            if (id == 0 && guid == Guid.Empty)
                return false;
            // Only a string number is used; a number column of another type yields null, and the
            // text falls back to the kind name. Example: an Invoice row with ID_INVOICE 15 and
            // MNEMOCODE "42" gives id 15 and the text "Приходная накладная № 42", followed by " от
            // " and the date as dd.MM.yyyy when DOCUMENT_DATE holds a DateTime.
            string number = GetValue(row, DocNumField) as string;
            string text = string.IsNullOrEmpty(number) ? Name : string.Format("{0} № {1}", Name, number);
            object date = GetValue(row, info.DateField);
            if (date is DateTime)
                text += string.Format(CultureInfo.GetCultureInfo("ru-RU"), " от {0:dd.MM.yyyy}", (DateTime)date);
            item = new DataRowItem(id, guid, number, text);
            return true;
        }

        /// <summary>
        /// Значение колонки строки; null - колонки нет (или вид её не имеет) либо значение пустое.
        /// </summary>
        private static object GetValue(DataRow row, string field)
        {
            // An empty field name (the kind has no such column), a column the journal table lacks
            // and a DBNull value all collapse to null, so callers treat a missing value and an
            // empty one alike.
            if (string.IsNullOrEmpty(field) || !row.Table.Columns.Contains(field) || row[field] == DBNull.Value)
                return null;
            return row[field];
        }

        /// <summary>
        /// Ключ таблицы документов вида в описании таблиц (TABLE_DATA); 0 - не найден.
        /// </summary>
        public long GetIdTableData()
        {
            if (info.IdTableData != 0)
                return info.IdTableData;
            if (string.IsNullOrEmpty(info.Table))
                return 0;
            // A parameterized lookup by table name. For kinds without a stored key it runs on
            // every call, since nothing is cached. TOP 1 takes a single row if several share the
            // code, and no row or a NULL value gives 0.
            object value = CustomDataService.ExecText("SELECT TOP 1 ID_TABLE_DATA FROM dbo.TABLE_DATA WHERE CODE = @CODE",
                CustomDataService.CreateSqlParameter("@CODE", SqlDbType.VarChar, info.Table)).AsScalar();
            return value == null || value == DBNull.Value ? 0 : Convert.ToInt64(value);
        }

        public static bool operator ==(BaseDocumentTypeDescription description, BaseDocumentType type)
        {
            // A null description never equals any kind, not even None, so null != kind is always
            // true.
            return !ReferenceEquals(description, null) && description.type == type;
        }

        public static bool operator !=(BaseDocumentTypeDescription description, BaseDocumentType type)
        {
            return !(description == type);
        }

        public override bool Equals(object obj)
        {
            BaseDocumentTypeDescription other = obj as BaseDocumentTypeDescription;
            // Two descriptions are equal only when they have the same kind and the same current
            // plugin code; a boxed BaseDocumentType is compared by kind alone.
            if (other != null)
                return other.type == type && other.pluginMnemocode == pluginMnemocode;
            return obj is BaseDocumentType && (BaseDocumentType)obj == type;
        }

        public override int GetHashCode()
        {
            // Hashes the kind only. This stays consistent with Equals, because equal descriptions
            // always share a kind, and it leaves out the mutable PluginMnemocode.
            return type.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
