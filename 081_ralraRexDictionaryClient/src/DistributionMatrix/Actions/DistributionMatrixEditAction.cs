/*
 * Edit action for the distribution matrix dictionary; its behaviour comes from
 * DictionaryEditAction, set up with DistributionMatrixDictionaryConfiguration.
 */
using ralraRex.Dictionary.Client.Tools.DictionaryActions;
using ralraRex.MetaData.Client;

namespace ralraRex.Dictionary.Client.DistributionMatrix.Actions
{
    internal class DistributionMatrixEditAction : DictionaryEditAction
    {
        public DistributionMatrixEditAction()
            : base(new DistributionMatrixDictionaryConfiguration())
        {
        }
    }
}
