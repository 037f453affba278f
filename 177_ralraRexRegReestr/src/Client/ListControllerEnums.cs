/*
 * Defines list filter options: a three-way importance choice, and a price comparison operator
 * whose values carry Russian captions in Item attributes.
 */
using ralraRex.CommonEx.Base.BlUtils;
using ralraRex.MetaData.Core;

namespace ralraRex.RegReestr.Client
{
    public enum RegReestrCompTriState
    {
        All,
        Important,
        NotImportant
    }

    public enum RegReestrPriceNumericCompare
    {
        [Item("БЕЗ СРАВНЕНИЯ")]
        None,
        [Item("МЕНЬШЕ")]
        LowerThan,
        [Item("МЕНЬШЕ или РАВНО")]
        LowerThenOrEqual,
        [Item("РАВНО")]
        Equal,
        [Item("БОЛЬШЕ")]
        GreaterThan,
        [Item("БОЛЬШЕ или РАВНО")]
        GreaterThanOrEqual,
    }

}
