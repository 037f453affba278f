using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Goods
{
    /// <summary>
    /// Добавление цены на вкладке номенклатура
    /// </summary>
    public class RegisterPriceAdd : RegisterPriceBase
    {
        /// <summary>
        /// Add mode needs no selected price row.
        /// </summary>
        public RegisterPriceAdd() : base(EEditMode.Add) { }
    }
}
