using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.ActRevaluation2.Client.Helpers;
using ralraRex.ActRevaluation2.Server;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.SupplierDataCheck;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Server;
using ralraRex.Movement.BusinessObjects;
using ralraRex.Movement.Server;
using Newtonsoft.Json;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.ActRevaluation2.Client;

namespace ralraRex.ActRevaluation2.Automation
{
    /// <summary>
    /// Решает вопрос об автоматической переоценке по спискам контролей данных поставщика.
    /// </summary>
    public class AutoRevaluationBySupplierDataChecks
    {
        #region private fields
        /// <summary>
        /// Бизнес-логика документа переоценки.
        /// </summary>
        private readonly ACT_REVALUATION2_BL _bl;
        /// <summary>
        /// Объект журнала.
        /// </summary>
        private readonly AutoRevaluationJournalForm _journal;
        /// <summary>
        /// Текущие настройки.
        /// </summary>
        private AutoRevaluationSetting _setting;
        /// <summary>
        /// Валидатор для проверки по спискам контролей на карантин.
        /// </summary>
        private ISupplierDataValidator _supplierDataValidatorForQuarantine;
        /// <summary>
        /// Валидатор для проверки по спискам контролей на переоценку.
        /// </summary>
        private ISupplierDataValidator _supplierDataValidatorForRevaluate;
        /// <summary>
        /// Сгенерированный акт переоценки на основе заданных параметров.
        /// </summary>
        private ACT_REVALUATION2 _act;
        /// <summary>
        /// Партии акта переоценки.
        /// </summary>
        private IList<ACT_REVALUATION2_ITEM> _checkedItems;
        #endregion

        /// <summary>
        /// Конструктор.
        /// </summary>
        public AutoRevaluationBySupplierDataChecks()
        {
            _journal = new AutoRevaluationJournalForm();
            _bl = new ACT_REVALUATION2_BL();
        }

        #region private properties
        /// <summary>
        /// Текущие настройки.
        /// </summary>
        private AutoRevaluationSetting Setting { get { return _setting; } }
        /// <summary>
        /// Валидатор для проверки по спискам контролей на пеерцену.
        /// </summary>
        private ISupplierDataValidator SupplierDataValidatorForRevaluate { get { return _supplierDataValidatorForRevaluate; } }
        /// <summary>
        /// Валидатор для проверки по спискам контролей на карантин.
        /// </summary>
        private ISupplierDataValidator SupplierDataValidatorForQuarantine { get { return _supplierDataValidatorForQuarantine; } }
        #endregion

        #region initializing
        /// <summary>
        /// Инициализация текущих настроек.
        /// </summary>
        private void InitSetting()
        {
            // The pricing condition parameters feed the expression factory that both validators
            // use to evaluate checks.
            IList<PRICING_CONDITION_PARAM> parameters = (new PRICING_CONDITION_PARAM_BL()).LoadParameterTypes();
            SettingsExpressionFactory factory =
                 new SettingsExpressionFactory(parameters, new CachedHierarchicalTableProvider());
            IList<SupplierCheckProjection> lstAllSupplierChk =
                 new ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataChecks_BL().LoadSupplierChecks();
            _setting = JsonConvert.DeserializeObject<AutoRevaluationSetting>(SysOption.GetValue("AUTO_REVALUATION_WITH_SUP_CHECK"));
            // All four parts of the setting are required. An empty control list or store type
            // list, or an empty quarantine store type, aborts with a settings exception.
            if (!_setting.QuarantineControls.Any() || !_setting.RevaluationControls.Any() ||
                !_setting.RevaluationStoreTypes.Any() || _setting.QuarantineStoreType == Guid.Empty)
            {
                throw new AutoRevaluationSettingNotInitializeException("Для корректной работы необходимо заполнить системную константу \"Настройка автоматической переоценки по выбранным контролям данных поставщика\".");
            }
            // The supplier checks are filtered by global id into two separate validators, one for
            // revaluation and one for quarantine. ToList takes a snapshot before the query
            // variable is reused.
            var supChk = lstAllSupplierChk
                .Where(chks => Setting.RevaluationControls.Contains(chks.Check.ID_SUPPLIER_DATA_CHECKS_GLOBAL));
            _supplierDataValidatorForRevaluate = new RevaluationSupplierDataValidator(
                 new SupplierChecksEvaluationPolicy(factory), supChk.ToList(), new EntityCache());
            supChk = lstAllSupplierChk
                .Where(chks => Setting.QuarantineControls.Contains(chks.Check.ID_SUPPLIER_DATA_CHECKS_GLOBAL));
            _supplierDataValidatorForQuarantine = new RevaluationSupplierDataValidator(
                 new SupplierChecksEvaluationPolicy(factory), supChk.ToList(), new EntityCache());
        }
        #endregion

