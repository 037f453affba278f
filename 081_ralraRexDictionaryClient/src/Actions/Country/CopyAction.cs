/*
 * Copies country dictionary entries by handing the shared copy action the country configuration.
 */
using ralraRex.Dictionary.Client.Tools.DictionaryActions;

namespace ralraRex.Dictionary.Client.Actions.Country
{
  class CopyAction : DictionaryCopyAction
  {
    public CopyAction() : base(new CountryDictionaryConfiguration()) { }
  }
}
