/*
 * Compiles lists of supplier check conditions into cached predicates over an untyped entity.
 * BuildDelegate builds a LINQ expression tree that chains one comparison per condition with
 * AndAlso or OrElse, compiles it, and stores it under the entity type and settings id. Each
 * comparison puts a property of the entity, cast to the given type, on the left and a constant
 * taken from the condition on the right; the parameter type decides the constant's kind. Guid list
 * operands become HashSet Contains or Overlaps calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using NLog;

namespace ralraRex.SupplierDataCheck
{
    public class SettingsExpressionFactory
    {
        private readonly IList<PRICING_CONDITION_PARAM> _conditionParams;

        private readonly MethodInfo _containsGuid;
        private readonly ConstructorInfo _hashSetGuidConstructor;
        /// <summary>
        /// Keyed by entity type and settings id only, so a later call with the same pair gets the
        /// first compiled predicate even if its conditions or rule differ.
        /// </summary>
        private readonly Dictionary<Tuple<Type, Guid>, SettingsPredicat> _predicats = new Dictionary<Tuple<Type, Guid>, SettingsPredicat>();
            
        /// <summary>
        /// Called while the expression is built for Inclusion conditions; its result is embedded in
        /// the tree as a constant.
        /// </summary>
        private readonly IHierarchicalTableProvider _hierarchicalTableProvider;

        private readonly MethodInfo _overlapsGuid;

        public SettingsExpressionFactory(IList<PRICING_CONDITION_PARAM> conditionParams, IHierarchicalTableProvider hierarchicalTableProvider)
        {
            if (conditionParams == null) 
                throw new ArgumentNullException("conditionParams");

            if (hierarchicalTableProvider == null)
                throw new ArgumentNullException("hierarchicalTableProvider");

            _conditionParams = conditionParams;
            _hierarchicalTableProvider = hierarchicalTableProvider;

            // Reflection handles are looked up once here so ExpandListOperations can emit
            // HashSet<Guid> construction, Contains and Overlaps calls without searching each time.
            var t = typeof (HashSet<Guid>);
            _hashSetGuidConstructor = t.GetConstructor(new[] {typeof (IEnumerable<Guid>)});
            _containsGuid = t.GetMethod("Contains", new[] {typeof (Guid)});
            _overlapsGuid = t.GetMethod("Overlaps", new[] {typeof (IEnumerable<Guid>)});

            _logger = LogManager.GetCurrentClassLogger();
        }

        private static Logger _logger;

        /// <summary>
        ///     Строим кэшифицированный делегат, реализующий входящий набор условий.
        /// </summary>
        public SettingsPredicat BuildDelegate(Type entityType, Guid idSettings, TypeCombinationRule combinationRule, IList<SUPPLIER_CHECK_CONDITION> conditions)
        {
            if (entityType == null)
                throw new ArgumentNullException("entityType");

            if (conditions == null)
                throw new ArgumentNullException("conditions");

            // Checked before the cache lookup because BuildSettingExpression reads conditions[0];
            // a cached key still needs a non-empty list.
            if (conditions.Count == 0)
                throw new ArgumentException("conditions is empty");

            var key = Tuple.Create(entityType, idSettings);
            SettingsPredicat predicat;

            if (!_predicats.TryGetValue(key, out predicat))
            {
                // The predicate takes object, so one delegate type serves every entity type; the
                // cast to entityType happens inside the tree.
                var input = Expression.Parameter(typeof(object), "entity");
                try
                {
                    var body = BuildSettingExpression(entityType, input, conditions, current: 0, rule: combinationRule);
                    var lambda = Expression.Lambda<SettingsPredicat>(body, input);
                    predicat = lambda.Compile();
                }
                catch (NotSupportedException e)
                {
                    // A NotSupportedException while building makes the setting never true: the
                    // always-false fallback is cached like a real predicate, so this is logged
                    // once per key. Other exceptions skip the cache and reach the caller.
                    _logger.Info("Правило {0} никогда не выполнится по причине: {1}", idSettings, e.Message);
                    predicat = o => false;
                }
                _predicats.Add(key, predicat);
            }

            return predicat;
        }

        private Expression BuildSettingExpression(Type entityType, ParameterExpression inputParameter, IList<SUPPLIER_CHECK_CONDITION> conditions, int current, TypeCombinationRule rule)
        {
            var conditionExpression = BuildConditionExpression(entityType, inputParameter, conditions[current]);

            if (current + 1 == conditions.Count)
            {
                // It is the last condition, we can omit combination
                return conditionExpression;
            }

            // Recursion nests to the right: with And and conditions c0, c1, c2 the body is c0 &&
            // (c1 && c2). The rule is only checked when at least two conditions remain.
            switch (rule)
            {
                // Combine condition with expression builded from next condition (recursively)
                case TypeCombinationRule.And:

                    return Expression.AndAlso(
                        conditionExpression,
                        BuildSettingExpression(entityType, inputParameter, conditions, current + 1, rule));

                case TypeCombinationRule.Or:

                    return Expression.OrElse(
                        conditionExpression,
                        BuildSettingExpression(entityType, inputParameter, conditions, current + 1, rule));

                default:
                    throw new ArgumentOutOfRangeException("rule", rule, null);
            }
        }

        /// <summary>
        /// TypeAs requires entityType to be a reference or nullable type; an entity of another type
        /// becomes null, so the property read throws when the predicate runs.
        /// </summary>
        private Expression BuildLeftExpression(Type entityType, ParameterExpression inputParameter, SUPPLIER_CHECK_CONDITION condition)
        {
            var param = GetParam(condition.ID_PRICING_CONDITION_PARAM);

            var memberExpression = Expression.Property(
                Expression.TypeAs(inputParameter, entityType),
                ValidatingItemFacade.MapParameterToProperty(param));

            return memberExpression;
        }

        private Expression BuildRightExpression(SUPPLIER_CHECK_CONDITION condition)
        {
            var param = GetParam(condition.ID_PRICING_CONDITION_PARAM);

            // Bool parameters are compared against 0.0m: any other value, such as 1, becomes true.
            if (param.PARAM_TYPE == PRICING_CONDITION_PARAM.TypeBool)
            {
                return Expression.Constant(!condition.PARAM_VALUE.Equals(0.0m));
            }

            if (param.PARAM_TYPE == PRICING_CONDITION_PARAM.TypeDecimal)
            {
                return Expression.Constant(condition.PARAM_VALUE);
            }

            if (param.PARAM_TYPE == PRICING_CONDITION_PARAM.TypeRef)
            {
                // EqualsAny and NoEqualsAny use the condition's own id list; Select is lazy, so
                // the projection to Guid runs again each time the predicate enumerates it.
                if (condition.CompareType == EPricingCompareType.EqualsAny ||
                    condition.CompareType == EPricingCompareType.NoEqualsAny)
                {
                    return Expression.Constant(condition.Ids.Select(i => i.IdAsGuid), typeof (IEnumerable<Guid>));
                }

                if (condition.CompareType == EPricingCompareType.Inclusion)
                {
                    return Expression.Constant(_hierarchicalTableProvider.GetChildren(param, condition.ID_ROW), typeof(IEnumerable<Guid>));
                }

                // Every other compare type on a reference parameter uses the single ID_ROW value,
                // so the left property must have exactly that type for the comparison to build.
                return Expression.Constant(condition.ID_ROW);
            }

            // Thrown as InvalidOperationException, not NotSupportedException, so BuildDelegate
            // does not turn an unknown type into an always-false predicate; it reaches the caller.
            throw new InvalidOperationException(string.Format("Unknown PRICING_CONDITION_PARAM's type '{0}'", param.PARAM_TYPE));
        }
        
        private Expression BuildConditionExpression(Type entityType, ParameterExpression inputParameter, SUPPLIER_CHECK_CONDITION condition)
        {
            if (condition == null)
                throw new ArgumentNullException("condition");

            // No conversions are inserted between the sides, so the Expression factory calls below
            // throw InvalidOperationException when types differ, for example a decimal? property
            // against a decimal constant.
            var left = BuildLeftExpression(entityType, inputParameter, condition);
            var right = BuildRightExpression(condition);

            // Описание наименований функций см. в ralraRex.Pricing.BusinessObjects
            switch (condition.CompareType)
            {
                case PRICING_CONDITION_PARAM.CompareTypeEquals:
                    // Equals becomes a membership or overlap test when either side is a list, and
                    // plain equality otherwise; NotEquals below negates the same test or falls
                    // back to NotEqual.
                    return ExpandListOperations(left, right) ?? Expression.Equal(left, right);

                case PRICING_CONDITION_PARAM.CompareTypeGreater:
                    return Expression.GreaterThan(left, right);

                case PRICING_CONDITION_PARAM.CompareTypeGreaterEquals:
                    return Expression.GreaterThanOrEqual(left, right);

                case PRICING_CONDITION_PARAM.CompareTypeLess:
                    return Expression.LessThan(left, right);

                case PRICING_CONDITION_PARAM.CompareTypeLessEquals:
                    return Expression.LessThanOrEqual(left, right);

                case PRICING_CONDITION_PARAM.CompareTypeNotEquals:
                    var notEquals = ExpandListOperations(left, right);
                    if (notEquals != null)
                        notEquals = Expression.Not(notEquals);
                    return notEquals ?? Expression.NotEqual(left, right);

                case PRICING_CONDITION_PARAM.CompareTypeEqualsAny:
                    return ExpandListOperations(left, right);

                case PRICING_CONDITION_PARAM.CompareTypeNotEqualsAny:
                    return Expression.Not(ExpandListOperations(left, right));

                case PRICING_CONDITION_PARAM.CompareTypeInclusion:
                    return ExpandListOperations(left, right);

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Returns the single generic argument when it is Guid or long: List&lt;Guid&gt; gives
        /// Guid, IEnumerable&lt;long&gt; gives long, while a non-generic type or one with two
        /// arguments throws InvalidOperationException.
        /// </summary>
        private Type GetGenericUnderlyingType(Type type)
        {
            if (!type.IsGenericType)
                throw new InvalidOperationException(string.Format("{0} is not generic type", type));
            
            var arguments = type.GetGenericArguments();
            if (arguments.Length != 1 || (arguments[0] != typeof(Guid) && arguments[0] != typeof(long)))
                throw new InvalidOperationException(string.Format("Unknown type {0}", type));
            
            return arguments[0];
        } 

        /// <summary>
        /// Returns null when neither operand is a list, which lets callers fall back to a scalar
        /// operator. Element types must be Guid; a long list passes GetGenericUnderlyingType but is
        /// rejected here.
        /// </summary>
        private Expression ExpandListOperations(Expression left, Expression right)
        {
            const string errInvalidType = "Types of operands are mistmach. Left is {0}, but right is {1}";
            const string errInvalidGuidType = "Non Guid type {0} is in 'list' operator";

            bool leftIsList = typeof (IEnumerable).IsAssignableFrom(left.Type);
            bool rightIsList = typeof(IEnumerable).IsAssignableFrom(right.Type);

            Expression result = null;
            // Two lists: a HashSet is built from the left list and Overlaps checks the right, so
            // left {A, B} and right {B, C} give true and disjoint lists give false.
            if (leftIsList && rightIsList)
            {
                Type colorGuidType = GetGenericUnderlyingType(left.Type);
                Type rightGuidType = GetGenericUnderlyingType(right.Type);

                if (colorGuidType != typeof(Guid))
                    throw new InvalidOperationException(string.Format(errInvalidGuidType, colorGuidType));

                if (colorGuidType != rightGuidType)
                    throw new InvalidOperationException(string.Format(errInvalidType, left.Type, right.Type));

                // Expression.New sits inside the compiled body, so a new HashSet is built from the
                // list on every call of the predicate.
                var constructor = Expression.New(_hashSetGuidConstructor, left);

                result = Expression.Call(constructor, _overlapsGuid, new[] { right }); // HashSetGuid.Overlaps(guids)
            }
            else if (leftIsList)
            {
                var type = GetGenericUnderlyingType(left.Type);
                if (type != typeof(Guid))
                    throw new InvalidOperationException(string.Format(errInvalidGuidType, type));
                
                if (type != right.Type)
                    throw new InvalidOperationException(string.Format(errInvalidType, left.Type, right.Type));

                var constructor = Expression.New(_hashSetGuidConstructor, left);
                result = Expression.Call(constructor, _containsGuid, new[] { right }); // HashSetGuid.Contains(guid)
            }
            else if (rightIsList)
            {
                var type = GetGenericUnderlyingType(right.Type);
                if (type != typeof(Guid))
                    throw new InvalidOperationException(string.Format(errInvalidGuidType, type));
                
                if (type != left.Type)
                    throw new InvalidOperationException(string.Format(errInvalidType, left.Type, right.Type));

                var constructor = Expression.New(_hashSetGuidConstructor, right);
                result = Expression.Call(constructor, _containsGuid, new[] { left }); // HashSetGuid.Contains(guid)
            }
            return result;
        }
        
        private PRICING_CONDITION_PARAM GetParam(long id)
        {
            // SingleOrDefault throws InvalidOperationException if two parameters share the id, and
            // an absent id is reported below with the same exception type.
            var result = _conditionParams.SingleOrDefault(p => p.ID_PRICING_CONDITION_PARAM == id);
            if (result == null)
                throw new InvalidOperationException(
                    string.Format("Unknown PRICING_CONDITION_PARAM with ID: {0}", id));

            return result;
        }
    }
}
