using ralraRex.Dictionary.Client.Tools.DictionaryActions;

namespace ralraRex.Dictionary.Client.TypalRoute
{
    /// <summary>
    /// Действие "Добавить" справочника типовых маршрутов
    /// </summary>
    class TypalRouteAdd : DictionaryAddAction
    {
        public TypalRouteAdd() : base(new TypeRouteDictionaryConfiguration()) { }
    }
}
