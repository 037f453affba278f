namespace ralraRex.Dictionary.Client.GoodsGroup.Actions
{
    using ralraRex.Interfaces;

    /// <summary>
    /// Класс для копирования группы товаров
    /// </summary>
    class CopyAction : EditFormAction
    {
        /// <summary>
        /// Сконструировать действие
        /// </summary>
        public CopyAction() :base(EEditMode.Copy)
        { }
    }
}
