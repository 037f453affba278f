/*
 * Binds the shared dictionary restore action to the country configuration.
 */
using ralraRex.Dictionary.Client.Tools.DictionaryActions;

namespace ralraRex.Dictionary.Client.Actions.Country
{
  class RestoreAction : DictionaryRestoreAction
  {
    public RestoreAction() : base(new CountryDictionaryConfiguration()) { }
  }
}
