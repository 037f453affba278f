/*
 * Binds the generic dictionary delete action to the producer dictionary configuration.
 */
using ralraRex.Dictionary.Client.Tools.DictionaryActions;

namespace ralraRex.Dictionary.Client.Actions.Producer
{
	class DeleteAction : DictionaryDeleteAction
	{
		public DeleteAction() : base(new ProducerDictionaryConfiguration()) { }
	}
}
