/*
 * Three filter enums, each member carrying a Description attribute with its Russian display label.
 * Members take default ordinals from zero, so reordering them changes their integer values
 * wherever those are stored or compared.
 */
using System.ComponentModel;

namespace ralraRex.UnifiedReferenceBook.EsGoodsCollapse.Models
{
    /// <summary>
    /// Перечисление состояний ЕС
    /// </summary>
    public enum EsStates
    {
        /// <summary>
        /// All is 0 here, while AllGoods in the other two enums is 2.
        /// </summary>
        [Description("Все")]
        All,
        [Description("Только корректные")]
        Ok,
        [Description("Только ошибочные")]
        Bad,
        [Description("Только рискованные")]
        Risk
    }

    /// <summary>
    /// Перечисление свернут/не свернут
    /// </summary>
    public enum EsGoodsCollapsedAlready
    {
        [Description("Исключить ранее свернутые товары")]
        WithoutCollapsed,
        [Description("Только свернутые товары")]
        WithCollapsed,
        [Description("Все товары")]
        AllGoods
    }

    /// <summary>
    /// Перечсление с договорами или без
    /// </summary>
    public enum EsGoodsWithContract
    {
        [Description("Исключить товары договоров и ГК")]
        OnlyGoodsWithOutContract,
        [Description("Только товары договоров и ГК")]
        OnlyGoodsWithContract,
        [Description("Все товары")]
        AllGoods
    }
}
