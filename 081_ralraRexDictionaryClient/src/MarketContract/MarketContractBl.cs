/*
 * Client-side data access for market contracts. Each public method wraps one stored procedure or
 * one SQL query through CustomDataService and maps the result. Contracts and their lists go to the
 * server as XML built by ObjectXmlSerializer. Results come back as typed objects through
 * GenericCollectionDataLoader or as a DataSet read by hand. Empty ids and dates become DBNull
 * through GuidOrNull and DateOrNull. An empty result usually becomes an empty object or list, but
 * the report tables return null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using ralraRex.Dictionary.Client.MarketContract.Enums;
using ralraRex.Dictionary.Client.MarketContract.Plan;
using ralraRex.Dictionary.Client.MarketContract.SubEntities;
using ralraRex.Dictionary.Client.MarketContract.TableEditorItems;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Extensions;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.MarketContract
{
    /// <summary>
    /// Бизнес-логика маркетингового календаря: хранимые процедуры MARKET_CONTRACT_* сервера,
    /// договор и его списки передаются в XML.
    /// </summary>
    public class MarketContractBl
    {
        /// <summary>
        /// Загрузка договора; Guid.Empty - новый договор (процедура получает NULL)
        /// </summary>
        public MarketContract Load(Guid idMarketContract, bool isModify, bool isCopy)
        {
            var mc = CustomDataService.ExecStoredProc("MARKET_CONTRACT_LOAD", new[]
                {
                    CustomDataService.CreateNullableSqlParameter("@ID_MARKET_CONTRACT", SqlDbType.UniqueIdentifier, GuidOrNull(idMarketContract)),
                    CustomDataService.CreateSqlParameter("@IS_MODIFY", SqlDbType.Bit, isModify),
                    CustomDataService.CreateSqlParameter("@IS_COPY", SqlDbType.Bit, isCopy)
                }).AsCustomDataServiceReader<GenericCollectionDataLoader<MarketContract>>().Single;

            // There are three outcomes. A row found is returned. No row for an empty id gives a
            // blank new MarketContract. No row for a real id throws with that id in the message.
            if (mc == null && idMarketContract != Guid.Empty)
                throw new InvalidOperationException(string.Format("Маркетинговый договор {0} не найден", idMarketContract));

            return mc ?? new MarketContract();
        }

        public void Save(MarketContract item)
        {
            // The id goes in its own parameter beside the XML of the whole contract object, and
            // the procedure's result is not read.
            CustomDataService.ExecStoredProc("MARKET_CONTRACT_SAVE", new[]
                {
                    CustomDataService.CreateSqlParameter("@ID_MARKET_CONTRACT", SqlDbType.UniqueIdentifier, item.IdMarketContract),
                    CustomDataService.CreateSqlParameter("@XMLDATA", SqlDbType.NText, ObjectXmlSerializer.ToXml(item).InnerXml)
                }).AsNonQuery();
        }

        public void Delete(DataRowItem item)
        {
            // Delete and Restore differ only in the procedure name; both take the contract id from
            // the row's Guid.
            ExecById("MARKET_CONTRACT_DEL", item.Guid);
        }

        public void Restore(DataRowItem item)
        {
            ExecById("MARKET_CONTRACT_RESTORE", item.Guid);
        }

        public bool MarketContractExists(Guid idMarketContract)
        {
            // This is a parameterized count query, not a procedure; any count above zero means the
            // contract exists.
            object count = CustomDataService.ExecText(
                "SELECT COUNT(*) FROM MARKET_CONTRACT WHERE ID_MARKET_CONTRACT = @ID_MARKET_CONTRACT",
                CustomDataService.CreateSqlParameter("@ID_MARKET_CONTRACT", SqlDbType.UniqueIdentifier, idMarketContract)).AsScalar();
            return Convert.ToInt32(count) > 0;
        }

        /// <summary>
        /// Фактические значения параметра плана за период по товарам и участникам договора
        /// </summary>
        public MarketContractPlanParameterFact[] CalcFact(DateTime dateFrom, DateTime dateTo, MarketContract mc, PlanParameter planParameter)
        {
            // Both dates go through DateOrNull, so DateTime.MinValue sends NULL. Goods and the
            // list from GetFullListOfMembers go as separate XML lists, and the plan parameter goes
            // as its int value.
            return CustomDataService.ExecStoredProc("MARKET_CONTRACT_CALC_FACT", new[]
                {
                    CustomDataService.CreateNullableSqlParameter("@DATE_FROM", SqlDbType.DateTime, DateOrNull(dateFrom)),
                    CustomDataService.CreateNullableSqlParameter("@DATE_TO", SqlDbType.DateTime, DateOrNull(dateTo)),
                    CustomDataService.CreateSqlParameter("@PLAN_PARAMETER", SqlDbType.Int, (int)planParameter),
                    CustomDataService.CreateSqlParameter("@GOODS", SqlDbType.NText, ObjectXmlSerializer.ToXml(mc.GoodsValue, "GOODS").InnerXml),
                    CustomDataService.CreateSqlParameter("@MEMBERS", SqlDbType.NText, ObjectXmlSerializer.ToXml(mc.GetFullListOfMembers(), "MEMBER").InnerXml)
                }).AsCustomDataServiceReader<GenericCollectionDataLoader<MarketContractPlanParameterFact>>().Collection.ToArray();
        }

        /// <summary>
        /// Факт и процент выполнения плана по суммам закупки и продажи
        /// </summary>
        public MarketContractPurchaseSumStats RefreshFactPurchaseSum(MarketContract mk, decimal planPurchaseSum, decimal planSaleSum)
        {
            // If the procedure returns no row, the result still holds the two plan sums passed in,
            // with all other fields left at their defaults.
            return CustomDataService.ExecStoredProc("MARKET_CONTRACT_PURCHASE_SUM_STATS", new[]
                {
                    CustomDataService.CreateSqlParameter("@PLAN_PURCHASE_SUM", SqlDbType.Money, planPurchaseSum),
                    CustomDataService.CreateSqlParameter("@PLAN_SALE_SUM", SqlDbType.Money, planSaleSum),
                    CustomDataService.CreateSqlParameter("@XMLDATA", SqlDbType.NText, ObjectXmlSerializer.ToXml(mk).InnerXml)
                }).AsCustomDataServiceReader<GenericCollectionDataLoader<MarketContractPurchaseSumStats>>().Single
                ?? new MarketContractPurchaseSumStats { PlanPurchaseSum = planPurchaseSum, PlanSaleSum = planSaleSum };
        }

        /// <summary>
        /// План, факт и прогноз бонуса по товарам и участникам за период
        /// </summary>
        public MarketContractBonusStats RefreshMarketContractBonusStats(DateTime dateFrom, DateTime dateTo,
            MarketContractGoods[] goods, MarketContractMember[] members, PlanParameter planParameter, BonusUnit bonusUnit, MarketContract mc)
        {
            // Unlike CalcFact, goods and members come in as arguments, and the whole contract is
            // also sent in @XMLDATA. No row gives an empty stats object.
            return CustomDataService.ExecStoredProc("MARKET_CONTRACT_BONUS_STATS", new[]
                {
                    CustomDataService.CreateNullableSqlParameter("@DATE_FROM", SqlDbType.DateTime, DateOrNull(dateFrom)),
                    CustomDataService.CreateNullableSqlParameter("@DATE_TO", SqlDbType.DateTime, DateOrNull(dateTo)),
                    CustomDataService.CreateSqlParameter("@PLAN_PARAMETER", SqlDbType.Int, (int)planParameter),
                    CustomDataService.CreateSqlParameter("@BONUS_UNIT", SqlDbType.Int, (int)bonusUnit),
                    CustomDataService.CreateSqlParameter("@GOODS", SqlDbType.NText, ObjectXmlSerializer.ToXml(goods, "GOODS").InnerXml),
                    CustomDataService.CreateSqlParameter("@MEMBERS", SqlDbType.NText, ObjectXmlSerializer.ToXml(members, "MEMBER").InnerXml),
                    CustomDataService.CreateSqlParameter("@XMLDATA", SqlDbType.NText, ObjectXmlSerializer.ToXml(mc).InnerXml)
                }).AsCustomDataServiceReader<GenericCollectionDataLoader<MarketContractBonusStats>>().Single
                ?? new MarketContractBonusStats();
        }

        public List<MarketContractContractorBonus> MarketContractContractorBonusLoad(Guid idMarketContract)
        {
            return CustomDataService.ExecStoredProc("MARKET_CONTRACT_CONTRACTOR_BONUS_LOAD", new[]
                {
                    CustomDataService.CreateSqlParameter("@ID_MARKET_CONTRACT", SqlDbType.UniqueIdentifier, idMarketContract)
                }).AsCustomDataServiceReader<GenericCollectionDataLoader<MarketContractContractorBonus>>().Collection;
        }

        public void MarketContractContractorBonusSave(MarketContractContractorBonus item)
        {
            // Saves one row per call. An ID of Guid.Empty is sent as NULL @ID, and a row with no
            // deletion date is sent with NULL @DATE_DELETED.
            CustomDataService.ExecStoredProc("MARKET_CONTRACT_CONTRACTOR_BONUS_SAVE", new[]
                {
                    CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.UniqueIdentifier, GuidOrNull(item.ID)),
                    CustomDataService.CreateSqlParameter("@ID_MARKET_CONTRACT", SqlDbType.UniqueIdentifier, item.ID_MARKET_CONTRACT),
                    CustomDataService.CreateSqlParameter("@SUM_FROM", SqlDbType.Money, item.SUM_FROM),
                    CustomDataService.CreateSqlParameter("@BONUS", SqlDbType.Decimal, item.BONUS),
                    CustomDataService.CreateNullableSqlParameter("@DATE_DELETED", SqlDbType.DateTime, (object)item.DATE_DELETED ?? DBNull.Value)
                }).AsNonQuery();
        }

        /// <summary>
        /// Участники указанных групп контрагентов одним запросом (у каждого - его группа)
        /// </summary>
        public List<MarketContractMember> MembersGroupMembersLoad(List<MarketContractMembersGroup> groups)
        {
            // All group ids go in one XML list, so a single call loads the members of any number
            // of groups. An empty groups list still makes the call.
            var ids = groups.Select(g => g.IdContractorGroupGlobal).ToList();
            DataSet ds = CustomDataService.ExecStoredProc("MARKET_CONTRACT_MEMBERS_GROUP_MEMBERS_LOAD", new[]
                {
                    CustomDataService.CreateSqlParameter("@XMLPARAMS", SqlDbType.NText, ObjectXmlSerializer.ToXml(ids, "ID_CONTRACTOR_GROUP_GLOBAL").InnerXml)
                }).AsDataSet();

            var result = new List<MarketContractMember>();
            // A result with no table gives an empty list.
            if (ds.Tables.Count == 0)
                return result;

            foreach (DataRow r in ds.Tables[0].Rows)
            {
                result.Add(new MarketContractMember
                    {
                        IdContractorGroupGlobal = r["ID_CONTRACTOR_GROUP_GLOBAL"] == DBNull.Value ? (Guid?)null : (Guid)r["ID_CONTRACTOR_GROUP_GLOBAL"],
                        IdContractorGlobal = (Guid)r["ID_CONTRACTOR_GLOBAL"],
                        Name = Convert.ToString(r["NAME"]),
                        Address = ds.Tables[0].Columns.Contains("ADDRESS") ? Convert.ToString(r["ADDRESS"]) : null
                    });
            }
            return result;
        }

        /// <summary>
        /// Проверка пересечения добавляемых участников и групп с уже входящими в договор.
        /// Пустая строка - пересечений нет, иначе - текст для пользователя.
        /// </summary>
        public string CheckMembersIntersection(MarketContract mc, List<MarketContractMembersGroup> groups, List<MarketContractMember> members)
        {
            // The old side is the contract's current members and groups, and the new side is what
            // is being added. Each is sent as its own XML list.
            var found = CustomDataService.ExecStoredProc("MARKET_CONTRACT_CHECK_MEMBERS_INTERSECTION", new[]
                {
                    CustomDataService.CreateSqlParameter("@OLD_MEMBERS", SqlDbType.NText, ObjectXmlSerializer.ToXml(mc.MembersValue, "MEMBER").InnerXml),
                    CustomDataService.CreateSqlParameter("@OLD_MEMBERS_GROUPS", SqlDbType.NText, ObjectXmlSerializer.ToXml(mc.MembersGroupsValue, "MEMBERS_GROUPS").InnerXml),
                    CustomDataService.CreateSqlParameter("@NEW_MEMBERS", SqlDbType.NText, ObjectXmlSerializer.ToXml(members, "MEMBER").InnerXml),
                    CustomDataService.CreateSqlParameter("@NEW_MEMBERS_GROUPS", SqlDbType.NText, ObjectXmlSerializer.ToXml(groups, "MEMBERS_GROUPS").InnerXml)
                }).AsCustomDataServiceReader<GenericCollectionDataLoader<CheckMembersIntersectionResult>>().Collection;

            return FormatIntersection(found);
        }

        /// <summary>
        /// Одна строка на найденный дубль: "группа/участник НОВЫЙ - уже в договоре как группа/участник СТАРЫЙ"
        /// </summary>
        internal static string FormatIntersection(IEnumerable<CheckMembersIntersectionResult> found)
        {
            // For example, a row with NEW_IS_GROUP true, NEW "A", OLD_IS_GROUP false and OLD "B"
            // gives the line Группа "A" - уже в договоре: участник "B", followed by a line break.
            // No rows give an empty string.
            var sb = new StringBuilder();
            foreach (var r in found)
            {
                sb.AppendFormat("{0} \"{1}\" - уже в договоре: {2} \"{3}\"",
                    r.NEW_IS_GROUP ? "Группа" : "Участник", r.NEW,
                    r.OLD_IS_GROUP ? "группа" : "участник", r.OLD);
                sb.AppendLine();
            }
            return sb.ToString();
        }

        public DataTable Report1(Guid idMarketContract)
        {
            return ReportTable("MARKET_CONTRACT_REPORT_1", idMarketContract);
        }

        public DataTable Report2(Guid idMarketContract)
        {
            return ReportTable("MARKET_CONTRACT_REPORT_2", idMarketContract);
        }

        /// <summary>
        /// Отчёт 3: закупки по поставщикам, закупки по товарам и их цены, продажи по товарам и их цены
        /// </summary>
        public Tuple<List<Report3Result>, List<Report3Result>, List<Report3ResultPrice>, List<Report3Result>, List<Report3ResultPrice>> Report3(Guid idMarketContract)
        {
            // The five result tables are read by position, matching the tuple order: 0 purchases
            // by supplier, 1 purchases by goods, 2 their prices, 3 sales by goods, 4 their prices.
            DataSet ds = CustomDataService.ExecStoredProc("MARKET_CONTRACT_REPORT_3", new[]
                {
                    CustomDataService.CreateSqlParameter("@ID_MARKET_CONTRACT", SqlDbType.UniqueIdentifier, idMarketContract)
                }).AsDataSet();

            return Tuple.Create(
                Rows<Report3Result>(ds, 0),
                Rows<Report3Result>(ds, 1),
                Rows<Report3ResultPrice>(ds, 2),
                Rows<Report3Result>(ds, 3),
                Rows<Report3ResultPrice>(ds, 4));
        }

        private static List<T> Rows<T>(DataSet ds, int index) where T : new()
        {
            // A missing table gives an empty list, so a result with fewer tables than expected
            // still builds the whole tuple.
            return ds.Tables.Count > index ? ds.Tables[index].DataTableToList<T>() : new List<T>();
        }

        /// <summary>
        /// Первая таблица результата; null - данных для отчёта нет
        /// </summary>
        private static DataTable ReportTable(string procedureName, Guid idMarketContract)
        {
            DataSet ds = CustomDataService.ExecStoredProc(procedureName, new[]
                {
                    CustomDataService.CreateSqlParameter("@ID_MARKET_CONTRACT", SqlDbType.UniqueIdentifier, idMarketContract)
                }).AsDataSet();

            // Null covers both a missing table and a table without rows, so callers of Report1 and
            // Report2 need to check only for null.
            return (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0) ? ds.Tables[0] : null;
        }

        private static void ExecById(string procedureName, Guid idMarketContract)
        {
            // Used by Delete and Restore; the procedure's result is not read.
            CustomDataService.ExecStoredProc(procedureName, new[]
                {
                    CustomDataService.CreateSqlParameter("@ID_MARKET_CONTRACT", SqlDbType.UniqueIdentifier, idMarketContract)
                }).AsNonQuery();
        }

        private static object GuidOrNull(Guid id)
        {
            // Guid.Empty, the default of an unset Guid, becomes DBNull.Value; any other id is
            // passed through boxed.
            return id == Guid.Empty ? (object)DBNull.Value : id;
        }

        private static object DateOrNull(DateTime date)
        {
            // DateTime.MinValue, the default of an unset DateTime, becomes DBNull.Value; any other
            // date is passed through unchanged.
            return date == DateTime.MinValue ? (object)DBNull.Value : date;
        }
    }
}
