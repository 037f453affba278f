/*
 * Flags an invoice when it is marked as an agent contract but its store does not look like an
 * agent-contract store. The store must have type mnemocode ACC and a name containing a fixed
 * Russian phrase. The environment, the cached store and the flag all have to be present before
 * anything is reported.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
    using System.Linq;

    using CommonEx;
    using Interfaces;
    using Parameters;

    public class CheckAgentContractStoreLogic : ISupplierDataCheckLogic
    {
        public void InitParameters(ISupplierDataCheckParameter parameter)
        {
        }

        public void Check(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state,
            IEntityCache cache, out string message, out string summaryMessage)
        {
            // Both outputs start as null, so each early return below means no message.
            message = null;
            summaryMessage = null;
            var env = environment as ISupplierDataCheckEnvironmentDocumentDetails;
            if (env == null)
            {
                return;
            }

            if (env.Source != SupplierDataCheckSource.Invoice)
            {
                return;
            }

            // If the cache has no store for the id, the check returns without a message.
            var st = cache.GetEntity<Models.StoreProjection>(env.IdStore);
            if (st == null)
            {
                return;
            }

            if (env.IsAgentContract)
            {
                // The name comparison lowercases the name first, so case does not matter. For
                // example, a store of type ACC named with the phrase in capitals passes, while any
                // other type fails even if the name matches.
                if (st.TypeMnemocode != "ACC" || !st.Name.ToLower().Contains("агентский договор"))
                {
                    message = SysMessage.GetMessage("DATA_CONTROL_CHK_AGENT_CONTRACT_STORE");
                    summaryMessage = message;
                }
            }
        }
    }
}
