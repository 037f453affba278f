/*
 * Binds the shared dictionary edit action to the country configuration.
 */
using ralraRex.Dictionary.Client.Tools.DictionaryActions;

namespace ralraRex.Dictionary.Client.Actions.Country
{
  class EditAction : DictionaryEditAction
  {
    public EditAction() : base(new CountryDictionaryConfiguration()) { }
  }
}
