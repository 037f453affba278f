using ralraRex.Dictionary.Client.Tools.DictionaryActions;

namespace ralraRex.Dictionary.Client.TypalRoute
{
    /// <summary>
    /// Действие "Копировать" справочника типовых маршрутов
    /// </summary>
    class TypalRouteCopy : DictionaryCopyAction
    {
        public TypalRouteCopy() : base(new TypeRouteDictionaryConfiguration()) { }
    }
}
