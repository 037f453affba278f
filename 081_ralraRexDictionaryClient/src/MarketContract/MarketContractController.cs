using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Core;
using ralraRex.Dictionary.Client.MarketContract.Cache;
using ralraRex.Dictionary.Client.MarketContract.Enums;
using ralraRex.Dictionary.Client.MarketContract.Plan;
using ralraRex.Dictionary.Client.MarketContract.SubEntities;
using ralraRex.Dictionary.Client.MarketContract.TableEditorItems;
using ralraRex.Dictionary.Client.MarketContract.Validation;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Dictionary.Client.MarketContract
{
    /// <summary>
    /// Контроллер маркетингового календаря
    /// </summary>
    internal class MarketContractController : BaseObjectController
    {
        #region Fields (2) 

        private readonly MarketContractBl _bl; // Бизнес-логика маркетингового календаря

        // Кеш-коллекция вычислителей фактических значений по критериям оценки маркетингового плана
        private readonly Dictionary<string, MarketContractFactCache> _factCache =
            new Dictionary<string, MarketContractFactCache>();

        #endregion Fields 

        #region Constructors (1) 

        public MarketContractController(IGridController gridController) : base(gridController)
        {
            _bl = new MarketContractBl();
        }

        #endregion Constructors 

        #region Methods

        /// <summary>
        /// Проверка возможности редактирования объекта
        /// </summary>
        /// <param name="editObject">Объект, над которым собираются выполнять комманду редактирования</param>
        /// <returns>Булевское значение: true - можно редактировать, false - нельзя редактировать</returns>
        public override bool CanModifyObject(IBusinessObject editObject)
        {
            var mc = (MarketContract)editObject;
            // Editing is allowed only for a contract that is not deleted (DateDeleted still
            // MinValue), is not IsFd, and is active. A network contract (IsNet) must also be
            // IsCenter. For example, a non-network active contract passes, and a network one with
            // IsCenter false does not.
            return mc.DateDeleted == DateTime.MinValue && !mc.IsFd && mc.IsActive && (!mc.IsNet || mc.IsCenter);
        }
        
        /// <summary>
        /// Вычисление фактического значения по заданным параметрам и сущностям
        /// </summary>
        /// <param name="dateFrom">Дата начала периода</param>
        /// <param name="dateTo">Дата окончания периода</param>
        /// <param name="mc">Обьект маркетингового плана</param>
        /// <param name="planParameter">Оцениваемый параметр плана</param>
        /// <param name="idGoodsGlobal">Глобальный идентификатор товара</param>
        /// <param name="idContractorGlobal">Глобальный идентификатор контрагента</param>
        /// <returns>Фактическое значение</returns>
        public decimal CalcFact(DateTime dateFrom,
                                    DateTime dateTo,
                                    MarketContract mc,
                                    PlanParameter planParameter,
                                    Guid idGoodsGlobal,
                                    Guid idContractorGlobal)
        {
            // The key holds the period, the plan parameter and the identity of the mc instance,
            // so each contract object gets its own entry whose CalcFact lambda keeps that mc.
            // Entries are never removed here, so the dictionary grows
            // by one per distinct key for the life of the controller.
            var cacheKey = string.Format("{0}|{1}|{2}|{3}", dateFrom, dateTo, planParameter, RuntimeHelpers.GetHashCode(mc));
            if (!_factCache.ContainsKey(cacheKey))
            {
                var cache = new MarketContractFactCache();
                // The lambda ignores its goods and member arguments and always computes for the
                // whole contract. The cache is expected to index that one result by goods and
                // contractor.
                cache.CalcFact = (g, m) => _bl.CalcFact(dateFrom, dateTo, mc, planParameter);
                _factCache.Add(cacheKey, cache);
            }

            var c = _factCache[cacheKey];
            // Goods and members are added on every call, including cache hits, so goods and
            // members added to the contract since the last call are fetched too.
            c.AddGoods(mc.GoodsValue);
            c.AddMembers(mc.GetFullListOfMembers());
            // Lookup is by global goods and contractor identifiers. Passing Guid.Empty for either
            // depends on how MarketContractFactCache handles it.
            return c[idGoodsGlobal, idContractorGlobal];
        }

        /// <summary>
        /// Перерасчет факта по сумме закупки
        /// </summary>
        /// <param name="mk">Объект маркетингового календаря</param>
        /// <param name="planPurchaseSum">Плановая сумма закупки</param>
        /// <param name="planSaleSum">Плановая сумма продажи</param>
        /// <returns>Статистика по сумме закупки</returns>
        public MarketContractPurchaseSumStats RefreshFactPurchaseSum(
            MarketContract mk,
            decimal planPurchaseSum,
            decimal planSaleSum)
        {
            return _bl.RefreshFactPurchaseSum(mk, planPurchaseSum, planSaleSum);
        }

        /// <summary>
        /// Расчет статистики по бонусам
        /// </summary>
        /// <param name="dateFrom">Дата начала периода</param>
        /// <param name="dateTo">Дата окончания периода</param>
        /// <param name="goods">Набор товаров</param>
        /// <param name="members">Набор участников</param>
        /// <param name="planParameter">Оцениваемый параметр плана</param>
        /// <param name="bonusUnit">Ед. измерения бонуса</param>
        /// <param name="mc">Маркетинговый план поставщика</param>
        /// <returns>Статистка по бонусам</returns>
        public MarketContractBonusStats RefreshMarketContractBonusStats(
            DateTime dateFrom,
            DateTime dateTo,
            MarketContractGoods[] goods,
            MarketContractMember[] members,
            PlanParameter planParameter,
            BonusUnit bonusUnit,
            MarketContract mc)
        {
            return _bl.RefreshMarketContractBonusStats(dateFrom, dateTo, goods, members, planParameter, bonusUnit, mc);
        }

        /// <summary>
        /// Загрузка бонусов контрагентов для указанного МК
        /// </summary>
        public List<MarketContractContractorBonus> MarketContractContractorBonusLoad(Guid marketContractId)
        {
            return _bl.MarketContractContractorBonusLoad(marketContractId);
        }

        /// <summary>
        /// Сохранение бонусов для контрагента МК
        /// </summary>
        public void MarketContractContractorBonusSaveOrUpdate(MarketContractContractorBonus m)
        {
            _bl.MarketContractContractorBonusSave(m);
        }

        /// <summary>
        /// Проверка существования МК
        /// </summary>
        public bool MarketContractExists(Guid guid)
        {
            return _bl.MarketContractExists(guid);
        }

        #region Overrides

        /// <summary>
        /// Загрузка веб-объекта маркетингового календаря
        /// </summary>
        /// <param name="dataRowItem">Строка списка маркетинговых календарей для редактирования</param>
        /// <param name="editMode">Режим редактирования (новый объект, просмотр по идентификатору, редактирование по идентификатору)</param>
        /// <returns>Веб-объект маркетингового календаря</returns>
        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // A New edit mode always loads with Guid.Empty, even if a row is given. Any other mode
            // needs a row with a non-empty Guid.
            var guid = (editMode == EEditMode.New || dataRowItem == null) ? Guid.Empty : dataRowItem.Guid;
            // This rejects view or modify requests that have no row or whose row Guid is empty,
            // before anything reaches the business logic.
            if (guid == Guid.Empty && editMode != EEditMode.New)
                throw new ArgumentException("dataRowItem");

            // The second argument is true only for Modify, so View loads through the same call
            // with that flag false.
            var mk = _bl.Load(guid, editMode == EEditMode.Modify, false);

            // Обработчик проверки ошибок строк
            if (CanModifyObject(mk))
                mk.ValidateGoods = OnValidateGoods;            

            return mk;
        }

        /// <summary>
        /// Сохранение веб-объекта маркетингового календаря
        /// </summary>
        /// <param name="item">Веб-объект маркетингового календаря</param>
        public override void Save(IBusinessObject item)
        {
            _bl.Save((MarketContract)item);
        }

        public override BaseForm EditForm
        {
            get { return new MarketContractForm(); }
        }

        /// <summary>
        /// Признак поддержки навигации
        /// </summary>
        public override bool CanNavigate
        {
            get { return true; }
        }

        /// <summary>
        /// Признак поддержки блокировки редактирования веб-объекта маркетингового календаря
        /// </summary>
        public override bool Lockable
        {
            get { return true; }
        }

        /// <summary>
        /// Ресурс для редактирования маркетингового календаря
        /// </summary>
        public override string LockResourceCode
        {
            // The lock resource code is shared by every market contract edit, delete and restore,
            // so changing it affects which operations block one another.
            get { return "MARKET_CONTRACT"; }
        }

        #endregion Overrides

        /// <summary>
        /// Событие проверки ошибок в строке календаря
        /// </summary>
        private void OnValidateGoods(object sender, ValidationArgs e)
        {
            var mc = (MarketContract)sender;
            var lv = (MarketContractGoods)e.Item;

            // Only Table and Item levels are accepted. Any other level throws, so adding a new
            // ValidationLevel value needs a case here.
            switch (e.Level)
            {
                case ValidationLevel.Table: break;
                case ValidationLevel.Item: break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        
        /// <summary>
        /// Проверка веб-объекта маркетингового календаря на ошибки
        /// </summary>
        /// <param name="editObject">Маркетинговый календарь, ошибки которого необходимо определить</param>
        /// <returns>Признак продолжения команды сохранения</returns>
        public bool ValidateObject(IBusinessObject editObject)
        {
            var mc = (MarketContract)editObject;
            // a1 gathers the contract-level errors. The order here is the order they are added to
            // the arguments.
            var a1 = new ValidationArgs(mc);            
            a1.AddError(new InvalidMarketContractDateValidationError(mc));
            a1.AddError(new InvalidMarketContractPeriodValidationError(mc));
            a1.AddError(new InvalidMarketContractPlanSaleSumPeriodValidationError(mc));
            a1.AddError(new InvalidMarketContractNameValidationError(mc));
            a1.AddError(new InvalidMarketContractContractorValidationError(mc));
            a1.AddError(new InvalidMarketContractGoodsValidationError(mc));
            a1.AddError(new InvalidMarketContractMembersValidationError(mc));
            
            // a3 holds only the summary of item warnings from the goods rows, kept apart from a1
            // so the two can be weighed differently.
            var a3 = new ValidationArgs(mc);
            ValidationUtils.GetValidationItemSummaryWarnings(a3, mc.GoodsValue);

            // Returns false when any error is present. Warnings alone still let the save go on.
            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(a1, a3);
        }        

        #endregion Methods 

        /// <summary>
        /// Удаление веб объекта календаря
        /// </summary>
        public void Delete(DataRowItem dataRowItem)
        {
            // The delete runs under the record lock for MARKET_CONTRACT. The grid row is refreshed
            // only after the operation returns.
            LockableObjectOperation(_bl.Delete, dataRowItem);
            RefreshGrid(dataRowItem);
        }

        /// <summary>
        /// Восстановление веб объекта календаря
        /// </summary>
        public void Restore(DataRowItem dataRowItem)
        {
            // This uses the same lock-then-refresh order as Delete.
            LockableObjectOperation(_bl.Restore, dataRowItem);
            RefreshGrid(dataRowItem);
        }
    }
}
