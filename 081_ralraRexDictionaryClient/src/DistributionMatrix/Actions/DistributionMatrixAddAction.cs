/*
 * Add action for the distribution matrix dictionary; its behaviour comes from DictionaryAddAction,
 * set up with DistributionMatrixDictionaryConfiguration.
 */
using ralraRex.Dictionary.Client.Tools.DictionaryActions;
using ralraRex.MetaData.Client;

namespace ralraRex.Dictionary.Client.DistributionMatrix.Actions
{
    internal class DistributionMatrixAddAction : DictionaryAddAction
    {
        public DistributionMatrixAddAction()
            : base(new DistributionMatrixDictionaryConfiguration())
        {
        }
    }
}