        /// <summary>
        /// Проверяет данные на соответствие контроля на несколько складов.
        /// </summary>
        public void Check()
        {
            InitSetting();
            _journal.Show();
            _journal.Write("Запуск автоматической переоценки.");
            // Every store whose type is in the configured list is processed in turn.
            var stores = _bl.GetStoresForAutoRevaluation(Setting.RevaluationStoreTypes);
            foreach (var store in stores)
            {
                // Each store gets its own new act, and the failed list starts empty. Results from
                // one store never carry over into another.
                CreateNewAct(store);
                IList<ACT_REVALUATION2_ITEM> failedItems = new List<ACT_REVALUATION2_ITEM>();
                CheckRevaluation(store, null, ref failedItems);
                CheckQuarantine(store, null, ref failedItems);
            }
            _journal.Write("Автоматическая переоценка закончена.");
        }

        /// <summary>
        /// Проверяет данные на соответствие контроля для одного склада, когда вызывается из процедуры при добавлении документа прихода.
        /// </summary>
        /// <param name="idInvoice">Идентификатор прихода.</param>
        /// <param name="idStore">Идентификатор склада.</param>
        public void CheckInvoice(Guid idInvoice, long idStore)
        {
            try
            {
                InitSetting();
            }
            catch (AutoRevaluationSettingNotInitializeException)
            {
                // InitSetting assigns the settings before it checks them, so when this exception
                // is thrown the flag can still be read. The exception propagates only if
                // invoice-time revaluation is switched on; otherwise an incomplete setting is
                // silently ignored.
                if (Setting.AutoRevaluationWithInvoiceProc)
                {
                    throw;
                }
                return;
            }
            catch (ArgumentNullException ex)
            {
                // JsonConvert.DeserializeObject throws ArgumentNullException with parameter
                // "value" when the system option has no value. That case counts as "not
                // configured" and ends the run quietly; any other ArgumentNullException
                // propagates.
                if (ex.ParamName != "value")
                {
                    throw;
                }
                return;
            }

            // Even with valid settings, invoice-time checking runs only when this flag is set.
            if (!Setting.AutoRevaluationWithInvoiceProc)
            {
                return;
            }

            var store = _bl.GetStoreForAutoRevaluation(idStore);
            // Stores whose type is not among the revaluation store types are left untouched.
            if (!Setting.RevaluationStoreTypes.Contains(store.ID_STORE_TYPE_GLOBAL))
            {
                return;
            }

            CreateNewAct(store);
            IList<ACT_REVALUATION2_ITEM> failedItems = new List<ACT_REVALUATION2_ITEM>();
            var items = _bl.LoadItemsByInvoice(idInvoice, store.ID_STORE);
            CheckRevaluation(store, items, ref failedItems);
            CheckQuarantine(store, items, ref failedItems);
        }

