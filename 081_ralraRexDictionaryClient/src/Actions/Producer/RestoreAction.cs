/*
 * Binds the generic dictionary restore action to the producer dictionary configuration.
 */
using ralraRex.Dictionary.Client.Tools.DictionaryActions;

namespace ralraRex.Dictionary.Client.Actions.Producer
{
	class RestoreAction : DictionaryRestoreAction
	{
		public RestoreAction() : base(new ProducerDictionaryConfiguration()) { }
	}
}
