/*
 * Decides the action for one supplier check on one entity. Validate runs each setting of the
 * projection through a predicate obtained with the shared SettingsExpressionFactory, keeps the
 * best-ranked action among the settings that hold, and falls back to the projection's default when
 * none hold. A final rule can then replace the chosen action when the check source matches. A
 * NotSupportedException from getting or running a predicate counts as no match and is logged once
 * per entity, check type and message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using NLog;
using SupplierDataCheckAction = ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckAction;
using SupplierDataCheckSource = ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckSource;

namespace ralraRex.SupplierDataCheck
{
    public class SupplierChecksEvaluationPolicy : ISupplierChecksEvaluationPolicy
    {
        private readonly SettingsExpressionFactory _factory;
        /// <summary>
        /// Keys already logged by LogOnce; entries are only added, so each combination is reported
        /// once for the life of this instance.
        /// </summary>
        private readonly HashSet<Tuple<object, TypeSupplierDataCheck, string>> _exceptions;
        private static Logger _logger;

        public SupplierChecksEvaluationPolicy(SettingsExpressionFactory factory)
        {
            if (factory == null)
                throw new ArgumentNullException("factory");

            _factory = factory;
            _exceptions = new HashSet<Tuple<object, TypeSupplierDataCheck, string>>();
            _logger = LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Lock ranks 1, Warn 2, None 3. Validate keeps the first rank, so among matches Lock
        /// beats Warn and Warn beats None.
        /// </summary>
        private int RankOf(SupplierDataCheckAction action)
        {
            switch (action)
            {
                case SupplierDataCheckAction.Lock:
                    return 1;

                case SupplierDataCheckAction.Warn:
                    return 2;

                case SupplierDataCheckAction.None:
                    return 3;

                default:
                    throw new ArgumentOutOfRangeException("action", action, null);
            }
        }

        private void LogOnce(object entity, SupplierCheckProjection projection, NotSupportedException e)
        {
            var tuple = Tuple.Create(entity, projection.CheckType, e.Message);
            if (!_exceptions.Contains(tuple))
            {
                _exceptions.Add(tuple);
                _logger.Error(
                    "Контроль {0} '{1}' не выполнился по причине: {2}", 
                    projection.MnemoCode, projection.Description, e.Message);
            }
        }

        public SupplierDataCheckAction Validate(object entity, SupplierCheckProjection projection, SupplierDataCheckSource source)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            if (projection == null)
                throw new ArgumentNullException("projection");

            SupplierDataCheckAction? resultAction = null;
            foreach (var item in projection.Settings)
            {
                bool result;
                try
                {
                    // Only NotSupportedException is caught here; any other exception from getting
                    // or running the delegate leaves Validate.
                    var work = Extensions.BuildDelegate(_factory, entity, item);
                    result = work(entity);
                }
                catch (NotSupportedException e)
                {
                    LogOnce(entity, projection, e);
                    result = false;
                }

                if (result)
                {
                    // Strict less-than keeps the earlier setting on a tie. Example: settings Warn
                    // (match), Lock (match), None (no match) give Lock.
                    if (resultAction == null || RankOf(item.Action) < RankOf(resultAction.Value))
                    {
                        resultAction = item.Action;
                    }
                }
            }

            resultAction = resultAction ?? projection.DefaultAction;

            // overrided when Document
            if (projection.OverridedDocument == source && projection.OverridedActionSource == resultAction)
            {
                // The override applies only when the source matches and the chosen action, default
                // included, equals OverridedActionSource; with no target set the chosen action
                // stays.
                if (projection.OverridedActionTarget != null)
                {
                    resultAction = projection.OverridedActionTarget.Value;
                }
            }

            return resultAction.Value;
        }
    }
}
