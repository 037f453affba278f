/*
 * Template for checks that share the same early exits. Check fills message and summaryMessage from
 * a fresh SupplierDataCheckMessages, then returns without checking for certain document sources
 * and store conditions. Otherwise it calls the derived InnerCheck, which writes into that same
 * messages object. The outputs are replaced with the object's current text only when it reports
 * Changed.
 */
using ralraRex.BusinessObjects;
using ralraRex.CommonEx;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Cache;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;
using ralraRex.Kiz.Extensions;
using System;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
    abstract class BaseSupplierDataCheckLogic : ISupplierDataCheckLogic
    {
        #region Члены ISupplierDataCheckLogic

        /// <summary>
        /// Does nothing by default. Derived checks that need parameters override it.
        /// </summary>
        public virtual void InitParameters(ISupplierDataCheckParameter parameter)
        {
        }

        public virtual void Check(
            ISupplierDataCheckEnvironment environment,
            ISupplierDataCheckItem item,
            SupplierDataCheckValidationState state,
            IEntityCache cache,
            out string message,
            out string summaryMessage)
        {
            SupplierDataCheckMessages messages = new SupplierDataCheckMessages();
            message = messages.Message;
            summaryMessage = messages.SummaryMessage;

            // Movement, interfirm movement and revaluation documents skip the check while
            // validating if they have a store whose type is "CLM". In any other validation state
            // they still reach the remaining filters.
            if (environment.Source == SupplierDataCheckSource.Movement
                || environment.Source == SupplierDataCheckSource.InterfirmMovement
                || environment.Source == SupplierDataCheckSource.Revaluation)
            {
                if (environment.IdStore > 0 && environment.StoreType == "CLM"
                    && state == SupplierDataCheckValidationState.Validating)
                {
                    return;
                }
            }
            // Если документ с типом переоценки, без отгрузочного склада не выполнять проверку
            if (environment.Source == SupplierDataCheckSource.Revaluation && environment.IdStore == 0)
            {
                return;
            }

            // Inventory and buyer-return items that already carry a global lot id are skipped.
            // Items whose IdLotGlobal is Guid.Empty still go on to InnerCheck.
            if (environment.Source == SupplierDataCheckSource.InventoryVed && item.IdLotGlobal != Guid.Empty)
            {
                return;
            }

            if (environment.Source == SupplierDataCheckSource.ActReturnFromBuyer && item.IdLotGlobal != Guid.Empty)
            {
                return;
            }

            InnerCheck(environment, item, state, messages, cache);

            // If InnerCheck leaves the messages unchanged, the outputs keep the values read from
            // the fresh object before the checks ran.
            if (messages.Changed)
            {
                message = messages.Message;
                summaryMessage = messages.SummaryMessage;
            }
        }

        #endregion

        public abstract void InnerCheck(
            ISupplierDataCheckEnvironment environment,
            ISupplierDataCheckItem item,
            SupplierDataCheckValidationState state, 
            SupplierDataCheckMessages checkMessages, 
            IEntityCache cache);
    }
}
