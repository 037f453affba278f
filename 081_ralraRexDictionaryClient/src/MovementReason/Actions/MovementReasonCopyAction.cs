using ralraRex.Dictionary.Client.Tools.DictionaryActions;

namespace ralraRex.Dictionary.Client.MovementReason.Actions
{
    /// <summary>
    /// Действие копирования документа из справочника Перемещение ДС
    /// </summary>
    class MovementReasonCopyAction : DictionaryCopyAction
    {
        /// <summary>
        /// Copying uses the same configuration as the add and edit actions.
        /// </summary>
        public MovementReasonCopyAction()
            : base(new MovementReasonDictionaryConfiguration()) { }
    }
}
