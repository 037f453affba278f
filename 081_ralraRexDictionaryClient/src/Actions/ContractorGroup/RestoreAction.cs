/*
 * Restores contractor group rows via the shared dictionary restore action, configured for
 * contractor groups.
 */
using ralraRex.Dictionary.Client.Tools.DictionaryActions;

namespace ralraRex.Dictionary.Client.Actions.ContractorGroup
{
    class RestoreAction : DictionaryRestoreAction
    {
        public RestoreAction()
            : base(new ContractorGroupDictionaryConfiguration())
        {

        }
    }
}