        /// <summary>
        /// Проверяет данные на соответствие контроля для конкретного склада на переоценку и если это нужно переоценивает партии.
        /// </summary>
        /// <param name="store">Склад.</param>
        /// <param name="items">Партии для проверки. Если задан null, то проверяются все партии склада.</param>
        /// <param name="failedItems">Список не прошедших проверку партий.</param>
        private void CheckRevaluation(STORE store, IList<ACT_REVALUATION2_ITEM> items, ref IList<ACT_REVALUATION2_ITEM> failedItems)
        {
            _journal.Write(String.Format("Проверка склада {0} по списку контролей на переоценку.", store.NAME));
            // A null or empty list both mean "check the whole store". In that case
            // GetItemsFromStore loads the lots and also fills _checkedItems, which CheckQuarantine
            // later uses.
            _act.Items.AddRange(items != null && items.Any() ? GetFailedItems(GetItems(items), store, ValidateBy.Revaluate) : GetFailedItems(null, store, ValidateBy.Revaluate));
            if (_act.Items.Any())
            {
                _journal.Write("Переоценка партий.");
                var calc = new CalculatorHelper();
                calc.RecalcActItems(_act, PricingRecalculationType.UPDATE);

                _journal.Write(String.Format("Повторная проверка склада {0} после переоценки.", store.NAME));
                // After recalculation the lots are checked again against both control lists. Any
                // lot that still fails is removed from the act, so the saved act holds only lots
                // that now pass everything.
                failedItems = GetFailedItems(GetItems(_act.Items), store, ValidateBy.Both);

                if (failedItems.Any())
                {
                    foreach (var item in failedItems)
                    {
                        _act.Items.Remove(item);
                    }
                }

                // The act is saved and posted only if at least one lot survived the recheck. If
                // nothing survived, no act is written for this store.
                if (_act.Items.Any())
                {
                    _journal.Write(String.Format("Сохранение акта переоценки для склада {0}", store.NAME));
                    _bl.Save(_act);
                    // Posting follows saving and uses the act's global id, so Save must come
                    // first.
                    _bl.Proc(_act.ID_ACT_REVALUATION2_GLOBAL);
                }
            }
        }
        
        /// <summary>
        /// Проверяет данные на соответствие контроля для конкретного склада на карантин и если это нужно перемещает партии.
        /// </summary>
        /// <param name="store">Склад.</param>
        /// <param name="items">Партии для проверки. Если задан null, то проверяются все партии склада.</param>
        /// <param name="failedItems">Список не прошедших проверку партий.</param>
        private void CheckQuarantine(STORE store, IList<ACT_REVALUATION2_ITEM> items, ref IList<ACT_REVALUATION2_ITEM> failedItems)
        {
            _journal.Write(String.Format("Проверка склада {0} по списку контролей на карантин.", store.NAME));
            //with both checks only unsuccessful are returned, and success are located in _checkedItems.
            failedItems = items != null && items.Any() ? failedItems.Union(GetFailedItems(GetItems(items), store, ValidateBy.Quarantine), new ActRevaluationItemComparer()).ToList() :
                failedItems.Union(GetFailedItems(null, store, ValidateBy.Quarantine), new ActRevaluationItemComparer()).ToList();

            //if checking store is quarantine store and there are confirmed (checked) items - we create movements from quarantine to this in act revaluation items nodes
            if (store.ID_STORE_TYPE_GLOBAL == Setting.QuarantineStoreType && _checkedItems != null && _checkedItems.Any())
            {
                // Only lots absent from the failed list are returned from quarantine.
                _checkedItems = _checkedItems.Except(failedItems, new ActRevaluationItemComparer()).ToArray();
                _journal.Write("Создание перемещения(й) со склада-карантина на первоначальный склад(ы) для партий, прошедших проверку.");
                var lotsDictionary =
                    _bl.GetPreviousStoresForAutoRevaluation(_checkedItems.Select(x => x.ID_LOT).ToArray());
                foreach (var pair in lotsDictionary)
                {
                    var lots = pair.Value;
                    var newMovement = CreateNewMovementFromQuarantine(
                        _checkedItems.Where(x => lots.Contains(x.ID_LOT)), pair.Key);
                    var movBl = new MOVEMENT_BL();
                    movBl.Save(newMovement);
                    movBl.Proc(newMovement.ID_MOVEMENT_GLOBAL);
                }
            }
            //if checking store is not quarantine store and there are failed items, we move them to quarantine
            else if (failedItems.Any())
            {
                _journal.Write("Создание перемещения на склад карантин.");
                var mov = CreateNewMovement(failedItems);
                // A zero target store means no quarantine store of the configured type was found
                // for the store's contractor. Nothing is moved, and the lots stay where they are.
                if (mov.ID_STORE_TO == 0)
                {
                    _journal.Write(String.Format(
                        "Для контрагента со складом {0} не найден склад с типом карантин, указанном в настройках. Создание перемещения невозможно.",
                        store.NAME));
                    return;
                }
                var movBl = new MOVEMENT_BL();
                movBl.Save(mov);
                // As with the act, the movement is saved before it is posted by its global id.
                movBl.Proc(mov.ID_MOVEMENT_GLOBAL);
            }
        }

