using ralraRex.Dictionary.Client.Tools.DictionaryActions;

namespace ralraRex.Dictionary.Client.TypalRoute
{
    /// <summary>
    /// Действие "Удалить" справочника типовых маршрутов
    /// </summary>
    class TypalRouteDelete : DictionaryDeleteAction
    {
        public TypalRouteDelete() : base(new TypeRouteDictionaryConfiguration()) { }
    }
}
