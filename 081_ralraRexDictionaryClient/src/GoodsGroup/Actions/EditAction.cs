namespace ralraRex.Dictionary.Client.GoodsGroup.Actions
{
    using ralraRex.Interfaces;

    /// <summary>
    /// Класс для редактирования группы товаров
    /// </summary>
    class EditAction : EditFormAction
    {
        /// <summary>
        /// Сконструировать действие
        /// </summary>
        public EditAction() : base(EEditMode.Update)
        { }
    }
}
