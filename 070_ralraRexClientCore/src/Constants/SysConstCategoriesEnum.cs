/*
 * Categories for grouping system constants, each with a Russian caption in its
 * System.ComponentModel Description attribute. Values are implicit, from 0 for Total to 8 for KKM,
 * so reordering members changes their numbers.
 */
using System.ComponentModel;
namespace ralraRex.Client.Core.Constants
{
    public enum SysConstCategoriesEnum
    {
        [Description("Общие параметры")]
        Total,
        [Description("Накладные")]
        Invoice,
        [Description("Требование-накладные")]
        Inv_Out,
        [Description("Параметры учета")]
        Accounting,
        [Description("Сдача смены")]
        Change,
        [Description("Работа с модулями")]
        Module,
        [Description("Печатные формы")]
        Template,
        [Description("Планировщик задач")]
        SchedTasks,
        [Description("ККМ")]
        KKM
    }
}
