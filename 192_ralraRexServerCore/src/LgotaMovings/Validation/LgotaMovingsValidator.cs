/*
 * Checks whether goods may move from a source store to a destination store, or to a contractor
 * when the destination store is unknown. It resolves stores and contractors through the supplied
 * delegates and looks up the grant in freshly built rules. It returns a Russian message only when
 * the move is not allowed or the configuration is missing. Otherwise it returns an empty string.
 */
using System;
using System.Text;

using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Server.Core.LgotaMovings.Validation
{
    public static class LgotaMovingsValidator
    {
        public static string Validate(
            long idStoreFrom,
            long idStoreTo,
            long idContractorTo,
            MovingGrantsConfiguration configuration,
            Func<long, STORE> resolveStore,
            Func<long, CONTRACTOR> resolveContractor)
        {
            if (resolveContractor == null)
                throw new ArgumentNullException("resolveContractor");

            if (resolveStore == null)
                throw new ArgumentNullException("resolveStore");

            if (configuration == null)
            {
                // A missing configuration is reported as message text rather than thrown.
                return "Системная константа 'Льгота: Контроль перемещений' не задана.";
            }

            var sb = new StringBuilder();
          
            var storeFromRec = resolveStore(idStoreFrom);
            var contractorFrom = storeFromRec == null ? null : resolveContractor(storeFromRec.ID_CONTRACTOR);

            var storeToRec = resolveStore(idStoreTo);
            // If the destination store is unknown, idContractorTo is treated as the receiving
            // contractor itself.
            var contractorTo = storeToRec == null ? resolveContractor(idContractorTo) : resolveContractor(storeToRec.ID_CONTRACTOR);

            var rules = new MovingRules(configuration.Rules);

            // If either contractor cannot be resolved, no rule is checked and the result is empty.
            // A non-null contractorFrom also guarantees that storeFromRec is non-null below.
            if (contractorFrom != null && contractorTo != null)
            {
                var grants = storeToRec != null ?
                    rules.TryGetGrants(contractorFrom.ID_CONTRACTOR_GLOBAL, storeFromRec.ID_STORE_TYPE_GLOBAL, storeFromRec.ID_STORE_GLOBAL, contractorTo.ID_CONTRACTOR_GLOBAL, storeToRec.ID_STORE_TYPE_GLOBAL, storeToRec.ID_STORE_GLOBAL) :
                    rules.TryGetGrants(contractorFrom.ID_CONTRACTOR_GLOBAL, storeFromRec.ID_STORE_TYPE_GLOBAL, storeFromRec.ID_STORE_GLOBAL, contractorTo.ID_CONTRACTOR_GLOBAL, null, null);

                var isAllowed = grants == MovingGrants.Allowed;

                if (!isAllowed)
                {
                    if (storeToRec != null)
                    {
                        sb.AppendLine(string.Format(
                                          "Перемещение со склада '{0}/{1}' на склад '{2}/{3}' не разрешено",
                                          contractorFrom.NAME,
                                          storeFromRec.NAME,
                                          contractorTo.NAME,
                                          storeToRec.NAME));
                    }
                    else
                    {
                        sb.AppendLine(
                            string.Format(
                                "Перемещение со склада '{0}/{1}' контрагенту '{2}' не разрешено",
                                contractorFrom.NAME,
                                storeFromRec.NAME,
                                contractorTo.NAME));
                    }
                }
            }

            // Removes the line break added by AppendLine. An allowed move yields an empty string.
            return sb.ToString().Trim('\r', '\n');
        }
    }
}
