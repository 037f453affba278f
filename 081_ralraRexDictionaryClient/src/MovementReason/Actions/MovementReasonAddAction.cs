using ralraRex.Dictionary.Client.Tools.DictionaryActions;

namespace ralraRex.Dictionary.Client.MovementReason.Actions
{
    /// <summary>
    /// Представляет реализацию действия "Добавить" для справочника Перемещение ДС
    /// </summary>
    class MovementReasonAddAction : DictionaryAddAction
    {
        /// <summary>
        /// All reason actions share one configuration type, which supplies the edit form and
        /// business logic.
        /// </summary>
        public MovementReasonAddAction()
            : base(new MovementReasonDictionaryConfiguration())
        { }
    }
}
