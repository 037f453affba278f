/*
 * Loads the cashier's sales plans for market contracts, shows them in a dialog, and reads the
 * bonus sums paid to the pharmacist. GetSalePlan filters active contracts from the cache for the
 * own contractor and flattens their plans into rows. It then writes those rows to a SQL Server
 * temporary table and calls a stored procedure on the same connection, turning its result into
 * plan objects. ShowSalePlan hands that list to a modal form whose size a nested helper restores
 * before showing and saves after closing. GetProvisorBonus calls a second stored procedure and
 * returns its first result table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMBusinessLogic.Caches.MarketContractCaches;
using ralraRex.ARMCacheManager;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMUtils;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Dictionary.Client.MarketContract;
using ralraRex.Dictionary.Client.MarketContract.Plan;
using ralraRex.Dictionary.Client.MarketContract.Enums;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Runtime.Caching;
using System.Windows.Forms;
using ralraRex.ARMCasher;

namespace ralraRex.ARMCasherNew
{
    internal partial class MarketContractManager : MultiServerBL
    {
        #region внутренний класс реализующий сохранение и загрузку настроек формы
        /// <summary>
        /// Keeps a form's width and height in an XML file from Utils.ConfigFile, which takes the
        /// current user and the given file name. Load and save errors are passed to a message-box
        /// handler with Retry and Cancel buttons.
        /// </summary>
        private class FormSettingsManager
        {
            #region конструкторы
            /// <summary>
            /// Конструктор
            /// </summary>
            /// <param name="fileName">Имя файла с сохраненными настройками</param>
            public FormSettingsManager(string fileName)
            {
                this._exceptionHandler = new MessageBoxXmlSettingsManagerExceptionHandler(MessageBoxButtons.RetryCancel);
                this._manager = new XmlSettingsManager<FormSettings>(
                    new FileXmlSettingsRepositoryProvider(ralraRex.MetaData.Core.Utils.ConfigFile(SecurityContextEx.Context.User, fileName)));
            }
            #endregion

            #region методы
            /// <summary>
            /// Применение настроек
            /// </summary>
            /// <param name="form">Форма для которой применяются настройки</param>
            public void ApplySettings(Form form)
            {
                FormSettings settings;
                this._manager.Load(out settings, this._exceptionHandler);
                // When nothing is loaded, the form keeps its designer size.
                if (settings == null) return;

                form.Width = settings.Width;
                form.Height = settings.Height;
            }

            /// <summary>
            /// Сохранение настроек
            /// </summary>
            /// <param name="form">Форма, с которой сохраняются настройки</param>
            public void StoreSettings(Form form)
            {
                FormSettings settings = new FormSettings
                {
                    Height = form.Height,
                    Width = form.Width,
                };
                // Only the size is written; any other form state is not persisted.
                this._manager.Save(settings, this._exceptionHandler);
            }
            #endregion

            #region поля
            /// <summary>
            /// Обработчик ошибок при чтении/записи настроек
            /// </summary>
            private readonly IXmlSettingsManagerExceptionHandler _exceptionHandler;

            /// <summary>
            /// Менеджер настроек
            /// </summary>
            private readonly XmlSettingsManager<FormSettings> _manager;
            #endregion

            #region внутренний класс, реализующий информацию о настройках формы, которая будет сериализована
            /// <summary>
            /// Информация о настройках формы, которая будет сериализована
            /// </summary>
            private class FormSettings
            {
                /// <summary>
                /// Ширина
                /// </summary>
                [XmlProperty]
                public int Width { get; set; }

                /// <summary>
                /// Высота
                /// </summary>
                [XmlProperty]
                public int Height { get; set; }
            }
            #endregion
        }
        #endregion

        #region методы
        /// <summary>
        /// Получение списка планов продаж
        /// </summary>
        /// <param name="idCashRegister">Код кассового сайта для которого нужно получить план</param>
        public static List<MarketContractSalePlan> GetSalePlan(long idCashRegister)
        {
            List<MarketContractSalePlan> plan = new List<MarketContractSalePlan>();

            // In offline mode the server cannot be reached, so an empty list is returned without
            // logging the count.
            if (ralraRex.ARMUtils.DBUtils.IsOffline) { return plan; }

            // With no own contractor the id is Guid.Empty, and the check below then skips all
            // work, leaving the result empty.
            Guid idContractor = DataSyncBL.Instance.ContractorSelf != null ? DataSyncBL.Instance.ContractorSelf.ID_CONTRACTOR_GLOBAL : Guid.Empty;

            if ((idContractor != Guid.Empty) && (MarketContractCache.ActiveContracts != null))
            {
                // Keeps only contracts measured by sum, of Sale or Mixed type, that have at least
                // one goods plan with an entry for this contractor.
                IEnumerable<MarketContract> contracts = MarketContractCache.ActiveContracts.Where(x => (x.ContractByValue == ContractBy.Sum) && ((x.ContractTypeValue == ContractType.Sale) || (x.ContractTypeValue == ContractType.Mixed)) && (x.PlanValue.Any(y=>y.Value.Keys.Any(z=>z == idContractor))));

                // The column order here must match the temporary table created below, because
                // SqlBulkCopy without column mappings matches columns by position.
                DataTable table = new DataTable();
                table.Columns.Add("id_market_contract", typeof(Guid));
                table.Columns.Add("market_contract_name", typeof(String));
                table.Columns.Add("priority", typeof(Int32));
                table.Columns.Add("date_from", typeof(DateTime));
                table.Columns.Add("provisor_bonus_unit", typeof(String));
                table.Columns.Add("PLAN_ID_CONTRACTOR_GLOBAL", typeof(Guid));
                table.Columns.Add("PLAN_ID_GOODS_GLOBAL", typeof(Guid));
                table.Columns.Add("PLAN_PLAN_PARAMETER", typeof(String));
                table.Columns.Add("PLAN_VALUE", typeof(Decimal));

                foreach (MarketContract mc in contracts)
                {
                    foreach (var goodsPlan in mc.PlanValue)
                    {
                        foreach (var g in goodsPlan.Value.Where(x => x.Key == idContractor).Select(x => x.Value))
                        {
                            // Only sum-of-sales and granted-markup parameters with a positive
                            // value become rows. For example, a goods item with SaleSum 1500 and
                            // SumGrantedMarkup 0 yields one row.
                            foreach (KeyValuePair<PlanParameter, PlanParameterValue> d in g.Where(x => ((x.Key == PlanParameter.SaleSum) || (x.Key == PlanParameter.SumGrantedMarkup)) && ((decimal)x.Value.Value > (decimal)0)))
                            {
                                // Each row is one contract, goods item and plan parameter;
                                // goodsPlan.Key is the goods id and d.Key the parameter.
                                table.Rows.Add(new Object[] { mc.IdMarketContract, mc.Name, mc.Priority, mc.DateFrom, mc.ProvisorBonusUnit, idContractor, goodsPlan.Key, d.Key, d.Value.Value });
                            }
                        }
                    }
                }

                if (table.Rows.Count > 0)
                {
                    try
                    {
                        // A temporary table exists only in the session that created it, so the
                        // create, the bulk copy and the procedure call must all use this one open
                        // connection.
                        using(SqlConnection con = new SqlConnection(MultiServerBL.ServerConnectionString))
                        {
                            con.Open();

                            #region Вставка таблицы с данными
                            // The table is created on each call; it is dropped when the connection
                            // closes at the end of the using block.
                            using (SqlCommand cmd = new SqlCommand(@"create table #MARKET_CONTRACT_CASH 
                                                                (id_market_contract uniqueidentifier,
                                                                 market_contract_name varchar(max),
                                                                 priority int,
                                                                 date_from datetime,
                                                                 provisor_bonus_unit varchar(3),
                                                                 PLAN_ID_CONTRACTOR_GLOBAL uniqueidentifier,
                                                                 PLAN_ID_GOODS_GLOBAL uniqueidentifier,
                                                                 PLAN_PLAN_PARAMETER varchar(max),
                                                                 PLAN_VALUE decimal(15,7))", con))
                            {
                                cmd.ExecuteNonQuery();
                            }

                            using(SqlBulkCopy bulk = new SqlBulkCopy(con))
                            {
                                bulk.DestinationTableName = "#MARKET_CONTRACT_CASH";
                                bulk.WriteToServer(table);
                            }
                            #endregion

                            // The procedure is given only the cash register id as a parameter.
                            using(SqlCommand com = new SqlCommand("dbo.market_contract_get_sale_plan", con) { CommandType = CommandType.StoredProcedure })
                            {
                                com.Parameters.AddWithValue("id_cash_register", idCashRegister);

                                using (SqlDataReader reader = com.ExecuteReader())
                                {
                                    DataTable dt = new DataTable();
                                    dt.Load(reader);

                                    // The reader is loaded into a DataTable first and then mapped
                                    // to MarketContractSalePlan objects by SqlLoaderEx.
                                    plan = new SqlLoaderEx<MarketContractSalePlan>().GetList(dt);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure in the database steps is logged and swallowed; plan is
                        // assigned only after the reader is loaded, so the caller gets an empty
                        // list.
                        ARMLogger.Error("Ошибка при загрузке планов продаж");
                        ARMLogger.Error(ex.ToString());
                    }
                }
            }

            ARMLogger.Trace("Количество загруженных планов продаж: {0}", plan.Count);

            return plan;
        }

        /// <summary>
        /// Вывод списка плана продаж
        /// </summary>
        public static void ShowSalePlan(List<MarketContractSalePlan> plan, EventHandler onSelectGoodsPlan)
        {
            // The settings file name is fixed, so all calls share one saved size for the current
            // user.
            FormSettingsManager manager = new FormSettingsManager("FrmMarketContractSalePlan.xml");

            using (FrmMarketContractSalePlan form = new FrmMarketContractSalePlan(plan))
            {
                // Size is applied before ShowDialog so the form opens at the saved size.
                manager.ApplySettings(form);
                form.SelectGoodsPlan += onSelectGoodsPlan;
                form.ShowDialog();
                // Settings are stored after the dialog closes but before the using block disposes
                // the form, while its size can still be read.
                manager.StoreSettings(form);
            }
        }

        /// <summary>
        /// Получение данных о перечислениях поставщика по кассовому сайту
        /// </summary>
        /// <param name="user">Информация о пользователе</param>
        /// <param name="cashSession">Кассовая сессия, в которой провели продажу</param>
        /// <param name="idCashRegister">Код кассового сайта на котором произошла продажа</param>
        public static DataTable GetProvisorBonus(User user, CASH_SESSION cashSession, long idCashRegister)
        {
            // A null cash session is sent as Guid.Empty through the nullable-parameter helper; the
            // user number and register id are sent as bigint.
            DataSet ds = CustomDataService.ExecStoredProc("MARKET_CONTRACT_GET_PROVISOR_SALE_BONUS_SUM", new SqlParameter[] {
                                                                                                                    CustomDataService.CreateSqlParameter("@USER_NUM", SqlDbType.BigInt, user.User_num),
                                                                                                                    CustomDataService.CreateNullableSqlParameter("@ID_CASH_SESSION_GLOBAL", SqlDbType.UniqueIdentifier, cashSession != null ? cashSession.ID_CASH_SESSION_GLOBAL : Guid.Empty),
                                                                                                                    CustomDataService.CreateSqlParameter("@ID_CASH_REGISTER", SqlDbType.BigInt, idCashRegister)
                                                                                                                }).AsDataSet();
            // Only the first table of the result set is returned to the caller.
            return ds.Tables[0];
        }
        #endregion
    }
}
