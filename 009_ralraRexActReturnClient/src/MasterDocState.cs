namespace ralraRex.ActReturn.Client
{
    /// <summary>
    /// Состояния документа, которыми пользуется форма акта возврата.
    /// </summary>
    public static class MasterDocState
    {
        /// <summary>
        /// Созданный документ: сохранен, не проведен (SAVE); его можно править.
        /// </summary>
        public const ralraRex.Interfaces.EDocumentState Create = ralraRex.Interfaces.EDocumentState.Saved;
    }
}
