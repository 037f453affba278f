/*
 * Runs supplier data checks against an item or an environment and turns each outcome into a
 * validation error or warning. For an item, the checks come from SupplierDataCheckAttribute
 * markings on the item's property (property level) or on its type (whole row). Those check sets
 * are cached in static dictionaries, shared by every instance under one lock. Only configured
 * projections whose CheckType appears in the set are passed to the policy. Warn adds a warning,
 * Lock adds an error unless args.OnlyWarn is set, and an exception from a check becomes an
 * ExceptionWarning so the loop carries on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic;
using ralraRex.SupplierDataCheck.Validation;

namespace ralraRex.SupplierDataCheck
{
	public class SupplierDataValidatorNew : ISupplierDataValidator
	{
		/// <summary>
		/// Keyed by item type and property name; Tuple compares by value, so equal pairs share one
		/// entry across all validators.
		/// </summary>
		private static readonly Dictionary<Tuple<Type, string>, HashSet<TypeSupplierDataCheck>> PropertyLevelChecks =
			new Dictionary<Tuple<Type, string>, HashSet<TypeSupplierDataCheck>>();

		/// <summary>
		/// Keyed by item type; holds checks declared on the type itself for whole-row validation.
		/// </summary>
		private static readonly Dictionary<Type, HashSet<TypeSupplierDataCheck>> RowLevelChecks =
			new Dictionary<Type, HashSet<TypeSupplierDataCheck>>();

		/// <summary>
		/// Guards reads and writes of both caches; only the first lookup for a key pays for
		/// reflection.
		/// </summary>
		private static readonly object Lock = new object();
		private readonly IEntityCache _entityCache;

		private readonly ISupplierChecksEvaluationPolicy _policy;
		/// <summary>
		/// Order of this list sets the order in which checks are evaluated and errors added.
		/// </summary>
		protected readonly IList<SupplierCheckProjection> SupplierChecks;

		public SupplierDataValidatorNew(ISupplierChecksEvaluationPolicy policy,
			IList<SupplierCheckProjection> supplierChecks,
			IEntityCache entityCache)
		{
			if (policy == null) throw new ArgumentNullException("policy");
			if (supplierChecks == null) throw new ArgumentNullException("supplierChecks");
			if (entityCache == null) throw new ArgumentNullException("entityCache");
			_policy = policy;
			SupplierChecks = supplierChecks;
			_entityCache = entityCache;
		}

		/// <summary>
		/// A projection runs only if it is both configured and declared: if the property declares A
		/// and B and SupplierChecks holds B and C, only B is evaluated.
		/// </summary>
		public void Validate(ISupplierDataCheckEnvironment environment,
			ISupplierDataCheckItem validatingItem,
			ValidationArgs args,
			SupplierDataCheckValidationState state)
		{
			HashSet<TypeSupplierDataCheck> checkList;
			switch (args.Level)
			{
				case ValidationLevel.Property:
					checkList = GetCheckList(validatingItem.GetType(), args.FieldName);
					break;

				case ValidationLevel.WholeRow:
					checkList = GetCheckList(validatingItem.GetType());
					break;

				// Only Property and WholeRow are handled; any other level throws.
				default:
					throw new InvalidOperationException("Такого никогда не должно было случиться");
			}
			IEnumerable<SupplierCheckProjection> checkProjections = SupplierChecks
				.Where(check => checkList.Contains(check.CheckType));
			foreach (SupplierCheckProjection checkProjection in checkProjections)
			{
				AddError(environment, validatingItem, checkProjection, args, state);
			}
		}

		/// <summary>
		/// Uses the first projection of the given type with no item in the facade; returns None
		/// when none is configured, and adds no errors.
		/// </summary>
		public SupplierDataCheckAction GetSupplierDataCheckAction(ISupplierDataCheckEnvironment environment,
			TypeSupplierDataCheck check)
		{
			var checkProjection = SupplierChecks.FirstOrDefault(c => c.CheckType == check);
			var result = SupplierDataCheckAction.None;
			if (checkProjection != null)
			{
				result = _policy.Validate(
					new ValidatingItemFacade(environment, null, _entityCache), checkProjection, environment.Source);
			}

			return result;
		}

		public void ValidateEnvironment(ISupplierDataCheckEnvironment environment, ValidationArgs args,
			params TypeSupplierDataCheck[] checks)
		{
			if (checks == null) throw new ArgumentNullException("checks");

			// Duplicate entries in checks collapse here, but duplicate projections in
			// SupplierChecks are each evaluated.
			var set = new HashSet<TypeSupplierDataCheck>(checks);
			foreach (var check in SupplierChecks.Where(c => set.Contains(c.CheckType)))
			{
				try
				{
					SupplierDataCheckAction action = _policy.Validate(
						new ValidatingItemFacade(environment, null, _entityCache), check, environment.Source);
					// Non-null only for the ValidationSupplierDataCheckArgs subtype, which records
					// actions and enables the InvoiceAlreadyLoaded rule below.
					var supplierDataCheckArgs = args as ValidationSupplierDataCheckArgs;
					switch (action)
					{
						case SupplierDataCheckAction.Warn:
							args.AddError(new SupplierDataCheckValidationWarning(environment, null, check.Check,
								SupplierDataCheckValidationState.Validating, _entityCache, false));
							break;

						// Here OnlyWarn is not consulted, so Lock always adds an error.
						case SupplierDataCheckAction.Lock:
							args.AddError(new SupplierDataCheckValidationError(environment, null, check.Check,
								SupplierDataCheckValidationState.Validating, _entityCache));
							break;

						case SupplierDataCheckAction.None:
						{
							// InvoiceAlreadyLoaded adds an error even when the policy returns
							// None, but only with ValidationSupplierDataCheckArgs.
							if (check.CheckType == TypeSupplierDataCheck.InvoiceAlreadyLoaded &&
							    supplierDataCheckArgs != null)
							{
								args.AddError(new SupplierDataCheckValidationError(environment, null, check.Check,
									SupplierDataCheckValidationState.Validating, _entityCache));
							}
							break;
						}
					}
					// Recorded once per evaluated projection in evaluation order; a thrown check
					// records nothing.
					if (supplierDataCheckArgs != null)
						supplierDataCheckArgs.Actions.Add(action);
				}
				catch (Exception e)
				{
					args.AddError(new ExceptionWarning(string.Format("Контроль {0} '{1}' завершился с ошибкой: {2}",
						check.CheckType, check.Description, e)));
				}
			}
		}

		/// <summary>
		/// Evaluates one projection for the item; None adds nothing.
		/// </summary>
		private void AddError(ISupplierDataCheckEnvironment environment,
			ISupplierDataCheckItem validatingItem,
			SupplierCheckProjection checkProjection,
			ValidationArgs args,
			SupplierDataCheckValidationState state)
		{
			try
			{
				SupplierDataCheckAction action = _policy.Validate(
					new ValidatingItemFacade(environment, validatingItem, _entityCache),
					checkProjection, environment.Source);

				switch (action)
				{
					case SupplierDataCheckAction.Warn:
						args.AddError(new SupplierDataCheckValidationWarning(environment, validatingItem,
							checkProjection.Check, state, _entityCache, false));
						break;

					case SupplierDataCheckAction.Lock:
						// OnlyWarn downgrades a blocking result to a warning.
						if (args.OnlyWarn)
							args.AddError(new SupplierDataCheckValidationWarning(environment, validatingItem,
								checkProjection.Check, state, _entityCache, false));
						else
							args.AddError(new SupplierDataCheckValidationError(environment, validatingItem,
								checkProjection.Check,
								state, _entityCache));
						break;
				}
			}
			catch (Exception e)
			{
				// The exception text goes into a warning so the remaining checks still run.
				args.AddError(new ExceptionWarning(string.Format("Контроль {0} '{1}' завершился с ошибкой: {2}",
					checkProjection.CheckType, checkProjection.Description, e)));
			}
		}

		protected virtual HashSet<TypeSupplierDataCheck> GetCheckList(Type type, string propertyName)
		{
			Tuple<Type, string> key = new Tuple<Type, string>(type, propertyName);
			HashSet<TypeSupplierDataCheck> set;
			lock (Lock)
			{
				if (PropertyLevelChecks.TryGetValue(key, out set))
					return set;
				// If no property of that name is found, an empty set is cached, so later calls
				// skip reflection and Validate evaluates nothing.
				System.Reflection.PropertyInfo prop = type.GetProperty(propertyName);
				if (prop != null)
				{
					var attributes = Attribute.GetCustomAttributes(prop, typeof (SupplierDataCheckAttribute));
					// Several attributes naming the same check collapse into one entry.
					set = new HashSet<TypeSupplierDataCheck>(attributes.Select(a => ((SupplierDataCheckAttribute)a).Check));
				}
				else
				{
					set = new HashSet<TypeSupplierDataCheck>();
				}
				PropertyLevelChecks.Add(key, set);
				return set;
			}
		}

		protected virtual HashSet<TypeSupplierDataCheck> GetCheckList(Type type)
		{
			HashSet<TypeSupplierDataCheck> set;
			lock (Lock)
			{
				if (RowLevelChecks.TryGetValue(type, out set))
					return set;
				// Same caching as the property overload, but read from attributes on the type.
				var attributes = Attribute.GetCustomAttributes(type, typeof(SupplierDataCheckAttribute));
				set = new HashSet<TypeSupplierDataCheck>(attributes.Select(a => ((SupplierDataCheckAttribute)a).Check));
				RowLevelChecks.Add(type, set);
				return set;
			}
		}
	}
}
