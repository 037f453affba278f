/*
 * Adds country dictionary entries by handing the shared add action the country configuration.
 */
using ralraRex.Dictionary.Client.Tools.DictionaryActions;

namespace ralraRex.Dictionary.Client.Actions.Country
{
  class AddAction : DictionaryAddAction
  {
    public AddAction() : base(new CountryDictionaryConfiguration()) { }
  }
}
