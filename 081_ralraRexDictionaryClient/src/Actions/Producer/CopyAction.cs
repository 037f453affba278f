/*
 * Binds the generic dictionary copy action to the producer dictionary configuration.
 */
using ralraRex.Dictionary.Client.Tools.DictionaryActions;

namespace ralraRex.Dictionary.Client.Actions.Producer
{
	class CopyAction : DictionaryCopyAction
	{
		public CopyAction() : base(new ProducerDictionaryConfiguration()) { }
	}
}
