/*
 * Groups of external reports; each group's display text comes from its EnumDescription attribute.
 */
namespace ralraRex.MetaData.ExternReport
{
    /// <summary>
    /// Группа внешних отчётов.
    /// </summary>
    public enum ReportGroup
    {
        [EnumDescription("Процедуры выгрузки")]
        PROCEDURE_EXPORTS,

        [EnumDescription("Отчёты по заказам")]
        OrdersReports
    }
}
