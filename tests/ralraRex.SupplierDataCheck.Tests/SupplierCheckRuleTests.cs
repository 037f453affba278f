/*
 * Checks how the supplier-data validator picks the action for a check in a given document context.
 * The expression factory turns one "store in list" condition into a rule. The entity cache maps
 * the document's store id to the global id the rule compares. The validator returns the settings'
 * action when the rule holds and the check's own action otherwise, with a per-document override on
 * top. The last test parses stored check codes.
 */
using System;
using System.Collections.Generic;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.SupplierDataCheck;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using Xunit;

namespace ralraRex.SupplierDataCheck.Tests
{
    /// <summary>
    /// The documents build the validator as SupplierDataCheckController.CreateValidator does and ask
    /// it for a check's action: a rule "store in list" decides it, else the check's own action.
    /// </summary>
    public class SupplierCheckRuleTests
    {
        private static readonly Guid StoreA = Guid.NewGuid();
        private static readonly Guid StoreB = Guid.NewGuid();

        /// <summary>
        /// Only Source and IdStore vary between calls; the other members return fixed values.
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

        private class Cache : IEntityCache
        {
            /// <summary>
            /// Store id 1 maps to StoreA and every other id to StoreB. The rule's list holds only
            /// StoreA, so it matches store 1 alone.
            /// </summary>
            public object GetEntity(Type type, object id)
            {
                return new StoreProjection { Id = (long)id, IdGlobal = (long)id == 1 ? StoreA : StoreB };
            }
        }

        private class NoHierarchy : IHierarchicalTableProvider
        {
            /// <summary>
            /// With no children, the IN list is matched exactly as written, with no subtree
            /// expansion.
            /// </summary>
            public IList<Guid> GetChildren(PRICING_CONDITION_PARAM param, Guid idRoot) { return new List<Guid>(); }
        }

        private static SupplierDataCheckAction ActionFor(long idStore, SupplierDataCheckSource source, SUPPLIER_DATA_CHECK check)
        {
            // Parameter id 1 links the condition to this STORE parameter; the settings give Lock
            // when the condition holds.
            var store = new PRICING_CONDITION_PARAM { ID_PRICING_CONDITION_PARAM = 1, NAME = "STORE", PARAM_TYPE = PRICING_CONDITION_PARAM.TypeRef };
            var settings = new SUPPLIER_CHECK_SETTINGS { ID_SUPPLIER_CHECK_SETTINGS = Guid.NewGuid(), Action = SupplierDataCheckAction.Lock, CombinationRule = TypeCombinationRule.And };
            var condition = new SUPPLIER_CHECK_CONDITION
            {
                ID_PRICING_CONDITION_PARAM = 1,
                CompareType = EPricingCompareType.PRICING_COMPARE_TYPE_IN,
                Ids = new List<SUPPLIER_CHECK_CONDITION_IDS> { new SUPPLIER_CHECK_CONDITION_IDS { ID = StoreA.ToString() } }
            };
            var projection = new SupplierCheckProjection(check, new[] { new SupplierSettingsProjection(settings, new[] { condition }) });

            ISupplierDataValidator validator = SupplierDataCheckController.CreateValidator(
                new SettingsExpressionFactory(new[] { store }, new NoHierarchy()), new[] { projection }, new Cache());
            return validator.GetSupplierDataCheckAction(new Environment { Source = source, IdStore = idStore }, TypeSupplierDataCheck.SumLimitExceeding);
        }

        private static SUPPLIER_DATA_CHECK SumLimitCheck()
        {
            return new SUPPLIER_DATA_CHECK
            {
                MNEMOCODE = new SupplierDataCheckDescription(TypeSupplierDataCheck.SumLimitExceeding).Mnemocode,
                ACTION = "WARN"
            };
        }

        [Theory]
        [InlineData(1L, SupplierDataCheckAction.Lock)] // the store is in the rule's list
        [InlineData(2L, SupplierDataCheckAction.Warn)] // no rule holds: the check's own action
        public void StoreRuleDecidesTheCheckAction(long idStore, SupplierDataCheckAction expected)
        {
            // Trace: store 1 maps to StoreA, which is in the list, so the result is Lock. Store 2
            // maps to StoreB, no rule holds, and the check's ACTION text "WARN" reads as Warn.
            Assert.Equal(expected, ActionFor(idStore, SupplierDataCheckSource.Invoice, SumLimitCheck()));
        }

        [Fact]
        public void OverrideForTheDocumentReplacesTheAction()
        {
            var check = SumLimitCheck();
            check.OverridedDocument = SupplierDataCheckSource.Movement;
            check.OverridedActionSource = SupplierDataCheckAction.Lock;
            check.OverridedActionTarget = SupplierDataCheckAction.None;

            // For a Movement document the rule yields Lock and the override turns Lock into None.
            // For an Invoice the override does not apply and Lock stands.
            Assert.Equal(SupplierDataCheckAction.None, ActionFor(1, SupplierDataCheckSource.Movement, check));
            Assert.Equal(SupplierDataCheckAction.Lock, ActionFor(1, SupplierDataCheckSource.Invoice, check));
        }

        [Fact]
        public void StoredCheckCodeParsesBackToItsCheckAndNoneStaysNone()
        {
            Assert.Equal(TypeSupplierDataCheck.CheckKizGTINDirectAccept, SupplierDataCheckDescription.Parse("chk_kiz_gtin").Type);
            // The parts' field tags have their own names, so they take no stored code of a check.
            Assert.Equal(TypeSupplierDataCheck.None, SupplierDataCheckDescription.Parse("NONE").Type);
            // An unrecognised code gives None rather than throwing.
            Assert.Equal(TypeSupplierDataCheck.None, SupplierDataCheckDescription.Parse("unknown").Type);
        }
    }
}
