using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Goods
{
    /// <summary>
    /// Копирование цены на вкладке номенклатура
    /// </summary>
    public class RegisterPriceCopy : RegisterPriceBase
    {
        /// <summary>
        /// Copy mode needs a saved, non-IsES price row.
        /// </summary>
        public RegisterPriceCopy() : base(EEditMode.Copy) { }
    }
}