        /// <summary>
        /// Проверяет все партии и возвращает список с не прошедшими валидацию.
        /// </summary>
        /// <param name="items">Партии для проверки. Если задан null, то проверяются все партии склада.</param>
        /// <param name="store">Склад.</param>
        /// <param name="validateType">Тип валидации.</param>
        /// <returns>Список с не прошедшими валидацию.</returns>
        private IList<ACT_REVALUATION2_ITEM> GetFailedItems(IEnumerable<RevaluationSupplierDataCheckItem> items, STORE store, ValidateBy validateType)
        {
            var failedItems = new List<ACT_REVALUATION2_ITEM>();
            ValidationArgs validationArgs;
            if (items == null)
            {//не проверяли и принудительно не указали проверить определенные, поэтому берем все их указанных складов
                items = GetItemsFromStore(store);
            }
            foreach (RevaluationSupplierDataCheckItem item in items)
            {
                // New arguments are created for each lot, so errors from earlier lots do not pile
                // up. With ValidateBy.Both, both validators write into the same arguments.
                validationArgs = new ValidationArgs(null);

                // The environment wraps the current act, so the checks see the act being built for
                // this store.
                var env = new RevaluationSupplierDataCheckEnvironment(_act);
                if (validateType == ValidateBy.Revaluate || validateType == ValidateBy.Both)
                {
                    SupplierDataValidatorForRevaluate.Validate(env, item, validationArgs,
                                                SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic.SupplierDataCheckValidationState.MOVEMENT);
                }
                if (validateType == ValidateBy.Quarantine || validateType == ValidateBy.Both)
                {
                    SupplierDataValidatorForQuarantine.Validate(env, item, validationArgs,
                                                SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic.SupplierDataCheckValidationState.MOVEMENT);
                }

                //add item to failedItems if there is a validate error.
                if (validationArgs.ErorrsList.Any())
                {
                    // Messages containing this phrase are excluded. A lot counts as failed only if
                    // at least one other error message remains; if only such messages were
                    // reported, the lot is treated as passing.
                    var revaluationErrors = validationArgs.ErorrsList.Where(x => !x.Message.Contains("завершился с ошибкой:")).Select(x => x.Message).ToArray();
                    if (revaluationErrors.Any())
                    {
                        var errorMessage = "";
                        // The messages are joined with "; ", for example "A; B; ", for the journal
                        // line.
                        errorMessage = revaluationErrors.Aggregate(errorMessage, (current, error) => current + error + "; ");
                        failedItems.Add(item.RevaluationItem);
                        _journal.Write(String.Format("Партия {0} - {1} не прошла проверку по следующим контролям:{2}", item.RevaluationItem.LOT_NAME, item.GOODS, errorMessage));
                    }
                }

            }
            return failedItems;
        }
        /// <summary>
        /// Загружает все партии со склада.
        /// </summary>
        /// <param name="store">Склад.</param>

        private IEnumerable<RevaluationSupplierDataCheckItem> GetItemsFromStore(STORE store)
        {
            // This method uses yield, so the lots load, and _checkedItems is replaced, only when
            // the caller starts enumerating.
            _checkedItems = _bl.LoadItems(store.ID_STORE, Guid.NewGuid(), DateTime.Now);
            foreach (var item in _checkedItems)
            {
                yield return new RevaluationSupplierDataCheckItem(item);
            }
        }

        private IEnumerable<RevaluationSupplierDataCheckItem> GetItems(IEnumerable<ACT_REVALUATION2_ITEM> items)
        {
            // The wrapping is deferred, so each enumeration creates new check items around the
            // same act items.
            return items.Select(item => new RevaluationSupplierDataCheckItem(item));
        }

