/*
 * Binds the shared dictionary delete action to the country configuration.
 */
using ralraRex.Dictionary.Client.Tools.DictionaryActions;

namespace ralraRex.Dictionary.Client.Actions.Country
{
  class DeleteAction : DictionaryDeleteAction
  {
    public DeleteAction() : base(new CountryDictionaryConfiguration()) { }
  }
}
