/*
 * Lists the lifecycle states a marking code can hold, each with a Russian Description text. The
 * members take sequential values with no explicit numbers, so inserting or reordering a member
 * shifts every value after it.
 */
using System.ComponentModel;

namespace ralraRex.RegistratorWrapper
{
    public enum EState
    {
        /// <summary>
        /// None is value 0 and is also the default of an uninitialized EState.
        /// </summary>
        [Description("Отсутствует")]
        None,
        [Description("Сформирован")]
        Formed,
        [Description("Готов")]
        Ready,
        [Description("Выдан")]
        Issued,
        [Description("Выпущен")]
        Released,
        [Description("Не использован")]
        Unused,
        [Description("Упакован")]
        Packed,
        [Description("Распакован")]
        Unpacked,
        [Description("Выбыл")]
        Retired,
        [Description("Выбыл через розничную сеть")]
        RetiredRetailNetwork,
        [Description("В состоянии выбытия")]
        RetireProccess,
        [Description("Утерян")]
        Lost,
        [Description("Оборот приостановлен")]
        CirculationSuspended,
        [Description("Оборот запрещён")]
        CirculationProhibite,
        [Description("Потреблен")]
        Consumed,
        [Description("Дублирован")]
        Double,
        /// <summary>
        /// Value 16, one past Double at 15, and the last member of the enum.
        /// </summary>
        [Description("Выбыл через оптовую сеть")]
        RetiredWholeSaleNetwork
    }
}
