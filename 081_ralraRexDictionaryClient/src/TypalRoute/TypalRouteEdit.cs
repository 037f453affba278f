using ralraRex.Dictionary.Client.Tools.DictionaryActions;

namespace ralraRex.Dictionary.Client.TypalRoute
{
    /// <summary>
    /// Действие "Редактировать" справочника типовых маршрутов
    /// </summary>
    class TypalRouteEdit : DictionaryEditAction
    {
        public TypalRouteEdit() : base(new TypeRouteDictionaryConfiguration()) { }
    }
}