        /// <summary>
        /// Создает новый акт переоценки.
        /// </summary>
        /// <param name="store">Склад.</param>
        private void CreateNewAct(STORE store)
        {
            // The act takes the store's pricing model and contractor. CreateNewMovement later
            // reads the store and contractor from this act.
            _act = new ACT_REVALUATION2(new List<ACT_REVALUATION2_ITEM>())
            {
                ID_ACT_REVALUATION2_GLOBAL = Guid.NewGuid(),
                ID_STORE = store.ID_STORE,
                ID_PRICING_PRICING_MODEL = store.ID_PRICING_PRICING_MODEL,
                ID_CONTRACTOR = store.ID_CONTRACTOR,
                DATE = DateTime.Now,
                COMMENT = "Автоматическая переоценка по списку контролей"
            };
        }

        /// <summary>
        /// Создает новый документ перемещения для списка партий.
        /// </summary>
        /// <param name="items">Партии для перемещения.</param>
        private MOVEMENT CreateNewMovement(IList<ACT_REVALUATION2_ITEM> items)
        {

            // Each movement line carries the lot's whole remaining quantity.
            var items1 = items.Select(item => new MOVEMENT_ITEM
            {
                ID_MOVEMENT_ITEM_GLOBAL = Guid.NewGuid(),
                QUANTITY = item.QUANTITY_REM,
                ID_LOT_FROM = item.ID_LOT
            });
            // The source is the act's store, and the target is the contractor's quarantine store
            // of the configured type. The target is zero when no such store is found.
            var newMovement = new MOVEMENT(items1)
            {
                ID_MOVEMENT_GLOBAL = Guid.NewGuid(),
                ID_STORE_FROM = _act.ID_STORE,
                ID_STORE_TO = _bl.GetQuarantineStore(Setting.QuarantineStoreType, _act.ID_CONTRACTOR),
                DATE = DateTime.Now,
                COMMENT = "Сгенерированное перемещение в карантин после автоматической переоценки по спискам контролей.",
                DOCUMENT_STATE = "SAVE"
            };

            return newMovement;
        }
        /// <summary>
        /// Создает новый документ перемещения для списка партий.
        /// </summary>
        /// <param name="items">Партии для перемещения.</param>
        /// <param name="idStoreOld">Склад на который переводятся партии из карантина.</param>
        private MOVEMENT CreateNewMovementFromQuarantine(IEnumerable<ACT_REVALUATION2_ITEM> items, long idStoreOld)
        {
            // The whole remaining quantity is moved back.
            var items1 = items.Select(item => new MOVEMENT_ITEM
                                                  {
                                                      ID_MOVEMENT_ITEM_GLOBAL = Guid.NewGuid(),
                                                      QUANTITY = item.QUANTITY_REM,
                                                      ID_LOT_FROM = item.ID_LOT
                                                  });
            // The source is the act's store. This is called only while checking a store of the
            // quarantine type, so that store is the quarantine store.
            var newMovement = new MOVEMENT(items1)
                                  {
                                      ID_MOVEMENT_GLOBAL = Guid.NewGuid(),
                                      ID_STORE_FROM = _act.ID_STORE,
                                      ID_STORE_TO = idStoreOld,
                                      DATE = DateTime.Now,
                                      COMMENT = "Сгенерированное перемещение из карантина после автоматической переоценки по спискам контролей.",
                                      DOCUMENT_STATE = "SAVE"
                                  };

            return newMovement;
        }

        private enum ValidateBy
        {
            Revaluate,
            Quarantine,
            Both
        }

        /// <summary>
        /// This validator applies every configured check regardless of the validated type or
        /// property.
        /// </summary>
        private class RevaluationSupplierDataValidator : SupplierDataValidatorNew
        {
            public RevaluationSupplierDataValidator(ISupplierChecksEvaluationPolicy policy, IList<SupplierCheckProjection> supplierChecks, IEntityCache entityCache) : base(policy, supplierChecks, entityCache)
            {
            }

            protected override HashSet<TypeSupplierDataCheck> GetCheckList(Type type, string propertyName)
            {
                // The set removes duplicate check types when several configured checks share a
                // type.
                return new HashSet<TypeSupplierDataCheck>(SupplierChecks.Select(projection => projection.CheckType));
            }

            protected override HashSet<TypeSupplierDataCheck> GetCheckList(Type type)
            {
                return new HashSet<TypeSupplierDataCheck>(SupplierChecks.Select(projection => projection.CheckType));
            }
        }
    }
}
