/*
 * Product groups as named enum values, each with a Russian Description text. Only six members
 * carry DisplayVisible(true) and a DisplayIndex, and their indices run 0 to 5 in an order that
 * differs from declaration order: pharma (7) is 0, bio (17) 1, antiseptic (19) 2, perfumery (4) 3,
 * milk (8) 4 and water (13) 5. The numeric values skip 9–12, 14–16 and 18, so casting such an int,
 * for example 10, gives a value that no member names.
 */
using System.ComponentModel;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Товарная группа системы маркировки (productGroupId сведений о товаре).
    /// Видимые группы предлагаются пользователю при выборе группы товара.
    /// </summary>
    public enum mt_product_group_enum
    {
        [Description("Не определена")]
        unknown = 0,

        [Description("Предметы одежды, белье постельное, столовое, туалетное и кухонное")]
        lp = 1,

        [Description("Обувные товары")]
        shoes = 2,

        [Description("Табачная продукция")]
        tobacco = 3,

        [Description("Духи и туалетная вода")]
        [DisplayVisible(true)]
        [DisplayIndex(3)]
        perfumery = 4,

        [Description("Шины и покрышки")]
        tires = 5,

        [Description("Фотокамеры и лампы-вспышки")]
        electronics = 6,

        [Description("Лекарственные препараты для медицинского применения")]
        [DisplayVisible(true)]
        [DisplayIndex(0)]
        pharma = 7,

        [Description("Молочная продукция")]
        [DisplayVisible(true)]
        [DisplayIndex(4)]
        milk = 8,

        [Description("Упакованная вода")]
        [DisplayVisible(true)]
        [DisplayIndex(5)]
        water = 13,

        [Description("Биологически активные добавки к пище")]
        [DisplayVisible(true)]
        [DisplayIndex(1)]
        bio = 17,

        [Description("Антисептики и дезинфицирующие средства")]
        [DisplayVisible(true)]
        [DisplayIndex(2)]
        antiseptic = 19
    }
}
