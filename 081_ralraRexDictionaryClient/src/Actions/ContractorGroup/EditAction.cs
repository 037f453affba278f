/*
 * Edits contractor group rows using the shared dictionary edit action with the contractor group
 * configuration.
 */
using ralraRex.Dictionary.Client.Tools.DictionaryActions;

namespace ralraRex.Dictionary.Client.Actions.ContractorGroup
{
    class EditAction : DictionaryEditAction
    {
        public EditAction()
            : base(new ContractorGroupDictionaryConfiguration())
        {

        }
    }
}
