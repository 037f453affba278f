using ralraRex.Dictionary.Client.Tools.DictionaryActions;

namespace ralraRex.Dictionary.Client.TypalRoute
{
    /// <summary>
    /// Действие "Восстановить" справочника типовых маршрутов
    /// </summary>
    class TypalRouteRestore : DictionaryRestoreAction
    {
        public TypalRouteRestore() : base(new TypeRouteDictionaryConfiguration()) { }
    }
}
