using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Goods
{
    /// <summary>
    /// Редактирование цены на вкладке номенклатура
    /// </summary>
    public class RegisterPriceEdit : RegisterPriceBase
    {
        /// <summary>
        /// Edit mode needs a saved, non-IsES price row.
        /// </summary>
        public RegisterPriceEdit() : base(EEditMode.Edit) { }
    }
}
