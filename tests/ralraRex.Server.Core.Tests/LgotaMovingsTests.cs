/*
 * Checks the moving rules behind preferential-store control. LgotaMovingsValidator takes a stored
 * configuration plus store and contractor lookups and returns the refusal text or an empty string.
 * MovingRules picks a grant by priority and removes rules, and RuleRecord checks its masks when it
 * is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData;
using ralraRex.Server.Core.LgotaMovings;
using ralraRex.Server.Core.LgotaMovings.Validation;
using Xunit;

namespace ralraRex.Server.Core.Tests
{
	public class LgotaMovingsTests
	{
		private static readonly Guid Pharmacy = Guid.NewGuid();
		private static readonly Guid Branch = Guid.NewGuid();
		private static readonly Guid LgotaType = Guid.NewGuid();
		private static readonly Guid RetailType = Guid.NewGuid();

		/// <summary>
		/// Store 10 is preferential and store 11 retail, both of contractor 1; store 20 is retail
		/// of contractor 2.
		/// </summary>
		private static readonly Dictionary<long, CONTRACTOR> Contractors = new Dictionary<long, CONTRACTOR>
		{
			{ 1, new CONTRACTOR { ID_CONTRACTOR = 1, ID_CONTRACTOR_GLOBAL = Pharmacy, NAME = "Аптека" } },
			{ 2, new CONTRACTOR { ID_CONTRACTOR = 2, ID_CONTRACTOR_GLOBAL = Branch, NAME = "Филиал" } }
		};

		private static readonly Dictionary<long, STORE> Stores = new Dictionary<long, STORE>
		{
			{ 10, new STORE { ID_STORE = 10, ID_CONTRACTOR = 1, ID_STORE_GLOBAL = Guid.NewGuid(), ID_STORE_TYPE_GLOBAL = LgotaType, NAME = "Льготный" } },
			{ 11, new STORE { ID_STORE = 11, ID_CONTRACTOR = 1, ID_STORE_GLOBAL = Guid.NewGuid(), ID_STORE_TYPE_GLOBAL = RetailType, NAME = "Розница" } },
			{ 20, new STORE { ID_STORE = 20, ID_CONTRACTOR = 2, ID_STORE_GLOBAL = Guid.NewGuid(), ID_STORE_TYPE_GLOBAL = RetailType, NAME = "Розница" } }
		};

		/// <summary>
		/// Both lookups return null for unknown ids, which is how the ids 0 and 99 below reach the
		/// validator.
		/// </summary>
		private static string Validate(MovingGrantsConfiguration configuration, long storeFrom, long storeTo, long contractorTo)
		{
			return LgotaMovingsValidator.Validate(storeFrom, storeTo, contractorTo, configuration,
				id => Stores.ContainsKey(id) ? Stores[id] : null,
				id => Contractors.ContainsKey(id) ? Contractors[id] : null);
		}

		/// <summary>
		/// As the constant is stored by its editor and read back by the server.
		/// </summary>
		private static MovingGrantsConfiguration Stored(params RuleRecord[] rules)
		{
			// Runs the rules through the stored-procedure form and back, so what is checked is the
			// configuration as the server would read it.
			return MovingGrantsConfiguration.Deserialize(new MovingGrantsConfiguration(new List<RuleRecord>(rules)).SerializeAsStoredProcParameter());
		}

		[Fact]
		public void MoveFromPreferentialStoreToOtherTypeIsRefusedAndTheRestAllowed()
		{
			// A preferential store may move to a preferential store of the same pharmacy, at
			// priority 0. Any other target from a preferential store is forbidden, at priority 1.
			var configuration = Stored(
				new RuleRecord(new StoreMask(Pharmacy, LgotaType), new StoreMask(Pharmacy, LgotaType), MovingGrants.Allowed, 0),
				new RuleRecord(new StoreMask(Pharmacy, LgotaType), new StoreMask(), MovingGrants.Forbidden, 1));

			// From 10 to 20 the priority 0 rule does not match, so the forbidding rule decides. A
			// target contractor alone, with store 0, gives the contractor-worded message.
			Assert.Equal("Перемещение со склада 'Аптека/Льготный' на склад 'Филиал/Розница' не разрешено", Validate(configuration, 10, 20, 0));
			Assert.Equal("Перемещение со склада 'Аптека/Льготный' контрагенту 'Филиал' не разрешено", Validate(configuration, 10, 0, 2));
			// The retail store 11 is matched by no rule, so the move is allowed.
			Assert.Equal(string.Empty, Validate(configuration, 11, 20, 0));
			Assert.Equal(string.Empty, Validate(configuration, 10, 99, 99));
			// A null configuration is refused with a message of its own, before any store is
			// looked up.
			Assert.Equal("Системная константа 'Льгота: Контроль перемещений' не задана.", Validate(null, 10, 20, 0));
		}

		[Fact]
		public void RuleOfLowestPriorityDecidesAndNoRuleAllows()
		{
			var rules = new MovingRules(new[]
			{
				new RuleRecord(new StoreMask(Pharmacy), new StoreMask(), MovingGrants.Forbidden, 5),
				new RuleRecord(new StoreMask(Pharmacy, LgotaType), new StoreMask(Branch), MovingGrants.Allowed, 1)
			});

			// Both rules match here, and the one with priority 1 wins over priority 5, so the
			// lower number decides.
			Assert.Equal(MovingGrants.Allowed, rules.TryGetGrants(Pharmacy, LgotaType, null, Branch, RetailType, null));
			// A retail source fails the preferential rule, so only the priority 5 prohibition
			// applies.
			Assert.Equal(MovingGrants.Forbidden, rules.TryGetGrants(Pharmacy, RetailType, null, Branch, RetailType, null));
			// No rule names Branch as the source, and with no match the move is allowed.
			Assert.Equal(MovingGrants.Allowed, rules.TryGetGrants(Branch, RetailType, null, Pharmacy, RetailType, null));
		}

		[Fact]
		public void RemovingARuleOfSharedPriorityRemovesThatRule()
		{
			var rules = new MovingRules(new[]
			{
				new RuleRecord(new StoreMask(Pharmacy), new StoreMask(), MovingGrants.Forbidden, 0),
				new RuleRecord(new StoreMask(Branch), new StoreMask(), MovingGrants.Forbidden, 0)
			});

			// The two rules share priority 0, so removal goes by the masks: only the Pharmacy rule
			// goes.
			rules.Remove(new StoreMask(Pharmacy), new StoreMask());

			Assert.Equal(new StoreMask(Branch), rules.GetItems().Single().TargetFrom);
		}

		[Fact]
		public void MaskNamingAStoreMustNameItsTypeAndContractor()
		{
			// The mask gives a contractor and a third guid but a null store type. Both
			// constructors run inside the lambda, so the throw may come from either.
			Assert.Throws<ArgumentNullException>(() =>
				new RuleRecord(new StoreMask(Pharmacy, null, Guid.NewGuid()), new StoreMask(), MovingGrants.Allowed, 0));
		}
	}
}
