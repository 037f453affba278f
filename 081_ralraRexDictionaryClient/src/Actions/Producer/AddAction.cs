/*
 * Binds the generic dictionary add action to the producer dictionary configuration.
 */
using ralraRex.Dictionary.Client.Tools.DictionaryActions;

namespace ralraRex.Dictionary.Client.Actions.Producer
{
	class AddAction : DictionaryAddAction
	{
		public AddAction() : base(new ProducerDictionaryConfiguration()) { }
	}
}
