/*
 * An enumeration of tax systems whose values are distinct powers of two, so several can be
 * combined bit by bit. Each member carries its display text in EnumDescription.
 */
namespace ralraRex.MetaData.Enums
{
    /// <summary>
    /// Система налогообложения (значения - признаки фискальных документов).
    /// </summary>
    public enum SNO_TYPE
    {
        [EnumDescription("Общая")]
        OSN = 1,

        [EnumDescription("Упрощённая (доход)")]
        USN_INCOME = 2,

        [EnumDescription("Упрощённая (доход минус расход)")]
        USN_INCOME_OUTCOME = 4,

        [EnumDescription("Единый налог на вменённый доход")]
        ENVD = 8,

        [EnumDescription("Единый сельскохозяйственный налог")]
        ESN = 16,

        [EnumDescription("Патентная")]
        PATENT = 32
    }
}
