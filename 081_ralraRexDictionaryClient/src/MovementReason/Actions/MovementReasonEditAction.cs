using ralraRex.Dictionary.Client.Tools.DictionaryActions;

namespace ralraRex.Dictionary.Client.MovementReason.Actions
{
    /// <summary>
    /// Представляет реализацию действия "Изменить" для справочника Перемещение ДС
    /// </summary>
    class MovementReasonEditAction : DictionaryEditAction
    {
        /// <summary>
        /// The edit form comes from MovementReasonDictionaryConfiguration.CreateNewEditForm.
        /// </summary>
        public MovementReasonEditAction()
            : base(new MovementReasonDictionaryConfiguration()) { }
    }
}
