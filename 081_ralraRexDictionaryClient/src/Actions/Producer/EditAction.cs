/*
 * Binds the generic dictionary edit action to the producer dictionary configuration.
 */
using ralraRex.Dictionary.Client.Tools.DictionaryActions;

namespace ralraRex.Dictionary.Client.Actions.Producer
{
	class EditAction : DictionaryEditAction
	{
		public EditAction() : base(new ProducerDictionaryConfiguration()) { }
	}
}
