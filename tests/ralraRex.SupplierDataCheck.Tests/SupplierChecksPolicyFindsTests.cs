/*
 * Checks how the supplier check policy settles on an action. A validator is built from one
 * SumLimitExceeding check whose rules compare the store with StoreA, and the action it returns is
 * examined when two rules hold and when the store cannot be resolved. Small doubles play the
 * environment, the entity cache, the hierarchy provider and the item. The last test runs the
 * producer-price and register-price check on a line sold in parts. SysMessage's static table is
 * emptied there through reflection, so the message comes back as the code-not-found text for the
 * code that was hit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NLog;
using NLog.Config;
using NLog.Targets;
using ralraRex.CommonEx;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic;
using Xunit;

namespace ralraRex.SupplierDataCheck.Tests
{
    /// <summary>
    /// How the policy folds the rules of a check, and the check of the producer price against the
    /// register price for a line sold in parts.
    /// </summary>
    public class SupplierChecksPolicyFindsTests
    {
        /// <summary>
        /// A new value for each run; Cache maps store 1 to it and StoreRule's condition names it,
        /// so the rules hold only for store 1.
        /// </summary>
        private static readonly Guid StoreA = Guid.NewGuid();

        /// <summary>
        /// Only Source and IdStore vary between tests. The document date is today, and the store
        /// type and in/out stores stay empty.
        /// </summary>
        private class Environment : ISupplierDataCheckEnvironment
        {
            public SupplierDataCheckSource Source { get; set; }
            public DateTime DocumentDate { get { return DateTime.Today; } }
            public string StoreType { get { return null; } }
            public long IdStore { get; set; }
            public long IdStoreIn { get { return 0; } }
            public long IdStoreOut { get { return 0; } }
        }

        /// <summary>
        /// Knows store 1 and important goods; any other store is not found.
        /// </summary>
        private class Cache : IEntityCache
        {
            public object GetEntity(Type type, object id)
            {
                // Every goods id is found and marked important; the id has to be boxed as a long.
                if (type == typeof(SupplierDataCheckGoods))
                    return new SupplierDataCheckGoods { IdGoods = (long)id, Important = true };
                // Any store other than 1 gives null. The logging test relies on this with store 3.
                return (long)id == 1 ? new StoreProjection { Id = 1, IdGlobal = StoreA } : null;
            }
        }

        private class NoHierarchy : IHierarchicalTableProvider
        {
            /// <summary>
            /// With no children, the IN comparison matches only the listed id itself.
            /// </summary>
            public IList<Guid> GetChildren(PRICING_CONDITION_PARAM param, Guid idRoot) { return new List<Guid>(); }
        }

        /// <summary>
        /// Only the producer, register and supplier prices and the numerator and denominator are
        /// settable; every other member is fixed.
        /// </summary>
        private class Item : ISupplierDataCheckItem
        {
            public decimal ProducerPrice { get; set; }
            public decimal RegisterPrice { get; set; }
            public decimal RetailPriceVat { get { return 0; } }
            public decimal RetailVat { get { return 0; } }
            public decimal RetailAdprice { get { return 0; } }
            public decimal SupplierAdprice { get { return 0; } }
            public decimal SupplierPriceNoVat { get; set; }
            public decimal SupplierPriceVat { get { return 0; } }
            public decimal SupplierVat { get { return 0; } }
            public long IdGoods { get { return 5; } }
            public bool SupplierUseVat { get { return false; } }
            public int Numerator { get; set; }
            public int Denominator { get; set; }
            public DateTime BestBefore { get { return DateTime.MinValue; } }
            public Guid IdLotGlobal { get { return Guid.Empty; } }
            public string SeriesNumber { get { return null; } }
            public bool PricingUseRetailVat { get { return false; } }
            public Guid IdGosContractGoods { get { return Guid.Empty; } }
            public bool IsKiz { get { return false; } }
            public Guid IdItemGlobal { get { return Guid.Empty; } }
            public string GTIN { get { return null; } }
            public IEnumerable<KizItem> KizOrigin { get { return new KizItem[0]; } }
            public long IdSupplier { get { return 0; } }
        }

        private static SupplierSettingsProjection StoreRule(SupplierDataCheckAction action)
        {
            // With And and a single condition, the rule holds exactly when its condition does.
            var settings = new SUPPLIER_CHECK_SETTINGS { ID_SUPPLIER_CHECK_SETTINGS = Guid.NewGuid(), Action = action, CombinationRule = TypeCombinationRule.And };
            // Param 1 is the STORE reference parameter defined in ActionFor, and IN lists StoreA's
            // global id as text.
            var condition = new SUPPLIER_CHECK_CONDITION
            {
                ID_PRICING_CONDITION_PARAM = 1,
                CompareType = EPricingCompareType.PRICING_COMPARE_TYPE_IN,
                Ids = new List<SUPPLIER_CHECK_CONDITION_IDS> { new SUPPLIER_CHECK_CONDITION_IDS { ID = StoreA.ToString() } }
            };
            return new SupplierSettingsProjection(settings, new[] { condition });
        }

        private static SupplierDataCheckAction ActionFor(long idStore, params SupplierSettingsProjection[] rules)
        {
            var store = new PRICING_CONDITION_PARAM { ID_PRICING_CONDITION_PARAM = 1, NAME = "STORE", PARAM_TYPE = PRICING_CONDITION_PARAM.TypeRef };
            // The check's own action, WARN, is the one that stands when no rule can decide, as the
            // logging test shows.
            var check = new SUPPLIER_DATA_CHECK
            {
                MNEMOCODE = new SupplierDataCheckDescription(TypeSupplierDataCheck.SumLimitExceeding).Mnemocode,
                NAME = "Сумма",
                ACTION = "WARN"
            };
            ISupplierDataValidator validator = SupplierDataCheckController.CreateValidator(
                new SettingsExpressionFactory(new[] { store }, new NoHierarchy()), new[] { new SupplierCheckProjection(check, rules) }, new Cache());
            return validator.GetSupplierDataCheckAction(
                new Environment { Source = SupplierDataCheckSource.Invoice, IdStore = idStore }, TypeSupplierDataCheck.SumLimitExceeding);
        }

        [Fact]
        public void LockRuleWinsOverNoneRuleThatAlsoHolds()
        {
            // Both rules hold for store 1, and Lock is the result even though the None rule comes
            // first.
            Assert.Equal(SupplierDataCheckAction.Lock,
                ActionFor(1, StoreRule(SupplierDataCheckAction.None), StoreRule(SupplierDataCheckAction.Lock)));
        }

        [Fact]
        public void RuleThatCannotBeEvaluatedIsLogged()
        {
            // The memory target collects error-level messages; the finally block clears the NLog
            // configuration again.
            var target = new MemoryTarget { Layout = "${message}" };
            SimpleConfigurator.ConfigureForTargetLogging(target, LogLevel.Error);
            try
            {
                // Store 3 is not in the cache: the rule can't be evaluated and the check's own action holds.
                Assert.Equal(SupplierDataCheckAction.Warn, ActionFor(3, StoreRule(SupplierDataCheckAction.Lock)));
                // The logged message names the check and says the store was not found.
                Assert.Contains(target.Logs, m => m.Contains("Сумма") && m.Contains("not found"));
            }
            finally
            {
                LogManager.Configuration = null;
            }
        }

        [Fact]
        public void ProducerPriceOfAPartIsScaledToThePackageBeforeTheRegisterPrice()
        {
            var check = new SUPPLIER_DATA_CHECK
            {
                MNEMOCODE = new SupplierDataCheckDescription(TypeSupplierDataCheck.ProdPrGtReestrPrAndSupAdprFromReestrPrGtMaxSupAdpr).Mnemocode,
                PARAMETERS = "<XML><SupplierPriceScale><LowPrice>0</LowPrice><HighPrice>1000</HighPrice><SupplierAdprice>20</SupplierAdprice></SupplierPriceScale></XML>"
            };
            // A tenth of a package: producer 8 and supplier 9 a part are 80 and 90 a package, above
            // the register price 70 and 28.6% over it, past the band's 20%.
            var item = new Item { Numerator = 1, Denominator = 10, ProducerPrice = 8, SupplierPriceNoVat = 9, RegisterPrice = 70 };

            // An empty table makes every message lookup miss without any source being read; it is
            // set back to null afterwards.
            var messages = typeof(SysMessage).GetField("_values", BindingFlags.NonPublic | BindingFlags.Static);
            messages.SetValue(null, new Dictionary<string, string>());
            string message, summaryMessage;
            try
            {
                check.Parameters.CheckLogic.Check(new Environment { Source = SupplierDataCheckSource.Invoice, IdStore = 1 }, item,
                    SupplierDataCheckValidationState.Validating, new Cache(), out message, out summaryMessage);
            }
            finally
            {
                messages.SetValue(null, null);
            }
            // Getting the code-not-found text for the register-price code shows that the check
            // took the branch comparing against the register price.
            Assert.Equal(SysMessage.GetCodeNotFoundText("DATA_CONTROL_PRODPR>REESTRPR&SUPADPRFROMREESTRPR>MAXSUPADPR_REGISTER_PRICE"), message);
        }
    }
}
